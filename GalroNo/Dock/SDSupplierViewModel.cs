/*
 * Side-dock property editor for a ProfileConsumer treated as a supplier. The constructor reads the
 * consumer's sub-grid and builds the selectable large customer definitions. It wraps the consumer
 * in a SupplierWrapper tied to undo/redo and visual refresh, and assigns a generated EAN when the
 * code is empty. Section expand states are persisted in user settings. OK validates, then commits
 * the wrapper's edits, while Cancel rejects them.
 */
using ZaldeRex;
using GalroNo.Wrapper;
using IreneMVVMExtensions.Commands;
using IreneServices;
using IreneUndoRedo;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using GalroNo.ViewModel;
using GalroNo.Properties;
using System.Collections.Generic;
using System.Linq;
using static ZaldeRex.Grid;

namespace GalroNo.Dock
{
    public class SDSupplierViewModel : SideDockPropertiesViewModelBase<IProfileConsumer>
    {
        private readonly ISubGrid _subGrid;
        private bool _invalidEAN;
        public bool InvalidEAN { get => _invalidEAN; set => SetProperty(ref _invalidEAN, value); }
        private bool _invalidFlowDefinition;
        public bool InvalidFlowDefinition { get => _invalidFlowDefinition; set => SetProperty(ref _invalidFlowDefinition, value); }
        private bool _invalidPressureDefinition;
        public bool InvalidPressureDefinition { get => _invalidPressureDefinition; set => SetProperty(ref _invalidPressureDefinition, value); }

        #region GenerateEAN

        /// <summary>
        /// Each read builds a new RelayCommand that calls GenerateEAN.
        /// </summary>
        public ICommand GenerateEANCommand => new RelayCommand(GenerateEAN);

        /// <summary>
        /// Writes the service's EAN through the wrapper, so Supplier must already be assigned; the
        /// constructor therefore calls this only after creating it.
        /// </summary>
        public void GenerateEAN()
        {
            Supplier.Code = _ireneService.GenerateEAN();
        }
        #endregion GenerateEAN
        /// <summary>
        /// Section expand states start from saved settings, and each setter below writes back and
        /// saves only when SetProperty reports a change.
        /// </summary>
        private bool _supplierPropertiesVisibility = Settings.Default.SDPD_SupplierPropertiesVisibility;
        private bool _supplierCalculatedVisibility = Settings.Default.SDPD_SupplierCalculatedVisibility;
        private bool _supplierLocationVisibility = Settings.Default.SDPD_SupplierLocationVisibility;

        public SDSupplierViewModel(ProfileConsumer supplier, IIreneService service, UndoRedo undoRedo) : base(service, supplier)
        {
            // Requires supplier and its Calc to be non-null, but the sub-grid may be null, which
            // later lookups guard with ?. and then return null.
            _subGrid = supplier.Calc.Parent;
            // Copies the sub-grid's definitions, or nothing when the sub-grid or its list is null,
            // then appends DefaultLCDefinition; two sub-grid definitions give a three-item list
            // ending in the default.
            List<ILargeCustomerDefinition> largeCustomerDefinitions = new((IEnumerable<ILargeCustomerDefinition>)_subGrid?.LargeCustomerDefinitions ?? Enumerable.Empty<ILargeCustomerDefinition>())
                { DefaultLCDefinition };
            LargeCustomerDefinitions = largeCustomerDefinitions;
            Supplier = new SupplierWrapper(supplier, undoRedo, service.UpdateVisuals);

            if (string.IsNullOrEmpty(supplier.Code))
            {
                GenerateEAN();
            }
        }

        public bool SupplierPropertiesVisibility
        {
            get => _supplierPropertiesVisibility;
            set
            {
                if (SetProperty(ref _supplierPropertiesVisibility, value))
                {
                    Settings.Default.SDPD_SupplierPropertiesVisibility = _supplierPropertiesVisibility;
                    Settings.Default.Save();
                }
            }
        }

        public bool SupplierCalculatedVisibility
        {
            get => _supplierCalculatedVisibility;
            set
            {
                if (SetProperty(ref _supplierCalculatedVisibility, value))
                {
                    Settings.Default.SDPD_SupplierCalculatedVisibility = _supplierCalculatedVisibility;
                    Settings.Default.Save();
                }
            }
        }

        public bool SupplierLocationVisibility
        {
            get => _supplierLocationVisibility;
            set
            {
                if (SetProperty(ref _supplierLocationVisibility, value))
                {
                    Settings.Default.SDPD_SupplierLocationVisibility = _supplierLocationVisibility;
                    Settings.Default.Save();
                }
            }
        }

        public SupplierWrapper Supplier { get; init; }

        private bool _useProfile;
        /// <summary>
        /// Off clears the pressure profile. On keeps an existing one or else takes the first of
        /// PressureProfiles, which throws when that sequence is empty or null, so enabling needs
        /// ArePressureProfilesDefined.
        /// </summary>
        public bool UseProfile
        {
            get => _useProfile;
            set
            {
                if (SetProperty(ref _useProfile, value))
                {
                    if (!_useProfile) { Supplier.PressureProfile = null; }
                    else
                    {
                        Supplier.PressureProfile ??= PressureProfiles.First();
                    }
                }
            }
        }

        public bool ArePressureProfilesDefined => PressureProfiles != null && PressureProfiles.Any();

        public string NominalPressureID => _subGrid?.NomPresId;

        public IEnumerable<ILargeCustomerDefinition> LargeCustomerDefinitions { get; }

        public IEnumerable<IProfile> PressureProfiles => _subGrid?.PressureProfiles;
        public IEnumerable<IProfile> FlowProfiles => _subGrid?.FlowProfiles;

        public override void AcceptChanges()
        {
            Supplier.AcceptChanges();
        }

        protected override void Ok_Executed()
        {
            // All three flags are recomputed on every OK so each failure shows at once;
            // InvalidPressureDefinition is set when no large customer definition is chosen.
            InvalidEAN = !_ireneService.IsUniqueEAN(Supplier.Code);
            InvalidPressureDefinition = Supplier.LargeCustomerDefinition == null;
            InvalidFlowDefinition = Supplier.FlowProfile == null;

            // Only when all three checks pass are changes committed and the base OK called;
            // otherwise nothing is committed.
            if (!InvalidEAN & !InvalidFlowDefinition & !InvalidPressureDefinition)
            {
                AcceptChanges();
                base.Ok_Executed();
            }
        }

        /// <summary>
        /// Discards the wrapper's uncommitted edits before the base cancel logic runs.
        /// </summary>
        protected override void OnCancelExecute()
        {
            Supplier.RejectChanges();
            base.OnCancelExecute();
        }
    }
}
