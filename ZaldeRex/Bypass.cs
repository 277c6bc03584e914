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
		// Pipe1 to Pipe12 are each reused if already copied, and copied otherwise.
		clone.Pipe1  = DeepCloneWithoutResult(Pipe1, subGridCloneDictionaries);
		clone.Pipe3  = DeepCloneWithoutResult(Pipe3, subGridCloneDictionaries);
		clone.Pipe01 = DeepCloneWithoutResult(Pipe01, subGridCloneDictionaries);
		clone.Pipe02 = DeepCloneWithoutResult(Pipe02, subGridCloneDictionaries);
		clone.Pipe11 = DeepCloneWithoutResult(Pipe11, subGridCloneDictionaries);
		clone.Pipe12 = DeepCloneWithoutResult(Pipe12, subGridCloneDictionaries);
	}

	/// <summary>
	/// Deep clone pipe without results, or the copy already made for this sub-network.
	/// </summary>
	private static IPipeline DeepCloneWithoutResult(IPipeline pipe, SubGridDictionaries subGridCloneDictionaries) {
		return subGridCloneDictionaries.PipelineDict.TryGetValue(pipe.Idx, out var copy) ? copy : (pipe as Pipeline)!.DeepCloneWithoutResult(subGridCloneDictionaries);
	}
}
