using ZaldeRex;
using ZaldeRex.Operations;
using GalroNo.Properties;
using GalroNo.UserControls;
using GalroNo.ViewModel;
using GalroNo.Wrapper;
using IreneServices;
using IreneUndoRedo;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace GalroNo.Dock;

/// <summary>
/// View model section maintenance workplans properties. See <see cref="IWorkplan"/>
/// </summary>
public class SDWorkplanViewModel : SideDockPropertiesViewModelBase<IWorkplan>
{
    /// <summary>
    /// Never assigned in this class, so NominalPressureID stays null.
    /// </summary>
    private readonly ISubGrid? _subGrid; //Couple of sub grid to workplan (to get nominal pressure ID from grid properties)
    private ObservableCollection<IWorkplanAction> _workplans;

    /// <summary>
    /// Irene service
    /// </summary>
    IIreneService _ireneservice;

    /// <summary>
    /// Selected workplan action
    /// </summary>
    private IWorkplanAction _selectedWorkplan;

    /// <summary>
    /// Control worplan properties visibility
    /// </summary>
    private bool _workplanPropertiesVisibility = Settings.Default.SDPD_WorkplanPropertiesVisibility;

    /// <summary>
    /// Flag to control object visibility
    /// </summary>
    private bool _workplanActionVisibility = Settings.Default.SDPD_WorkplanActionsVisibility;

    /// <summary>
    /// Edits go through the wrapper, so OK and Cancel can accept or roll back the changes, and the
    /// undo stack and map redraw stay in step.
    /// </summary>
    public SDWorkplanViewModel(IWorkplan workplan, IIreneService service, UndoRedo undoRedo) : base(service, workplan)
    {
        _ireneservice = service;

        // Encapsulates the current workplan in a wrapper
        Workplan = new IWorkplanWrapper(workplan, undoRedo, service.UpdateVisuals);

        // A snapshot of the actions taken at construction. Actions added to the model later do not
        // appear unless Workplans is replaced.
        _workplans = new ObservableCollection<IWorkplanAction>(workplan.Actions);
    }

    #region Drawer control

    /// <summary>
    /// Control worplan properties visibility
    /// </summary>
    public bool WorkplanPropertiesVisibility
    {
        get => _workplanPropertiesVisibility;
        set
        {
            // Writes to user settings only when the value really changes, so the panel opens in
            // the same state next time.
            if (SetProperty(ref _workplanPropertiesVisibility, value))
            {
                Settings.Default.SDPD_WorkplanPropertiesVisibility = _workplanPropertiesVisibility;
            }
        }
    }

    /// <summary>
    /// Visivilità azioni
    /// </summary>
    public bool WorkplanActionsVisibility
    {
        get => _workplanActionVisibility;
        set
        {
            if (SetProperty(ref _workplanActionVisibility, value))
            {
                Settings.Default.SDPD_WorkplanActionsVisibility = _workplanActionVisibility;
            }
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Property to handle workeplan properties
    /// </summary>
    public IWorkplanWrapper Workplan { get; init; }

    /// <summary>
    /// Worspan actions contained in workplan
    /// </summary>
    public ObservableCollection<IWorkplanAction> Workplans
    {
        get => _workplans;
        set => SetProperty(ref _workplans, value);
    }

    /// <summary>
    /// Worspan Selected action
    /// </summary>
    public IWorkplanAction SelectedWorkplan
    {
        get => _selectedWorkplan;
        set
        {
            // The map recenters on each assignment, even when the same action is selected again; a
            // null selection leaves the map where it is.
            SetProperty(ref _selectedWorkplan, value);
            //Center map
            if (_selectedWorkplan != null)
                _ireneservice.CenterAndZoomOnLocation(_selectedWorkplan.Position);
        }
    }

    /// <summary>
    /// Nominal pressure ID from grid where workplan belongs
    /// </summary>
    public string? NominalPressureID => _subGrid?.NomPresId;

    #endregion

    #region Methods

    public override void AcceptChanges()
    {
        Workplan.AcceptChanges();
    }

    /// <summary>
    /// Changes are accepted before the base OK logic runs, so the base sees the committed state.
    /// </summary>
    protected override void Ok_Executed()
    {
        AcceptChanges();

        base.Ok_Executed();
    }

    /// <summary>
    /// If user cancel operation
    /// </summary>
    protected override void OnCancelExecute()
    {
        // Changes are rolled back before the base cancel logic runs.
        Workplan.RejectChanges();

        base.OnCancelExecute();
    }

    #endregion
}
