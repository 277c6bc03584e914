/*
 * Wraps a station data model for editing through view models. Each scalar and component property
 * reads and writes through the ModelWrapper base, and is paired with an original-value getter and
 * an is-changed flag that names its model member as a string. The constructor passes the model and
 * the shared UndoRedo to the base. It then wraps the model's inspections list in a change-tracking
 * collection of inspection wrappers that reuse that same UndoRedo. Property edits go through
 * SetValueAndAccept, while edits to the collection are tracked through RegisterCollection.
 */
using ZaldeRex.CML;
using GalroNo.Properties;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper {

    public class CMLIStationDataTypeWrapper : ModelWrapper<IStationDataType> {

        /// <summary>
        /// The collection setup runs only after the base constructor has finished, because it reads
        /// the inherited _undoRedo field. A model whose Inspections is null makes construction
        /// throw ArgumentNullException.
        /// </summary>
        public CMLIStationDataTypeWrapper(IStationDataType model, UndoRedo undoRedo) : base(model, undoRedo, null!) {

            InitializeCollectionProperties(model);
        }

        /// <summary>
        /// The getter and setter pass no member name, so they rely on this property's own name, as
        /// the explicit "DownTime" in the main data wrapper shows. The string in FailRateIsChanged
        /// must spell that same name, and renaming one without the other makes them refer to
        /// different members.
        /// </summary>
        public double FailRate {

            get { return GetValue<double>(); }
            set { SetValueAndAccept<double>(value); }
        }
        public double FailRateOriginalValue {

            get { return GetOriginalValue<double>(); }
        }
        public bool FailRateIsChanged {

            get { return GetIsChanged("FailRate"); }
        }

        public TimeSpan DownTime {

            get { return GetValue<TimeSpan>(); }
            set { SetValueAndAccept<TimeSpan>(value); }
        }
        public TimeSpan DownTimeOriginalValue {

            get { return GetOriginalValue<TimeSpan>(); }
        }
        public bool DownTimeIsChanged {

            get { return GetIsChanged("DownTime"); }
        }

        /// <summary>
        /// The component array and each of the eight single-component properties that follow are
        /// separate tracked members, and setting one does not touch the others in this class.
        /// </summary>
        public IComponentDataType[] Components {

            get { return GetValue<IComponentDataType[]>(); }
            set { SetValueAndAccept<IComponentDataType[]>(value); }
        }
        public IComponentDataType[] ComponentsOriginalValue {

            get { return GetOriginalValue<IComponentDataType[]>(); }
        }
        public bool ComponentsIsChanged {

            get { return GetIsChanged("Components"); }
        }

        public IComponentDataType Reg1 {

            get { return GetValue<IComponentDataType>(); }
            set { SetValueAndAccept<IComponentDataType>(value); }
        }
        public IComponentDataType Reg1OriginalValue {

            get { return GetOriginalValue<IComponentDataType>(); }
        }
        public bool Reg1IsChanged {

            get { return GetIsChanged("Reg1"); }
        }

        public IComponentDataType Mon1 {

            get { return GetValue<IComponentDataType>(); }
            set { SetValueAndAccept<IComponentDataType>(value); }
        }
        public IComponentDataType Mon1OriginalValue {

            get { return GetOriginalValue<IComponentDataType>(); }
        }
        public bool Mon1IsChanged {

            get { return GetIsChanged("Mon1"); }
        }

        public IComponentDataType Sa11 {

            get { return GetValue<IComponentDataType>(); }
            set { SetValueAndAccept<IComponentDataType>(value); }
        }
        public IComponentDataType Sa11OriginalValue {

            get { return GetOriginalValue<IComponentDataType>(); }
        }
        public bool Sa11IsChanged {

            get { return GetIsChanged("Sa11"); }
        }

        public IComponentDataType Sa12 {

            get { return GetValue<IComponentDataType>(); }
            set { SetValueAndAccept<IComponentDataType>(value); }
        }
        public IComponentDataType Sa12OriginalValue {

            get { return GetOriginalValue<IComponentDataType>(); }
        }
        public bool Sa12IsChanged {

            get { return GetIsChanged("Sa12"); }
        }

        public IComponentDataType Reg2 {

            get { return GetValue<IComponentDataType>(); }
            set { SetValueAndAccept<IComponentDataType>(value); }
        }
        public IComponentDataType Reg2OriginalValue {

            get { return GetOriginalValue<IComponentDataType>(); }
        }
        public bool Reg2IsChanged {

            get { return GetIsChanged("Reg2"); }
        }

        public IComponentDataType Mon2 {

            get { return GetValue<IComponentDataType>(); }
            set { SetValueAndAccept<IComponentDataType>(value); }
        }
        public IComponentDataType Mon2OriginalValue {

            get { return GetOriginalValue<IComponentDataType>(); }
        }
        public bool Mon2IsChanged {

            get { return GetIsChanged("Mon2"); }
        }

        public IComponentDataType Sa21 {

            get { return GetValue<IComponentDataType>(); }
            set { SetValueAndAccept<IComponentDataType>(value); }
        }
        public IComponentDataType Sa21OriginalValue {

            get { return GetOriginalValue<IComponentDataType>(); }
        }
        public bool Sa21IsChanged {

            get { return GetIsChanged("Sa21"); }
        }

        public IComponentDataType Sa22 {

            get { return GetValue<IComponentDataType>(); }
            set { SetValueAndAccept<IComponentDataType>(value); }
        }
        public IComponentDataType Sa22OriginalValue {

            get { return GetOriginalValue<IComponentDataType>(); }
        }
        public bool Sa22IsChanged {

            get { return GetIsChanged("Sa22"); }
        }

        /// <summary>
        /// This is assigned in InitializeCollectionProperties rather than here, hence the null!
        /// initializer. The private setter keeps outside code from replacing the tracked
        /// collection.
        /// </summary>
        public ChangeTrackingCollection<IInspectionWrapper> Inspections { get; private set; } = null!;

        private void InitializeCollectionProperties(IStationDataType model) {

            // Only a null list is rejected; an empty list passes and yields an empty collection.
            if (model.Inspections == null) throw new ArgumentNullException(Resources.ERR_CMLInspectionsListIsEmpty);

            // Each model inspection gets its own wrapper, built with the same UndoRedo instance
            // this wrapper received.
            Inspections = new ChangeTrackingCollection<IInspectionWrapper>(model.Inspections.Select(e => new IInspectionWrapper(e, _undoRedo)));
            // The wrapper collection is registered together with the model list it was built from.
            // Keep the two arguments paired, since their elements correspond one to one at this
            // point.
            RegisterCollection(Inspections, model.Inspections);
        }
    }
}
