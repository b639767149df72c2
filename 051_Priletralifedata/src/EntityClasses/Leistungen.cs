/*
 * Adds construction defaults, import metadata and a lazily parsed, cached view of the
 * Eigenschaften text to Leistungen; EnhancedProps reparses through PropertyManager only when the
 * text's hash changes.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses;

public partial class Leistungen
{
    /// <summary>
    /// Hash of Eigenschaften at the last parse, or -1 when it was null.
    /// </summary>
    [NotMapped] private int lastPropsStringHash;

    [NotMapped] private LeistungEnhancedProperties enhPropsCache;

    #region Konstruktor

    /// <summary>
    /// Initialiert eine neue Instanz der Klasse <see cref="EntityClasses.Leistungen"/>.
    /// </summary>
    public Leistungen()
    {
        GruppierteLeistungen = new List<Leistungen>();
        Änderungen = new List<Leistungen>();
        TechDaten = new TechDatenType();
    }

    #endregion
    #region Import

    [NotMapped] public string ImportName => "Leistungen";
    [NotMapped] public string ImportCategory => "Qualifizierung";

    #endregion
    #region Erweiterte Eigenschaften

    [NotMapped]
    public LeistungEnhancedProperties EnhancedProps
    {
        get
        {
            // A fresh instance holds 0 here, so the first read parses even when Eigenschaften is
            // null (-1).
            if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
            {
                enhPropsCache =
                    PropertyManager.GetEnhancedProperties<LeistungEnhancedProperties>(this, false);
                lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
            }

            return enhPropsCache;
        }
    }

    #endregion
}
