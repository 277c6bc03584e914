/*
 * View model for a collapsible side dock that shows a property or calculation panel for the
 * currently selected object. SetPropView picks a user control and view model by the runtime type
 * of the data and makes it the current view through SetCurrentControlView. Before replacing the
 * outgoing view, SetCurrentControlView lets its view model accept changes or clean up. The current
 * view reaches the bound ContentControlView only while the dock is open; CloseDock swaps in an
 * empty control and OpenDock restores the current one. DockSide fixes the column layout and arrow
 * texts, and DockStatus chooses which arrow the button shows.
 */
using System.Windows;
using System.Windows.Input;
using ZaldeRex;
using IreneMVVMExtensions.Commands;
using GalroNo.ViewModel;
using IreneServices;
using IreneUndoRedo;
using EllaDex;
using irenewpf.Dock;

namespace GalroNo.Dock;

public class SideDockViewModel : ViewModelBase
{
    private FrameworkElement _currentControlView;
    public object CurrentPropdata;
    private FrameworkElement _contentControlView;
    private string _currentDockButtonText;
    private bool _dockStatus;
    private string _dockButtonVisibility;
    private bool _lockDockButtonVisibility;
    private string _dockSide;

    private void SetCurrentControlView(FrameworkElement controleView)
    {
        // Passing the view already in use returns early, so its view model is not asked to accept
        // changes or clean up while it stays on screen.
        if (Equals(_currentControlView, controleView))
            return;

        //if there is an currentControllerobject, we have to save all available chanes before we replace it.
        if (    _currentControlView?.DataContext is ISideDockPropertiesViewModelBase)
            ((ISideDockPropertiesViewModelBase)(_currentControlView.DataContext)).AcceptChanges();

        // A DataContext implementing both interfaces gets both calls, AcceptChanges first.
        if (_currentControlView?.DataContext is ISideDockCalculationsViewModelBase)
            ((ISideDockCalculationsViewModelBase)(_currentControlView.DataContext)).CleanUpBeforeDestruction();
        _currentControlView = controleView;
    }

    /// <summary>
    /// Requires a current view; it is null after an unmatched SetPropView or after
    /// CleanUpBeforeDestruction.
    /// </summary>
    public Size RenderSize => _currentControlView.RenderSize;

    /// <summary>
    /// Every read builds a new command; it can always execute and toggles the dock through
    /// SwitchView.
    /// </summary>
    public ICommand LoadLeftDock_command => new RelayCommand(SwitchView, () => true);

    /// <summary>
    /// These layout values are filled by SetDockProperties; as plain auto-properties they raise no
    /// change notification.
    /// </summary>
    public int DockContentColumn { get; set; }
    public int DockButtonColumn { get; set; }
    public string Column0Width { get; set; }
    public string Column1Width { get; set; }
    public string DockButtonOpenText { get; set; }
    public string DockButtonCloseText { get; set; }
    /// <summary>
    /// True for object property panels and false for the calculation panel; Prop0Data and unmatched
    /// data leave it unchanged.
    /// </summary>
    public bool IsPropertyDock { get; set; }

    private IIreneService _ireneService;
    public string CurrentDockButtonText
    {
        get => _currentDockButtonText;
        set => SetProperty(ref _currentDockButtonText, value);
    }

    public IIreneService IreneService
    {
        get => _ireneService;
        set => _ireneService = value;
    }

    public bool LockDockButtonVisibility
    {
        get => _lockDockButtonVisibility;
        set => SetProperty(ref _lockDockButtonVisibility, value);
    }

    public string DockButtonVisibility
    {
        get => _dockButtonVisibility;
        set {
            // While locked, writes are dropped, so SetPropView cannot hide or show the button.
            if (LockDockButtonVisibility)
                return;
            SetProperty(ref _dockButtonVisibility, value);
        }
    }

    public string DockSide
    {
        get => _dockSide;
        set
        {
            // The layout is recomputed only on a real change; the first assignment in the
            // constructor always counts, because the field starts as null.
            if (!SetProperty(ref _dockSide, value)) return;
            SetDockProperties();
        }
    }

    public bool DockStatus
    {
        get => _dockStatus;
        // The text updates only on a real change, so CurrentDockButtonText stays null until
        // DockStatus first becomes true.
        set {if (SetProperty(ref _dockStatus, value)) UpdateCurrentDockButtonText(); }
    }

    public SideDockViewModel(object propData, DockSide dockSide, UndoRedo undoRedo, IIreneService ireneService)
    {
        // The enum is mapped to the "left" and "right" strings that SetDockProperties matches and
        // that the calculations view model receives.
        DockSide = dockSide == Dock.DockSide.Left ? "left" : "right";
        // IreneService is assigned before SetPropView, because SetPropView may run at once on the
        // UI thread and the first property view model needs the service.
        IreneService = ireneService;
        SetPropView(propData, undoRedo);
    }

    public void RefreshSideDock(UndoRedo undoRedo)
    {
        // Builds a fresh view and view model for the same data, so the panel reflects its current
        // state.
        SetPropView(CurrentPropdata, undoRedo);
    }

    public void ReloadSideDock(UndoRedo undoRedo)
    {
        // The data must be captured first, because the next call overwrites CurrentPropdata.
        var oldProp = CurrentPropdata;
        // Switching to empty data first forces the old view through accept or cleanup. For
        // calculation data, the empty control also makes selectedCalc "Empty", so a new
        // calculations view model is built instead of the old one being refreshed.
        SetPropView(new Prop0Data(), undoRedo);
        SetPropView(oldProp, undoRedo);
    }

    public void SetPropView(object propData, UndoRedo undoRedo)
    {
        AsyncUtils.DispatcherIfNecessary(
            () =>
            {
                this.CurrentPropdata = propData;
                // Empty data hides the dock button; any other data, even of an unmatched type,
                // shows it.
                DockButtonVisibility = propData is Prop0Data ? "Hidden" : "Visible";

                // Cases are tested top to bottom, so data matching several types gets the first
                // matching panel.
                switch (propData)
                {
                    //Propdata==Null isn't working with hier, cause WPF and C# identified null != 0.
                    //because CurrentPropdata is type of object, I have to use this 0-Object
                    //"propData is Prop0data" for AnyCode-objects
                    //"propData is ZaldeRex.Pipeeline.."  explicit for all ZaldeRex objects
                    case Prop0Data:
                        SetCurrentControlView(new SideDockEmptyUserControl {DataContext = new SideDockEmptyViewModel()});
                        break;
                    case IPipeline pData:
                        {
                            IsPropertyDock = true;
                            // parentGrid is null when Calc is null or its Parent is not an
                            // ISubGrid; materials, small customer definitions and mains are then
                            // passed as null.
                            ISubGrid parentGrid = pData.Calc?.Parent as ISubGrid;

                            SDPipeLineViewModel dockvm = new SDPipeLineViewModel(pData, parentGrid?.Materials, parentGrid?.SmallCustomerDefinitions, parentGrid?.CMLResults?.Mains, IreneService,undoRedo);
                            
                            // Wiring the control's selection command to the view model lets the
                            // small consumers list report its SelectedItems to that view model.
                            var dockctrl = new SideDockPipeLineUserControl
                                {DataContext = dockvm, SmallConsumersSelectionChangedCommand = dockvm.SelectedSmallConsumersChangedCommand};
                            
                            SetCurrentControlView(dockctrl);
                        }
                        break;
                    case IStation stData:
                        IsPropertyDock = true;
                        // Stations share one interface, and the IsCompressor flag picks between
                        // the compressor and station panels.
                        if (stData.IsCompressor)
                        {
                            SetCurrentControlView(new SDCompressorUserControl{DataContext = new SDCompressorViewModel(stData, IreneService, undoRedo)});
                        }
                        else
                        {
                            SetCurrentControlView(new SDStationUserControl {DataContext = new SDStationViewModel(stData, IreneService, undoRedo)});
                        }
                        break;
                    case ProfileConsumer pcData:
                        IsPropertyDock = true;
                        if (pcData.IsSupplier)
                        {
                            SetCurrentControlView(new SDSupplierUserControl {DataContext = new SDSupplierViewModel(pcData, IreneService, undoRedo)});
                        }
                        else
                        {
                            SetCurrentControlView(new SideDockProfileConsumerUserControl {DataContext =new SDProfileConsumerViewModel(pcData, IreneService, undoRedo)});
                        }
                        break;
                    case INodeConsumer ncData:
                        IsPropertyDock = true;
                        SetCurrentControlView(new SideDockConsumerDetailUserControl {DataContext = new SDNodeConsumerViewModel(ncData, IreneService, undoRedo)});
                        break;
                    case IValve vData:
                        IsPropertyDock = true;
                        SetCurrentControlView(new SideDockValveUserControl {DataContext = new SDValveViewModel(vData, IreneService, undoRedo)});
                        break;
                    case IHeightNode hData:
                        IsPropertyDock = true;
                        SetCurrentControlView(new SDAltitudeNodeUserControl {DataContext = new SDAltitudeNodeViewModel(hData, IreneService, undoRedo)});
                        break;
                    case IPostIt piData:
                        IsPropertyDock = true;
                        SetCurrentControlView(new SideDockNoteUserControl {DataContext = new SDNoteViewModel(piData, IreneService, undoRedo)});
                        break;
                    case SideDockCalculationData scData:
                        {
                            //Setup a new Calculation within the Dock or update the existing one

                            DockStatus = true;
                            // Calculation data opens the dock on its own, unlike property data,
                            // which respects the current open state.
                            IsPropertyDock = false;
                            // The current calculation view name is taken only when the DataContext
                            // is exactly SideDockCalculationsViewModel, not a subclass, and its
                            // CurrentCalculationView is not null; otherwise "Empty".
                            var selectedCalc = _currentControlView?.DataContext != null &&
                                               _currentControlView.DataContext.GetType() == typeof(SideDockCalculationsViewModel) &&
                                               ((SideDockCalculationsViewModel)_currentControlView.DataContext).CurrentCalculationView != null 
                                ? ((SideDockCalculationsViewModel)_currentControlView.DataContext).CurrentCalculationView 
                                : "Empty";

                            // A CurrentCalculationView whose value is literally "Empty" is also
                            // treated as a new setup.
                            if (selectedCalc.Equals("Empty"))
                            {
                                //To Setup a new Dock
                                var sdCalculationsViewModel = new SideDockCalculationsViewModel(scData, DockSide, selectedCalc);
                                SetCurrentControlView(new SideDockCalculationsUserControl {DataContext = sdCalculationsViewModel});
                                
                            }
                            else
                            {
                                //to prevent changing prop Type (isPropertyDock=false) when enter Calculation (hight, depth, space)
                                if (!(_currentControlView.DataContext is SideDockCalculationsViewModel vm)) 
                                    break;
                                
                                // Refreshing keeps the existing view and view model, so
                                // SetCurrentControlView is not called and no cleanup runs.
                                vm.RefreshProperties(selectedCalc);
                            }
                            break;
                        }
                    default:
                        // Unmatched data clears the current view after the old view model has
                        // accepted changes or cleaned up; if the dock is open, ContentControlView
                        // becomes null.
                        SetCurrentControlView(null);
                        break;
                }

                // While the dock is closed, the empty control stays visible and the new view waits
                // for OpenDock.
                if (DockStatus)
                {
                    ContentControlView = _currentControlView;
                }
            }
        );
    }

    public override void CleanUpBeforeDestruction()
    {
        base.CleanUpBeforeDestruction();
        // Clearing the view runs the same accept and cleanup path for the last shown view model.
        SetCurrentControlView(null);
    }

    public FrameworkElement ContentControlView
    {
        get => _contentControlView;
        set => SetProperty(ref _contentControlView, value);
    }

    public void SwitchView()
    {
        // The dock opens only when it is closed and a real view exists; with nothing selected, a
        // click calls CloseDock again.
        if (!DockStatus && !(_currentControlView is SideDockEmptyUserControl))
        {
            OpenDock();
        }
        else
        {
            CloseDock();
        }
    }

    /// <summary>
    /// Any other string leaves the layout values as they were.
    /// </summary>
    private void SetDockProperties()
    {
        switch (DockSide)
        {
            case "left":
                DockContentColumn = 0;
                DockButtonColumn = 1;
                Column0Width = "auto";
                Column1Width = "25";
                DockButtonOpenText = "<";
                DockButtonCloseText = ">";
                break;
            case "right":
                DockContentColumn = 1;
                DockButtonColumn = 0;
                Column0Width = "25";
                Column1Width = "auto";
                DockButtonOpenText = ">";
                DockButtonCloseText = "<";
                break;
            default:
                break;
        }
    }

    private void UpdateCurrentDockButtonText()
    {
        // For a left dock that is open, the button shows "<", and after closing it shows ">".
        if (DockStatus)
        {
            CurrentDockButtonText = DockButtonOpenText;
        }
        else
        {
            CurrentDockButtonText = DockButtonCloseText;
        }
    }

    public void CloseDock()
    {
        // Each close builds a new empty control; _currentControlView is kept so OpenDock can
        // restore it.
        ContentControlView = new SideDockEmptyUserControl {DataContext = new SideDockEmptyViewModel()};
        DockStatus = false;
    }

    public void OpenDock()
    {
        ContentControlView = _currentControlView;
        DockStatus = true;
    }
    
    /// <summary>
    /// View models already built keep the service they were given; only later SetPropView calls
    /// pass this one on.
    /// </summary>
    internal void SetIreneService(IIreneService ireneService)
    {
        _ireneService = ireneService;
    }

}
