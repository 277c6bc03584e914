/*
 * Holds the action that triggered a grid rebuild, plus its earlier data for undo. It can copy
 * itself to go with a cloned workplan.
 */
using ZaldeRex.Operations;

namespace ZaldeRex
{
    /// <summary>
    /// Для перестроения грида при изменениях
    /// </summary>
    public class BuildUnbuildObject
    {
        public WorkplanAction Initiator;
        /// <summary>
        /// Для Undo 
        /// </summary>
        public object? OldActionData;
        internal BuildUnbuildObject DeepClone(IWorkplan wpClone, Model.SubGridDictionaries subGridCloneDictionaries)
        {
            // MemberwiseClone copies the OldActionData reference as it is. Only Initiator is
            // deep-copied and bound to the cloned workplan.
            BuildUnbuildObject clone = (BuildUnbuildObject)MemberwiseClone();
            clone.Initiator = (WorkplanAction)Initiator.DeepClone(wpClone, subGridCloneDictionaries);
            return clone;
        }
    }
}
