namespace ZaldeRex.Green
{
	/// <summary>
	/// Methods used to handle Green plus losses.
	/// <para>
	///	basic (GreenPlusCalculationType) : using the explicit integration approach.
	///	jump (GreenPlusCalculationType) : custom segments approach.
	///	bounds (GreenPlusCalculationType) : interpolation approach.
	/// </para>
	/// </summary>
	public enum eGreenPlusCalculationType
	{
		/// <summary>
		/// Values take 0, 1, 2 by declaration order, so inserting or reordering members changes any
		/// stored numeric selection.
		/// </summary>
		basic,
		jump,
		bounds,

		// Names used by the calculation (TelviLia).
		Basic = basic,
		SingleCalcJump = jump,
		SingleCalcBounds = bounds,
	}
}
