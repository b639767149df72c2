using DevExpress.Xpf.Core.ConditionalFormatting;
using Priletra.life.data.EnhancedProperties;
using Raldero.Types.Enums;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlTypes;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// Extra data on a service entry that is not stored as plain columns.
    /// </summary>
    public class LeistungEnhancedProperties
        : Priletra.life.data.EnhancedProperties.EnhancedPropertiesBase
    {
        #region Group

        /// <summary>
        /// Gets or sets this Leistung's members. If this Leistung's Art is not Gruppe then this field must be null.
        /// </summary>
        public IEnumerable<LeistungserbringerModel>? Leistungserbringer { get; set; }

        /// <summary>
        /// This field indicates the size of this Leistung's group members collection. By default it is 1 or, if this Leistung is a group, the amount of its members.
        /// </summary>
        public int Gruppengröße { get; set; } = 1;

        /// <summary>
        /// Null means not yet decided, as distinct from true or false.
        /// </summary>
        public bool? IsNotProvided { get; set; }

        public string? IsNotProvidedReason { get; set; } = null;

        /// <summary>
        /// This field indicates if a KontingentChangeRequest exists for that entry
        /// </summary>
        public bool HasPendingKontingentChanges { get; set; } = false;

        /// <summary>
        /// Null when no change request is linked.
        /// </summary>
        public int? ChangeRequestId { get; set; } = null;
        #endregion
    }
    /// <summary>
    /// One provider of a group entry, identified by its source ID and source kind. Role is optional
    /// and defaults to null.
    /// </summary>
    public class LeistungserbringerModel(int QuelleId, Raldero.Types.Enums.EintragGespächspartnerArt Quelle, string? Role = null)
    {
        public int QuelleId { get; set;} = QuelleId;
        public Raldero.Types.Enums.EintragGespächspartnerArt Quelle { get; set;} = Quelle;
        public string? Role { get; set;} = Role;
    }
}
