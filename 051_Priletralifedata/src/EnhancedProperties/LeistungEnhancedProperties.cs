/*
 * Holds a Leistung's extra data: Gruppengröße (1 unless set), the Leistungserbringer entries, a
 * not-provided flag with its reason, a pending-Kontingent flag, optional ChangeRequestId and
 * GutscheinId, a status and a StornoGrund. The DefaultValue on Status only describes a default;
 * the actual starting value is the enum's zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Raldero.Types.Enums;

namespace Priletra.life.data.EnhancedProperties;

public class LeistungEnhancedProperties : EnhancedPropertiesBase
{
    public double Gruppengröße { get; set; } = 1;
    public IEnumerable<LeistungserbringerModel>? Leistungserbringer { get; set; }
    public bool? IsNotProvided { get; set; }
    public string? IsNotProvidedReason { get; set; }
    public bool HasPendingKontingentChanges { get; set; }
    public int? ChangeRequestId { get; set; }
    public Guid? GutscheinId { get; set; }
    [DefaultValue(0)] public LeistungserfassungStatus Status { get; set; }
    public string? StornoGrund { get; set; } = null;

    /// <summary>
    /// Has no parameterless constructor, so System.Text.Json builds it through this constructor. It
    /// matches the parameter names QuelleId, Quelle and Role to the properties, so renaming a
    /// parameter away from its property breaks reading stored JSON.
    /// </summary>
    public class LeistungserbringerModel
    {
        public LeistungserbringerModel(int QuelleId, EintragGespächspartnerArt Quelle, string? Role = null)
        {
            this.QuelleId = QuelleId;
            this.Quelle = Quelle;
            this.Role = Role;
        }

        /// <summary>
        /// Id des Ansprechpartners
        /// </summary>
        public int QuelleId { get; set; }

        /// <summary>
        /// Ansprechpartner, welcher die Leistung erbracht hat
        /// </summary>
        public EintragGespächspartnerArt Quelle { get; set; }

        /// <summary>
        /// Rolle im Objekt
        /// </summary>
        public string? Role { get; set; }
    }
}
