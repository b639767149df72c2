/*
 * Describes a paged text-block category listing that inherits Start, Limit and LastUpdate from
 * RequestModel, filtered by IDs or KategorieIDs.
 */
using Priletra.sdk.DataAccess.Models.RequestModels;
using System.Collections.Generic;
using System;


namespace Priletra.sdk.DataAccess.Models.Priletra.text.RequestModels
{
    public class TextBausteinKategorienListeRequestModel : RequestModel
    {
        /// <summary>
        /// Standard is ID | Name = 3. All adds Color and ParentID, giving 15.
        /// </summary>
        [Flags]
        public enum Fields
        {
            ID = 1,
            Name = 2,
            Color = 4,
            ParentID = 8,
            //--- special field groups
            Standard = ID | Name,
            All = ID | Name | Color | ParentID
        }

        public IEnumerable<int> IDs { get; set; }

        public IEnumerable<int> KategorieIDs { get; set; }

        public Fields RequestedFields { get; set; } = Fields.Standard;
    }
}
