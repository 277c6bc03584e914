/*
 * Builds one Gas object in place: a preset sets the ten values this builder exposes, the fluent
 * setters replace single values, and Build hands back that same object.
 */
namespace ZaldeRex;

public sealed class GasBuilder
{
    /// <summary>
    /// Every call edits this one object, and Build returns it without copying, so a setter called
    /// after Build still changes the Gas already handed out.
    /// </summary>
    private readonly Gas _instance;

    public GasBuilder() => _instance = new Gas();

    // Preset builders
    public GasBuilder UseDefaultGas()
    {
        // Sets every value the setters can touch, so any With call made before a preset is lost;
        // call the preset first and then the setters.
        _instance.Idx = 1;
        _instance.Name = "Default";
        _instance.Dens = 0.832692;
        _instance.Visc = 11.40E-06;
        _instance.Z = 0.9977;
        _instance.Cp = 1600;
        _instance.K = 1.4;
        _instance.Hi = 31.65;
        _instance.Pref_Pa = Constants.P0_Pa;
        _instance.Tref_K = 273.1;
        return this;
    }

    public GasBuilder UseGroningsGas()
    {
        // Differs from UseDefaultGas only in Idx and Name; the physical values and reference
        // conditions are the same.
        _instance.Idx = 2;
        _instance.Name = "Groningsgas";
        _instance.Dens = 0.832692;
        _instance.Visc = 11.40E-06;
        _instance.Z = 0.9977;
        _instance.Cp = 1600;
        _instance.K = 1.4;
        _instance.Hi = 31.65;
        _instance.Pref_Pa = Constants.P0_Pa;
        _instance.Tref_K = 273.1;
        return this;
    }

    // Fluent setters
    public GasBuilder WithIdx(int idx) { _instance.Idx = idx; return this; }
    public GasBuilder WithName(string name) { _instance.Name = name; return this; }
    public GasBuilder WithDens(double dens) { _instance.Dens = dens; return this; }
    public GasBuilder WithVisc(double visc) { _instance.Visc = visc; return this; }
    public GasBuilder WithZ(double z) { _instance.Z = z; return this; }
    public GasBuilder WithCp(double cp) { _instance.Cp = cp; return this; }
    public GasBuilder WithK(double k) { _instance.K = k; return this; }
    public GasBuilder WithHi(double hi) { _instance.Hi = hi; return this; }
    public GasBuilder WithPref_Pa(double pref_Pa) { _instance.Pref_Pa = pref_Pa; return this; }
    public GasBuilder WithTref_K(double tref_K) { _instance.Tref_K = tref_K; return this; }

    // Finalizer
    public Gas Build() => _instance;
}
