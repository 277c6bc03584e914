using ZaldeRex;
using IreneMVVMExtensions.Commands;
using IreneServices;
using System.Windows.Input;

namespace GalroNo.ViewModel
{
    /// <summary>
    /// Base class for all side dock view models.
    /// </summary>
    public abstract class SideDockViewModelBase<T> : DialogViewModelBase, ISideDockViewModelBase
      where T : IIreneObject
    {
        /// <summary>
        /// Fixed for the lifetime of the view model, so every highlight targets the object this
        /// panel was created for.
        /// </summary>
        private readonly T _ireneObject;

        /// <summary>
        /// Protected so derived panels can use the same service in their AcceptChanges
        /// implementations.
        /// </summary>
        protected readonly IIreneService _ireneService;

        /// <summary>
        /// COmmits the current object to the project.
        /// </summary>
        public abstract void AcceptChanges();

        ///Constructor
        protected SideDockViewModelBase(IIreneService ireneService, T ireneObject)
        {
            // A null object is rejected here because HighlightObject passes it to the service
            // without any further check.
            if (ireneObject == null) throw new ArgumentNullException(nameof(ireneObject));

            _ireneService = ireneService;
            _ireneObject = ireneObject;
        }

        /// <summary>
        /// Gets the highlight object command.
        /// </summary>
        public ICommand HighlightObjectCommand => new RelayCommand(HighlightObject, null);

        /// <summary>
        /// Highlights the object.
        /// </summary>
        protected void HighlightObject()
        {
            // The object is located first, then highlighted.
            _ireneService.LocateObject(_ireneObject);
            _ireneService.HiLiteObject(_ireneObject);
        }
    }

    /// <summary>
    /// Base interface for SideDockViewModelBase
    /// </summary>
    public interface ISideDockViewModelBase
    {
        /// <summary>
        /// Accpets the changes.
        /// </summary>
        void AcceptChanges();
    }
}
