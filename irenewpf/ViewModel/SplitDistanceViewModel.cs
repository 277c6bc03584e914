/*
 * Dialog view model for choosing where to split a pipeline in two. The constructor sets
 * MaxDistance to the original length and seeds Distance1 from one of the two new pipes, chosen by
 * whether the first coordinate's X is less than the last one's. Distance2 is derived, so the two
 * distances always sum to MaxDistance. On OK the original pipe is split and each resulting part's
 * input properties are copied onto the matching supplied pipe.
 */
using ZaldeRex;
using TelviLia;
using System;

namespace irenewpf.ViewModel
{
    public class SplitDistanceViewModel : DialogViewModelBase
    {
        double _distance1;
        double _maxDistance = 10;
        IPipeline _originalPipe;
        IPipeline _newPipe1;
        IPipeline _newPipe2;
        bool _reversedDirection;

        public readonly double MinDistance;

        public double Distance1
        {
            get => _distance1;
            set
            {
                // Takes the absolute value and clamps it between MinDistance and MaxDistance; with
                // MaxDistance 10, an input of -12 becomes 10. MinDistance is never assigned, so it
                // stays 0.
                SetProperty(ref _distance1, Math.Max(Math.Min(Math.Abs(value), MaxDistance), MinDistance));
                RaisePropertyChanged(nameof(Distance2));
            }
        }

        public double Distance2 
        { 
            get => MaxDistance - _distance1;
            set
            {
                Distance1 = MaxDistance - value;
                RaisePropertyChanged(nameof(Distance2));
            }
        }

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

            if (originalPipe.Coordinates[0].X < originalPipe.Coordinates[originalPipe.Coordinates.Count - 1].X)
            {
                Distance1 = newPipe1.Length_m;
            }
            else
            {
                Distance1 = newPipe2.Length_m;
                // Remembered so that Ok_Executed splits at Distance2, the distance seeded from the
                // second pipe.
                _reversedDirection = true;
            }
        }

        protected override void Ok_Executed()
        {
            // A split at either end would leave a zero-length part, so that case cancels instead.
            if (Distance1 > 0 && Distance2 > 0)
            {
                _originalPipe.SplitAtDistance(_reversedDirection ? Distance2 : Distance1, out var p1, out var p2);
                p1.CopyInputPropertiesTo(_newPipe1);
                p2.CopyInputPropertiesTo(_newPipe2);
                base.Ok_Executed();
            }
            else
            {
                OnCancelExecute();
            }
        }
    }
}
