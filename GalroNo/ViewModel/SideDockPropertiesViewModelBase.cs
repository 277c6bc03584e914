/*
 * Base for side-dock property view models tied to one Irene object, which the constructor
 * requires. A highlight command asks the service first to locate the object and then to highlight
 * it, and subclasses supply how changes are accepted.
 */
using System.Windows.Input;
using ZaldeRex;
using IreneMVVMExtensions.Commands;
using IreneServices;

namespace GalroNo.ViewModel;

public abstract class SideDockPropertiesViewModelBase<T> : DialogViewModelBase, ISideDockPropertiesViewModelBase where T : IIreneObject
{
    private readonly T _ireneObject;
    protected readonly IIreneService _ireneService;

    public abstract void AcceptChanges();

    protected SideDockPropertiesViewModelBase(IIreneService ireneService, T ireneObject)
    {
        if (ireneObject == null) throw new ArgumentNullException(nameof(ireneObject));

        _ireneService = ireneService;
        _ireneObject = ireneObject; 
    }


    #region HighlightObjectCommand

    /// <summary>
    /// A new RelayCommand is created each time this property is read.
    /// </summary>
    public ICommand HighlightObjectCommand => new RelayCommand(HighlightObject);

    protected void HighlightObject()
    {
        _ireneService.LocateObject(_ireneObject);
        _ireneService.HiLiteObject(_ireneObject);
    }
    #endregion

}
