using ZaldeRex.Extensions;
using ZaldeRex.Model;

namespace ZaldeRex;
public class Gasbag : BaseIreneObject {
	public IPipeline Pipe0;
	public IPipeline Pipe1;
	public IPipeline Pipe2;
	public IValve Valve;

	/// <summary>
	///     Deep clone
	/// </summary>
	/// <param name="sgClone">Subgrid parent of the clone</param>
	/// <param name="subGridCloneDictionaries">Clone dictionaries</param>
	/// <returns>The clone</returns>
	internal Gasbag DeepClone(ISubGrid sgClone, SubGridDictionaries subGridCloneDictionaries) {
		// The clone shares Pipe0, Pipe1, Pipe2 and Valve with the original until they are
		// replaced. Without Pipe0, none of them are replaced.
		var             clone    = (Gasbag)MemberwiseClone();
		clone.Parent = sgClone;
		GetDeepClonesForReferences(sgClone, clone, subGridCloneDictionaries);
		return clone;
	}

	/// <summary>
	///     Get deep clone for all references
	/// </summary>
	/// <param name="sgClone">Parent of clone</param>
	/// <param name="clone">Temporary clone of this object</param>
	/// <param name="subGridCloneDictionaries">Clone dictionaries</param>
	private void GetDeepClonesForReferences(ISubGrid sgClone, Gasbag clone, SubGridDictionaries subGridCloneDictionaries) {
		if (Pipe0 == null) {
			return;
		}
		if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe0.Idx, out clone.Pipe0)) {
			// Only a concrete Pipeline can be copied. Any other IPipeline makes the cast null, and
			// the call then throws.
			clone.Pipe0 = (Pipe0 as Pipeline)!.DeepCloneWithoutResult(subGridCloneDictionaries);
		}
		// Pipe1 and Pipe2 are each reused if already copied, and copied otherwise.
		if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe1.Idx, out clone.Pipe1)) {
			clone.Pipe1 = (Pipe1 as Pipeline)!.DeepCloneWithoutResult(subGridCloneDictionaries);
		}
		if (!subGridCloneDictionaries.PipelineDict.TryGetValue(Pipe2.Idx, out clone.Pipe2)) {
			clone.Pipe2 = (Pipe2 as Pipeline)!.DeepCloneWithoutResult(subGridCloneDictionaries);
		}
		// A valve that was already copied is reused by Idx. Otherwise it is copied with the
		// clone's sub-grid as its parent.
		if (!subGridCloneDictionaries.ValveDict.TryGetValue(Valve.Idx, out clone.Valve)) {
			clone.Valve = (Valve as Valve)!.DeepClone(sgClone);
		}
	}

	/// <summary>
	/// Deep clone pipe without results.
	/// </summary>
	private static IPipeline DeepCloneWithoutResult(IPipeline pipe, SubGridDictionaries subGridCloneDictionaries) => (pipe as Pipeline)!.DeepCloneWithoutResult(subGridCloneDictionaries);
}
