/*
 * Builds a LargeCustomerDefinition by editing one held instance: UseDefaults sets seven values,
 * each With method replaces one of them and returns the builder for chaining, and Build returns
 * that same instance.
 */
using ZaldeRex.Resources;

namespace ZaldeRex;

public sealed class LargeCustomerDefinitionBuilder
{
    private readonly LargeCustomerDefinition _instance;

    public LargeCustomerDefinitionBuilder() => _instance = new LargeCustomerDefinition();

    // --- Preset builders ---
    public LargeCustomerDefinitionBuilder UseDefaults()
    {
        // Overwrites each value a setter can change, including Parent, which goes back to null, so
        // settings from earlier With calls are lost; apply this before them.
        _instance.Sfmax = 1.0;
        _instance.Sfbase = 0.1;
        _instance.Tmin_Celsius = -12;
        _instance.Tmax_Celsius = 18;
        // The name is read from the resource class rather than fixed here, so it follows that
        // resource's value.
        _instance.Name = EnumResources.ProfileCustDefaultName;
        _instance.Idx = 0;
        _instance.Parent = null;
        return this;
    }

    // --- Fluent setters ---
    public LargeCustomerDefinitionBuilder WithParent(ISubGrid parent) { _instance.Parent = parent; return this; }
    public LargeCustomerDefinitionBuilder WithIdx(int idx) { _instance.Idx = idx; return this; }
    public LargeCustomerDefinitionBuilder WithName(string name) { _instance.Name = name; return this; }
    public LargeCustomerDefinitionBuilder WithSfmax(double sfmax) { _instance.Sfmax = sfmax; return this; }
    public LargeCustomerDefinitionBuilder WithSfbase(double sfbase) { _instance.Sfbase = sfbase; return this; }
    public LargeCustomerDefinitionBuilder WithTminCelsius(double tmin) { _instance.Tmin_Celsius = tmin; return this; }
    public LargeCustomerDefinitionBuilder WithTmaxCelsius(double tmax) { _instance.Tmax_Celsius = tmax; return this; }

    // --- Finalizer ---
    public LargeCustomerDefinition Build() => _instance;
}
