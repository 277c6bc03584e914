/*
 * Wraps an hourly temperature entry for editing with undo/redo support. Hour, mean and sigma are
 * exposed through the ModelWrapper base, each with its original value and a changed flag.
 */
using ZaldeRex.Interface.IreneGreen;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper;

public class IHourTemperatureChanceWrapper : ModelWrapper<IHourTemperatureChance>
{
    public IHourTemperatureChanceWrapper(IHourTemperatureChance model, UndoRedo undoRedo) : base(model, undoRedo)
    {
    }

    public int Hour
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    /// <summary>
    /// Original values and changed flags let a view compare edits against the values the model was
    /// loaded with.
    /// </summary>
    public int HourOriginalValue => GetOriginalValue<int>();

    public bool HourIsChanged => GetIsChanged();

    public double Mean_Celsius
    {
        get => GetValue<double>();
        set => SetValue(value);
    }

    public double Mean_CelsiusOriginalValue => GetOriginalValue<double>();

    public bool Mean_CelsiusIsChanged => GetIsChanged();

    public double Sigma_Celsius
    {
        get => GetValue<double>();
        set => SetValue(value);
    }

    public double Sigma_CelsiusOriginalValue => GetOriginalValue<double>();

    public bool Sigma_CelsiusIsChanged => GetIsChanged();
}
