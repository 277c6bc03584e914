/*
 * Links a station and up to four pipelines, and clones itself into another sub-grid. DeepClone
 * copies the fields, re-parents the copy and clones the station without results. It then remaps
 * each pipe: a pipe already cloned for the target sub-grid is looked up by Idx and reused, and
 * otherwise a result-free clone is made.
 */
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
            // With no station, the clone keeps the null copied by MemberwiseClone.
            if (Station == null)
                return;
            
            clone.Station = ((Station)Station).DeepCloneWithoutResults(parentForClone, subGridCloneDictionaries);
        }

        private void GetDeepClonesForReferences(Leak clone, SubGridDictionaries subGridCloneDictionaries)
        {
            // With Pipe0 null nothing is remapped, and the clone's Pipe1 to Pipe3 keep the
            // references copied from this leak.
            if (Pipe0 == null)
                return;
            
            // TryGetValue writes straight into the clone's field; on a miss it writes null, which
            // the next line overwrites with a fresh clone.
            if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe0.Idx, out clone.Pipe0))
                clone.Pipe0 = ((Pipeline)Pipe0).DeepCloneWithoutResult(subGridCloneDictionaries);

            // Pipe1 to Pipe3 are each reused if already cloned, and cloned otherwise. They must
            // be non-null whenever Pipe0 is set.
            if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe1.Idx, out clone.Pipe1))
                clone.Pipe1 = ((Pipeline)Pipe1).DeepCloneWithoutResult(subGridCloneDictionaries);
            if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe2.Idx, out clone.Pipe2))
                clone.Pipe2 = ((Pipeline)Pipe2).DeepCloneWithoutResult(subGridCloneDictionaries);
            if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe3.Idx, out clone.Pipe3))
                clone.Pipe3 = ((Pipeline)Pipe3).DeepCloneWithoutResult(subGridCloneDictionaries);
        }
    }
}
