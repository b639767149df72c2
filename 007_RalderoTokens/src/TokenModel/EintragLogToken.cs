/*
 * Wraps an entry of any documentation type through the base entry type, so the shared base
 * properties and loading apply to every kind. Eintragsart names the entry's kind from the runtime
 * type of the loaded entity.
 */
using System;
using Priletra.life.data;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Repräsentiert einen Eintrag aus der Dokumentation - Log aller Dokus
/// </summary>
[DataType("Doku-Log")]

public class EintragLogToken : EintragTokenBase<EintraegeBase>
{
    #region Konstruktoren

    public EintragLogToken()
    {
    }


    public EintragLogToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    /// <summary>
    /// Keeps only the key. The inherited LoadData queries EintraegeBase without narrowing it to a
    /// subtype, so an entry of any type with that key is found.
    /// </summary>
    public EintragLogToken(Tokenizer Tokenizer, long EintragId) : this(Tokenizer)
    {
        PrimaryKey = EintragId;

    }
    /// <summary>
    /// Takes the key from the passed entity and keeps the entity as Entry, so reading its
    /// properties needs no query.
    /// </summary>
    public EintragLogToken(Tokenizer Tokenizer, EintraegeBase Data) : this(Tokenizer)
    {
        PrimaryKey = Data.ID;

        this.Entry = Data;
    }
    #endregion Konstruktoren

    #region Token-Properties

    [DontShowInReport]
    public override string PrimaryTokenname => "DokuLog";


    [Description("Gibt die Herkunft des Eintrags an.")]
    public TextToken Eintragsart
    {
        get
        {
            string Value = default;
            // Matches on the runtime type from top to bottom, and the first match wins. A null
            // Entry, or a type that matches none of the cases, reaches the default and throws
            // ArgumentOutOfRangeException instead of returning an empty token.
            switch (Entry)
            {
                case EintraegeAusbildungsdoku _:
                    Value = "Ausbildungsdokumentation";
                    break;
                case EintraegeGespraechsnotizen _:
                    Value = "Gesprächsnotizen";
                    break;
                case EintraegeNotizen _:
                    Value = "Allgemeine Notizen";
                    break;
                case EintraegeSozpaedBetreuung _:
                    Value = "Sozialpädagogische Betreuung";
                    break;
                case EintraegeVerlaufsErfolgskontrolle _:
                    Value = "Verlaufs- und Erfolgskontrolle";
                    break;
                case MedDatPBetreuung _:
                    Value = "Psychologische Betreuung";
                    break;
                case MedDatTBetreuung _:
                    Value = "Therapeutische Betreuung";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(Entry));
            }

            return new TextToken(Value);
        }
    }
    #endregion Token-Properties
}
