/*
 * Describes a paged text-block query that inherits paging from RequestModel and filters by IDs,
 * category IDs, color-category IDs, token or contained text.
 */
using Priletra.sdk.DataAccess.Models.RequestModels;
using System.Collections.Generic;
using System;


namespace Priletra.sdk.DataAccess.Models.Priletra.text.RequestModels
{
    public class TextBausteineAnfordernRequestModel : RequestModel
    {
        [Flags]
        public enum Fields
        {
            /// <summary>
            /// Standard is 1 | 4 | 8 | 32 | 64 = 109, which leaves Text and TextFormated out. All
            /// is 127.
            /// </summary>
            ID = 1,
            Text = 2,
            Titel = 4,
            Token = 8,
            TextFormated = 16,
            KategorieID = 32,
            FarbKategorieID = 64,
            //--- special field groups
            Standard = ID | Titel | Token | KategorieID | FarbKategorieID,
            All = ID | Titel | Text | Token | TextFormated | KategorieID | FarbKategorieID
        }



        public IEnumerable<int> IDs { get; set; }

        public IEnumerable<int> KategorieIDs { get; set; }

        public IEnumerable<int> FarbKategorieIDs { get; set; }

        /// <summary>
        /// The two string filters match on token and on text content. A null value leaves them
        /// unset.
        /// </summary>
        public string TokenText { get; set; }

        public string ContainsText { get; set; }

        public Fields RequestedFields { get; set; } = Fields.Standard;
    }
}
