using ZaldeRex;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Class used for changes made to <see cref="IHeightNodeResult"/> objects. 
    /// </summary>
    public class IAltitudeNodeResultWrapper : ModelWrapper<IHeightNodeResult>
    {
        /// <summary>
        /// Gets the parent of <see cref="IHeightNodeResult"/>.
        /// </summary>
        public ISubGrid Parent
        {
            get => GetValue<ISubGrid>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original parent of <see cref="IHeightNodeResult"/>.
        /// </summary>
        public ISubGrid ParentOriginalValue => GetOriginalValue<ISubGrid>();
        /// <summary>
        /// Gets a value indicating whether the parent of <see cref="IHeightNodeResult"/> was changed.
        /// </summary>
        public bool ParentIsChanged => GetIsChanged(nameof(Parent));
        /// <summary>
        /// Initializes a new instance of the <see cref="IAltitudeNodeResultWrapper"/> class.
        /// </summary>
        /// <param name="model">The associated model.</param>
        public IAltitudeNodeResultWrapper(IHeightNodeResult model) : base(model)
        {
        }
    }
}
