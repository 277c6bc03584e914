/*
 * Dialog view model for choosing where to split a pipeline. Distance1 and Distance2 always sum to
 * MaxDistance, which the constructor sets to the original pipe length. On OK, the original pipe is
 * split and each piece's input properties go to one of the two given pipes.
 */
using System;
using ZaldeRex;
using IreneMVVMExtensions;
using TelviLia;

namespace GalroNo.ViewModel;

public class SplitDistanceViewModel : DialogViewModelBase
{
    private double _distance1;
    private IPipeline _originalPipe;
    private IPipeline _newPipe1;
    private IPipeline _newPipe2;
    private bool _reversedDirection;
    public readonly double MinDistance;

    public double Distance1
    {
        get => _distance1;
        set
        {
            // The absolute value is clamped to the range from MinDistance to MaxDistance; on a 10
            // m pipe, -4 becomes 4 and Distance2 then reads 6.
            SetProperty(ref _distance1, Math.Max(Math.Min(Math.Abs(value), MaxDistance), MinDistance));
            RaisePropertyChanged(nameof(Distance2));
        }
    }

    public double Distance2
    {
        get => MaxDistance - _distance1;
        set
        {
            // On a 10 m pipe, setting Distance2 to 3 sets Distance1 to 7.
            Distance1 = MaxDistance - value;
            RaisePropertyChanged();
        }
    }

    private double _maxDistance = 10;

    public double MaxDistance
    {
        get => _maxDistance;
        set => SetProperty(ref _maxDistance, value);
    }

    public SplitDistanceViewModel(IPipeline originalPipe, IPipeline newPipe1, IPipeline newPipe2)
    {
        _originalPipe = originalPipe;
        _newPipe1 = newPipe1;
        _newPipe2 = newPipe2;
        MaxDistance = originalPipe.Length_m;
        // Distance1 is measured from the end with the smaller X, so right-to-left pipes take
        // newPipe2's length and are marked reversed.
        if (originalPipe.Coordinates[0].X < originalPipe.Coordinates[^1].X)
            Distance1 = newPipe1.Length_m;
        else
        {
            Distance1 = newPipe2.Length_m;
            _reversedDirection = true;
        }
    }

    protected override void Ok_Executed()
    {
        // A split at either end is treated as a cancel.
        if (Distance1 > 0 && Distance2 > 0)
        {
            // When reversed, the distance from the pipe's start is Distance2; on a 10 m pipe with
            // Distance1 3, the split falls at 7.
            _originalPipe.SplitAtDistance(_reversedDirection ? Distance2 : Distance1, out IPipeline newPipe0, out IPipeline newPipe3);
            newPipe0.CopyInputPropertiesTo(_newPipe1);
            newPipe3.CopyInputPropertiesTo(_newPipe2);
            base.Ok_Executed();
        }
        else
            OnCancelExecute();
    }
}
