using System.ComponentModel;
using ZaldeRex.Uids;
using ZaldeRex.Model;

namespace ZaldeRex
{
    public class Leak : BaseIreneObject
    {
        public IStation Station;
        public IPipeline Pipe0;
        public IPipeline Pipe1;
        public IPipeline Pipe2;
        public IPipeline Pipe3;

        /// <summary>
        /// The shallow copy starts with the original's pipe and station references; every one of
        /// them is replaced below unless Pipe0 is null.
        /// </summary>
        internal Leak DeepClone(ISubGrid parentForClone, SubGridDictionaries subGridCloneDictionaries)
        {
            Leak clone = (Leak)MemberwiseClone();
            clone.Parent = parentForClone;

            DeepCloneStation(parentForClone, clone, subGridCloneDictionaries);
            GetDeepClonesForReferences(clone, subGridCloneDictionaries);

            return clone;
        }

        private void DeepCloneStation(ISubGrid parentForClone, Leak clone, SubGridDictionaries subGridCloneDictionaries)
        {
            if (Station == null)
                return;
            
            clone.Station = ((Station)Station).DeepCloneWithoutResults(parentForClone, subGridCloneDictionaries);
        }

        private void GetDeepClonesForReferences(Leak clone, SubGridDictionaries subGridCloneDictionaries)
        {
            // When Pipe0 is null, all four pipe fields stay the original's references.
            if (Pipe0 == null)
                return;
            
            // A pipe already cloned for this sub-grid is reused, so shared pipelines stay one
            // object in the copy.
            if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe0.Idx, out clone.Pipe0))
                clone.Pipe0 = ((Pipeline)Pipe0).DeepCloneWithoutResult(subGridCloneDictionaries);

            // Pipe1's presence in the dictionary decides how Pipe2 and Pipe3 are handled, so the
            // four pipes are treated as either all cloned together or all taken from the
            // dictionary. Pipe1 to Pipe3 must be non-null whenever Pipe0 is set.
            if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe1.Idx, out clone.Pipe1))
            {
                clone.Pipe1 = ((Pipeline)Pipe1).DeepCloneWithoutResult(subGridCloneDictionaries);
                // Clones made here are not added to PipelineDict.
                clone.Pipe2 = ((Pipeline)Pipe2).DeepCloneWithoutResult(subGridCloneDictionaries);
                clone.Pipe3 = ((Pipeline)Pipe3).DeepCloneWithoutResult(subGridCloneDictionaries);
            }
            else
            {
                clone.Pipe2 = subGridCloneDictionaries.GetPipeline(Pipe2.Idx);
                clone.Pipe3 = subGridCloneDictionaries.GetPipeline(Pipe3.Idx);
            }
        }
    }
}
