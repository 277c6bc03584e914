using ZaldeRex.Extensions;
using ZaldeRex.Model;

namespace ZaldeRex;
public class Bypass : BaseIreneObject {
	public IPipeline Pipe0;
	public IPipeline Pipe1;
	public IPipeline Pipe3;
	public IPipeline Pipe01;
	public IPipeline Pipe02;
	public IPipeline Pipe11;
	public IPipeline Pipe12;

	/// <summary>
	///     Deep clone
	/// </summary>
	/// <param name="newParent">Parent of clone</param>
	/// <param name="subGridCloneDictionaries">Clone dictionaries</param>
	/// <returns>The clone</returns>
	internal Bypass DeepClone(ISubGrid newParent, SubGridDictionaries subGridCloneDictionaries) {
		// MemberwiseClone copies the pipe references, so the clone shares every pipe with the
		// original until each one is replaced below.
		var             clone    = (Bypass)MemberwiseClone();
		clone.Parent = newParent;
		GetDeepClonesForReferences(clone, subGridCloneDictionaries);
		return clone;
	}

	/// <summary>
	///     Get deep clone for all references
	/// </summary>
	/// <param name="clone">Temporary clone of this object</param>
	/// <param name="subGridCloneDictionaries">Clone dictionaries</param>
	private void GetDeepClonesForReferences(Bypass clone, SubGridDictionaries subGridCloneDictionaries) {
		// Without Pipe0 nothing is replaced, and the clone keeps all of the original's pipes.
		if (Pipe0 == null) return;
		// Pipes are matched by Idx, so a pipe already copied for this sub-network is reused
		// instead of copied twice.
		if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe0.Idx, out clone.Pipe0)) {
			clone.Pipe0 = (Pipe0 as Pipeline)!.DeepCloneWithoutResult(subGridCloneDictionaries);
		}
		// Pipe1 decides for the whole group: if it was already copied, Pipe3 to Pipe12 are looked
		// up as well; otherwise all six are copied anew.
		if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe1.Idx, out clone.Pipe1)) {
			clone.Pipe1  = DeepCloneWithoutResult(Pipe1, subGridCloneDictionaries);
			clone.Pipe3  = DeepCloneWithoutResult(Pipe3, subGridCloneDictionaries);
			clone.Pipe01 = DeepCloneWithoutResult(Pipe01, subGridCloneDictionaries);
			clone.Pipe02 = DeepCloneWithoutResult(Pipe02, subGridCloneDictionaries);
			clone.Pipe11 = DeepCloneWithoutResult(Pipe11, subGridCloneDictionaries);
			clone.Pipe12 = DeepCloneWithoutResult(Pipe12, subGridCloneDictionaries);
		} else {
			clone.Pipe3 = subGridCloneDictionaries.GetPipeline(Pipe3.Idx);
			clone.Pipe01 = subGridCloneDictionaries.GetPipeline(Pipe01.Idx);
			clone.Pipe02 = subGridCloneDictionaries.GetPipeline(Pipe02.Idx);
			clone.Pipe11 = subGridCloneDictionaries.GetPipeline(Pipe11.Idx);
			clone.Pipe12 = subGridCloneDictionaries.GetPipeline(Pipe12.Idx);
		}
	}

	/// <summary>
	/// Deep clone pipe without results.
	/// </summary>
	private static IPipeline DeepCloneWithoutResult(IPipeline pipe, SubGridDictionaries subGridCloneDictionaries) {
		return (pipe as Pipeline)!.DeepCloneWithoutResult(subGridCloneDictionaries);
	}
}
