namespace ZaldeRex
{
    using global::ZaldeRex.Model;

    /// <summary>
    /// Three-way pipe junction; its three pipeline references must be redirected to the clones in
    /// the new subnetwork when cloned.
    /// </summary>
    public class Pipesplit : BaseIreneObject
    {
        public IPipeline Pipe0;
        public IPipeline Pipe1;
        public IPipeline Pipe2;

        /// <summary>
        /// Inhalte der zugeordneten Pipe0...2 neu von Dict-Liste holen
        /// </summary>
        /// <returns></returns>
        internal Pipesplit DeepClone(ISubGrid parentForClone, SubGridDictionaries subGridCloneDictionaries)
        {
            // Memberwise copy first, so the pipe fields still point at the source network until
            // replaced below.
            Pipesplit clone = (Pipesplit)MemberwiseClone();
            clone.Parent = parentForClone;
            GetDeepClonesForReferences(clone, subGridCloneDictionaries);
            return clone;
        }

        /// <summary>
        /// Pipe0...2 aus Clone-Dict holen
        /// </summary>
        private void GetDeepClonesForReferences(Pipesplit clone, SubGridDictionaries subGridCloneDictionaries)
        {
            // Only Pipe0 is tested for null; a set Pipe0 with a null Pipe1 or Pipe2 throws here.
            if (Pipe0 != null)
            {
                // falls sie noch nicht angelegt wurde
                if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe0.Idx, out clone.Pipe0))
                {
                    clone.Pipe0 = ((Pipeline)Pipe0).DeepCloneWithoutResult(subGridCloneDictionaries);
                }

                // Pipe1 and Pipe2 are each taken from the dictionaries, or cloned if not yet
                // there.
                if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe1.Idx, out clone.Pipe1))
                {
                    clone.Pipe1 = ((Pipeline)Pipe1).DeepCloneWithoutResult(subGridCloneDictionaries);
                }

                if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe2.Idx, out clone.Pipe2))
                {
                    clone.Pipe2 = ((Pipeline)Pipe2).DeepCloneWithoutResult(subGridCloneDictionaries);
                }
            }
        }
    }
}
