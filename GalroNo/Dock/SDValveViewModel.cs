/*
 * Side-dock property editor for an IValve. The valve is edited through a ValveWrapper bound to the
 * undo/redo stack and the service's visual update. OK commits the wrapper's changes and Cancel
 * rejects them, each before handing off to the base class. Two section expand states persist in
 * user settings.
 */
using ZaldeRex;
using GalroNo.Wrapper;
using IreneServices;
using IreneUndoRedo;
using System.Runtime.CompilerServices;
using GalroNo.ViewModel;
using GalroNo.Properties;

namespace GalroNo.Dock
{
    public class SDValveViewModel : SideDockPropertiesViewModelBase<IValve>
    {
        #region Visibility
        /// <summary>
        /// Initial expand states come from saved settings, and the setters save only when the value
        /// actually changes.
        /// </summary>
        private bool _valvePropertiesVisibility = Settings.Default.SDPD_ValvePropertiesVisibility;
        private bool _valveLocationVisibility = Settings.Default.SDPD_ValveLocationVisibility;

        public bool ValvePropertiesVisibility
        {
            get => _valvePropertiesVisibility;
            set
            {
                if (SetProperty(ref _valvePropertiesVisibility, value))
                {
                    Settings.Default.SDPD_ValvePropertiesVisibility = _valvePropertiesVisibility;
                    Settings.Default.Save();
                }
            }
        }

        public bool ValveLocationVisibility
        {
            get => _valveLocationVisibility;
            set
            {
                if (SetProperty(ref _valveLocationVisibility, value))
                {
                    Settings.Default.SDPD_ValveLocationVisibility = _valveLocationVisibility;
                    Settings.Default.Save();
                }
            }
        }
        #endregion


        public SDValveViewModel(IValve valve, IIreneService service, UndoRedo undoRedo) : base(service, valve)
        {
            Valve = new ValveWrapper(valve, undoRedo, service.UpdateVisuals);
        }

        public ValveWrapper Valve { get; init; }

        public override void AcceptChanges()
        {
            Valve.AcceptChanges();
        }

        /// <summary>
        /// Unlike the supplier editor, there is no validation: OK always commits first, then runs
        /// the base OK.
        /// </summary>
        protected override void Ok_Executed()
        {
            AcceptChanges();
            base.Ok_Executed();
        }

        /// <summary>
        /// Rejection happens before the base cancel logic.
        /// </summary>
        protected override void OnCancelExecute()
        {
            Valve.RejectChanges();
            base.OnCancelExecute();
        }
    }
}
