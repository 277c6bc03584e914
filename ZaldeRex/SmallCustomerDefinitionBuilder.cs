/*
 * Builds a SmallCustomerDefinition on one held instance: UseDefaults sets nine values, each With
 * method replaces one of them and returns the builder, and Build returns that very instance rather
 * than a copy.
 */
namespace ZaldeRex;

public sealed class SmallCustomerDefinitionBuilder
{
    /// <summary>
    /// Shared by every call, so a setter used after Build still changes the object already
    /// returned.
    /// </summary>
    private readonly SmallCustomerDefinition _instance;

    public SmallCustomerDefinitionBuilder() => _instance = new SmallCustomerDefinition();


    // Preset builders
    public SmallCustomerDefinitionBuilder UseDefaults()
    {
        // Sets every value a With method can change, so call it before any of them or their values
        // are overwritten; Parent is reset to null here.
        _instance.Qmax_m3h = 1.0;
        _instance.Qbase_m3h = 0.1;
        // The energy pair defaults to the same 1.0 and 0.1 as the flow pair above.
        _instance.Emax_kW = 1.0;
        _instance.Ebase_kW = 0.1;
        _instance.Tmin_Celsius = -12;
        _instance.Tmax_Celsius = 18;
        _instance.Name = string.Empty;
        _instance.Idx = 0;
        _instance.Parent = null;
        return this;
    }

    // Fluent setters
    public SmallCustomerDefinitionBuilder WithQmax_m3h(double value) { _instance.Qmax_m3h = value; return this; }
    public SmallCustomerDefinitionBuilder WithQbase_m3h(double value) { _instance.Qbase_m3h = value; return this; }
    public SmallCustomerDefinitionBuilder WithEmax_kW(double value) { _instance.Emax_kW = value; return this; }
    public SmallCustomerDefinitionBuilder WithEbase_kW(double value) { _instance.Ebase_kW = value; return this; }
    public SmallCustomerDefinitionBuilder WithTmin_Celsius(double value) { _instance.Tmin_Celsius = value; return this; }
    public SmallCustomerDefinitionBuilder WithTmax_Celsius(double value) { _instance.Tmax_Celsius = value; return this; }
    public SmallCustomerDefinitionBuilder WithName(string value) { _instance.Name = value; return this; }
    public SmallCustomerDefinitionBuilder WithIdx(int value) { _instance.Idx = value; return this; }
    public SmallCustomerDefinitionBuilder WithParent(ISubGrid value) { _instance.Parent = value; return this; }

    // Finalizer
    public SmallCustomerDefinition Build() => _instance;
}
