using System;

namespace ZaldeRex
{
    /// <summary>
    /// Note object; its members are value types and strings, so a memberwise copy serves as the
    /// clone.
    /// </summary>
    public class PostIt : BaseIreneObject, IPostIt
    {
        private DateTime _timeStamp;
        private string _shortText;
        private string _fullText;
        private bool _visible;

        /// <summary>
        /// Shallow kopieren (Member: bisher keine Referenztypen)
        /// </summary>
        /// <returns></returns>
        internal IPostIt DeepClone()
        {
            // Parent is not reset here, unlike the other clones, so the copy keeps the source's
            // parent.
            return (PostIt)MemberwiseClone();
        }

        /// <summary>
        /// Zeitstempel
        /// </summary>
        public DateTime TimeStamp
        {
            get => _timeStamp;
            set => SetProperty(ref _timeStamp, value);
        }

        /// <summary>
        /// Verkürzter Post-It Text, auf der Karte anzeigbar
        /// </summary>
        public string ShortText
        {
            get => _shortText;
            set => SetProperty(ref _shortText, value);
        }

        /// <summary>
        /// Langer Volltext, nur im Feature-Window sichtbar
        /// </summary>
        public string FullText
        {
            get => _fullText;
            set => SetProperty(ref _fullText, value);
        }

        /// <summary>
        /// Sollen zugehörige Post-Its angezeigt werden?
        /// </summary>
        public bool Visible
        {
            get => _visible;
            set => SetProperty(ref _visible, value);
        }

        /// <summary>
        /// The name shown for a note is its short text, which may be null.
        /// </summary>
        public override string NameOrCode => ShortText;
    }
}
