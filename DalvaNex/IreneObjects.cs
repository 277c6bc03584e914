using System;
using DalvaNex.GeoObjects;

namespace DalvaNex.IreneObjects
{
    /// <summary>
    /// A note on the map. Its texts are edited in frmPostIt; CancelEdit returns to the texts of
    /// BeginEdit.
    /// </summary>
    public class PostIt : IreneObject
    {
        private PostIt _savedState;

        public string ShortText { get; set; } = string.Empty;
        public string FullText { get; set; } = string.Empty;
        public DateTime TimeStamp { get; set; } = DateTime.Now;
        public bool Visible { get; set; } = true;

        /// <summary>
        /// The note text is shown only at zoom levels where a label fits within this radius.
        /// </summary>
        public Length Radius { get; set; } = new Length() { m = 100 };

        public override void BeginEdit()
        {
            if (editing) return;
            editing = true;
            _savedState = (PostIt)MemberwiseClone();
        }

        public override void EndEdit()
        {
            editing = false;
            _savedState = null;
        }

        public override void CancelEdit()
        {
            if (!editing) return;
            editing = false;
            CancelChanges();
        }

        public override void CancelChanges()
        {
            if (_savedState == null) return;
            ShortText = _savedState.ShortText;
            FullText = _savedState.FullText;
            TimeStamp = _savedState.TimeStamp;
            Visible = _savedState.Visible;
            OriginalPosition = _savedState.OriginalPosition;
            _savedState = null;
        }

        /// <summary>
        /// Notes are not part of the undo history.
        /// </summary>
        public override void Restore() { }
    }

    /// <summary>
    /// Base of the workplan assets that change pipelines while their action is built: Pipe0 is
    /// the pipeline that was taken out, the others are the pieces put in.
    /// </summary>
    public abstract class WorkplanAsset : IreneObject
    {
        public Pipeline Pipe0;

        // The assets are changed through their workplan action, not by editing on the map.
        public override void BeginEdit() { editing = true; }
        public override void EndEdit() { editing = false; }
        public override void CancelEdit() { editing = false; }
        public override void CancelChanges() { }
        public override void Restore() { }
    }

    /// <summary>
    /// A pipeline split in two at the asset's position.
    /// </summary>
    public class Pipesplit : WorkplanAsset
    {
        public Pipeline Pipe1, Pipe2;
    }

    /// <summary>
    /// A pipeline split in two with a closed valve between the parts.
    /// </summary>
    public class Gasbag : WorkplanAsset
    {
        public Pipeline Pipe1, Pipe2;
        public Valve Valve;
    }

    /// <summary>
    /// A pipeline split in two with a stub pipe (Pipe3) to a station that lets the gas out.
    /// </summary>
    public class Leak : WorkplanAsset
    {
        public Pipeline Pipe1, Pipe2, Pipe3;
        public Station Station;
    }

    /// <summary>
    /// A pipe (Pipe3) of length L and material MatDiam between this position and pB; both ends
    /// split the pipelines they lie on, Pipe0 into Pipe01/Pipe02 and Pipe1 into Pipe11/Pipe12.
    /// </summary>
    public class Bypass : WorkplanAsset
    {
        public Pipeline Pipe1, Pipe01, Pipe02, Pipe11, Pipe12, Pipe3;
        public GeoPointD pB = GeoPointD.Invalid;
        public Length L = new Length();
        public MaterialDiameter MatDiam;
    }
}
