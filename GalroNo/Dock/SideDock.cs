/*
 * Holds one side dock: a SideDockViewModel with its SideDockUserControl view, plus the undo/redo
 * stack that property-view changes need. Public methods forward to the view model, passing that
 * stack where required. New Prop0Data instances serve as the blank property view at start-up, on
 * reset and after a visual is deleted. The constructor subscribes to the static VisualDeleted
 * event, and CleanUpBeforeDestruction removes that subscription.
 */
using IreneServices;
using IreneUndoRedo;
using System.Runtime.CompilerServices;
using System.Windows;
using GalroNo.ViewModel;
using ZaldeRex;

namespace GalroNo.Dock
{
    public class SideDock : ViewModelBase
    {
        public string DockName { get; set; }

        private readonly UndoRedo _undoRedo;

        public void RefreshSideDock() => DockControl.RefreshSideDock(_undoRedo);
        public void ReloadSideDock() => DockControl.ReloadSideDock(_undoRedo);

        public SideDock(string dockName, DockSide dockSide, UndoRedo undoRedo, IIreneService ireneService)
        {
            DockName = dockName;
            _undoRedo = undoRedo;
            // The view model is created first because the user control is constructed from it.
            DockControl = new SideDockViewModel(new Prop0Data(), dockSide, _undoRedo, ireneService);
            DockContent = new SideDockUserControl(DockControl);
            DeleteVisualCommand.VisualDeleted += UpdateOnDeletion;
        }

        private FrameworkElement _dockContent;

        public FrameworkElement DockContent { get => _dockContent; set => SetProperty(ref _dockContent, value); }

        private SideDockViewModel _dockControl;

        public SideDockViewModel DockControl { get => _dockControl; set => SetProperty(ref _dockControl, value); }

        ~SideDock() => CleanUpBeforeDestruction();

        /// <summary>
        /// Cleans up the view model, detaches from the static event and drops DockControl; call no
        /// forwarding method afterwards, since most use DockControl without a null check.
        /// </summary>
        public override void CleanUpBeforeDestruction()
        {
            base.CleanUpBeforeDestruction();

            DockControl?.CleanUpBeforeDestruction();
            DeleteVisualCommand.VisualDeleted -= UpdateOnDeletion;
            DockControl = null;
        }

        public void SetIreneService(IIreneService ireneService) => DockControl?.SetIreneService(ireneService);

        /// <summary>
        /// Only a dock in property mode is blanked; other docks keep their content.
        /// </summary>
        private void UpdateOnDeletion()
        {
            if (DockControl.IsPropertyDock)
            {
                DockControl.SetPropView(new Prop0Data(), _undoRedo);
            }
        }

        public void SwitchPropertiesView() => DockControl.SwitchView();

        public void OpenProperties() => DockControl.OpenDock();

        public void SetDockView(object data) => DockControl.SetPropView(data, _undoRedo);

        /// <summary>
        /// Besides blanking the view, this also clears DockStatus.
        /// </summary>
        public void ResetDockView()
        {
            DockControl.SetPropView(new Prop0Data(), _undoRedo);
            DockControl.DockStatus = false;
        }

        /// <summary>
        /// lockVisibility defaults to true, so a plain call also locks the button visibility.
        /// </summary>
        public void SetDockButtonVisibility(string visibility, bool lockVisibility = true)
        {
            DockControl.DockButtonVisibility = visibility;
            DockControl.LockDockButtonVisibility = lockVisibility;
        }

        internal IIreneService GetIreneService()
        {
            return DockControl.IreneService;
        }
    }
}
