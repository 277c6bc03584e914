using ZaldeRex.Extensions;
using ZaldeRex.Model;

namespace ZaldeRex;
public class Consumer : BaseIreneObject, INodeConsumer {
	private ILargeCustomerDefinition _largeCustomerDefinition;
	private double _q_m3h;
	private double _e_kW;
	private INodeConsumerResult _calc;
	private int _idx;

	/// <summary>
	///     Deep clone without results
	/// </summary>
	/// <returns>Clone of this</returns>
	internal INodeConsumer DeepCloneWithoutResults(SubGridDictionaries subGridCloneDictionaries) {
		var clone = (Consumer)MemberwiseClone();
		// If LargeCustomerDict has no entry for the definition's Idx, TryGetValue leaves the
		// clone's definition null, because it is never copied here. A null definition on the
		// original is kept null on the clone.
		SetLargeCustomerDefinitionClone(clone, subGridCloneDictionaries);
		clone._calc = null;
		return clone;
	}

	/// <summary>
	///     Try to get the large customer definition from model clone dictionary.
	/// </summary>
	/// <param name="nodeConsumerClone">Temporary clone of this object</param>
	/// <param name="subGridCloneDictionaries">Object clone dictionaries</param>
	private void SetLargeCustomerDefinitionClone(Consumer nodeConsumerClone, SubGridDictionaries subGridCloneDictionaries) {
		if (_largeCustomerDefinition != null)
			subGridCloneDictionaries.LargeCustomerDict.TryGetValue(_largeCustomerDefinition.Idx, out nodeConsumerClone._largeCustomerDefinition);
	}

	public ILargeCustomerDefinition LargeCustomerDefinition { get => _largeCustomerDefinition; set => SetProperty(ref _largeCustomerDefinition, value, "LargeCustomerDefinition"); }
	public double Q_m3h { get => _q_m3h; set => SetProperty(ref _q_m3h, value, "Q_m3h"); }
	public double E_kW { get => _e_kW; set => SetProperty(ref _e_kW, value, "E_kW"); }
	public INodeConsumerResult Calc { get => _calc; set => SetProperty(ref _calc, value, "Calc"); }
	public int Idx { get => _idx; set => SetProperty(ref _idx, value, "Idx"); }

	/// <summary>
	/// Only negative flow marks a supplier, so zero and NaN count as consumer. For example, -5 is a
	/// supplier and 0 is a consumer.
	/// </summary>
	public bool IsSupplier => Q_m3h < 0;
	public bool IsConsumer => !IsSupplier;
}
