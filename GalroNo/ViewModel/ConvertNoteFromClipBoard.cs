/*
 * Turns one row of clipboard columns into a note and copies a parsed note's values onto an
 * existing one. The constructor passes the note collection and service to the base class and sets
 * assetName and fieldCount for it. CreateFromClipboardData builds a PostIt from the columns, and
 * Update overwrites an existing note's properties with the new values.
 */
using ZaldeRex;
using IreneServices;
using GalroNo.Properties;
using PropertyChanged;
using System.Collections.ObjectModel;
using UnitsConversion;

namespace GalroNo.ViewModel
{
    [AddINotifyPropertyChangedInterface]
    class ConvertNoteFromClipBoard :
        ConvertFromClipBoardBase<IPostIt>
    {
        /// <summary>
        /// Eight columns are expected, matching the indices 0 to 7 below.
        /// </summary>
        private const int FIELDCOUNT = 8;
        //fields definition
        private const int NOTE_CODE = 0;
        private const int NOTE_NAME = 1;
        private const int NOTE_TIMESTAMP = 2;
        private const int NOTE_SHORTTEXT = 3;
        private const int NOTE_FULLTEXT = 4;
        private const int NOTE_POSITION_X = 5;
        private const int NOTE_POSITION_Y = 6;
        private const int NOTE_POSITION_CS = 7;
        public ConvertNoteFromClipBoard(
            ObservableCollection<IPostIt> notes,
            IIreneService ireneService) : base(ireneService, notes)
        {
            assetName = "Notes";
            fieldCount = FIELDCOUNT;
        }

        protected override IPostIt CreateFromClipboardData(string[] columns)
        {
            // Only Code goes through RemoveQuoteFromField, while Name, ShortText and FullText are
            // taken verbatim. Position is built from three columns: X, Y and CS.
            PostIt item = new()
            {
                Code = RemoveQuoteFromField(columns[NOTE_CODE]),
                Name = columns[NOTE_NAME],
                TimeStamp = GetTimeStamp(columns[NOTE_TIMESTAMP]),
                ShortText = columns[NOTE_SHORTTEXT],
                FullText = columns[NOTE_FULLTEXT],
                Position = ConvertPosition(columns[NOTE_POSITION_X], columns[NOTE_POSITION_Y], columns[NOTE_POSITION_CS]),
            };

            return item;
        }

        /// <summary>
        /// Copies every property that CreateFromClipboardData sets, so the existing instance is
        /// changed in place rather than replaced.
        /// </summary>
        protected override void Update(IPostIt originalItem, IPostIt newItem)
        {
            // we'll update the ORIGINAL items!
            originalItem.Code = newItem.Code;
            originalItem.Name = newItem.Name;
            originalItem.TimeStamp = newItem.TimeStamp;
            originalItem.ShortText = newItem.ShortText;
            originalItem.FullText = newItem.FullText;
            originalItem.Position = newItem.Position;
        }
    }
}
