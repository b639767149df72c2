/*
 * Resolves a Merkmal field definition by name for the current record and turns its stored text
 * into a typed token. GetValue takes the reference type from the second parameter or falls back to
 * PrimaryKeyType, and finds the definition in Tokenizer.MerkmaleCache. It then looks up the
 * matching entry among the entity objects in Data, using the definition's default value when none
 * matches. GetMerkmalTypedToken converts that string according to the field's data type and loads
 * linked address, contact or contact-person tokens synchronously. Lookup failures either throw or
 * return null, depending on Tokenizer.SuppressExceptions.
 */
using System;
using System.Linq;

using Priletra.life.data.EntityClasses;

using Raldero.Infrastructure;
using Raldero.Infrastructure.Helpers;
using Raldero.Tokens;
using Raldero.Types.Enums;

namespace Raldero.Tokens.TokenModel;

public abstract class MerkmalToken : TokenBase, IOptionalStringParameter2<TokenBase>, IStringParameter2<TokenBase>, IStringParameter0
{
    protected MerkmalToken(Tokenizer tokenizer) : base(tokenizer) { }
    protected MerkmalToken(Tokenizer tokenizer, ReferenceType ReferenceType) : this(tokenizer)
    {
        PrimaryKeyType = ReferenceType;
    }

    /// <summary>
    /// GetValue reads these entity rows, but this class never assigns them; they must be present
    /// before a lookup reaches the reference-type switch.
    /// </summary>
    protected System.Collections.Generic.IEnumerable<Priletra.life.data.EntityClasses.CommonEntityBase> Data;
    public int PrimaryKey2;

    [Raldero.Types.Attributes.DontShowInReport]
    public override string PrimaryTokenname => "Merkmal";
    public override string[] AliasTokennames => System.Array.Empty<string>();
    [Raldero.Types.Attributes.DontShowInReport]
    public sealed override ReferenceType PrimaryKeyType { get; set; }
    [Raldero.Types.Attributes.DontShowInReport]
    public override bool SupportsLoadData => true;

    // The value is read on demand by GetValue for the stored key.
    public override Task LoadData(object PrimaryKey)
    {
        this.PrimaryKey = PrimaryKey;
        return Task.CompletedTask;
    }
    [Raldero.Types.Attributes.DontShowInReport]
    public override bool IsRootToken => false;

    object IStringParameter0.GetValue() => GetValue(null, null);

    /// <summary>
    /// Feldname is matched against the field definitions; Typ optionally overrides the reference
    /// type by its short name or full enum name.
    /// </summary>
    public TokenBase GetValue(string Feldname, string Typ)
    {
        if( string.IsNullOrWhiteSpace(Feldname) )
        {
            // A blank field name yields an empty text token instead of an error.
            return TextToken.Empty;
        }

        ReferenceType? referenceType;
        if( string.IsNullOrEmpty(Typ) )
        {
            referenceType = PrimaryKeyType;
        }
        else
        {
            // The short name is tried first. The full enum name is tried only if that throws, and
            // the type is rejected only if both throw.
            try
            {
                referenceType = EnumHelper<ReferenceType>.GetFromShortName(Typ);
            }
            catch
            {
                try
                {
                    referenceType = EnumHelper<ReferenceType>.GetFromName(Typ);
                }
                catch
                {
                    if( Tokenizer?.SuppressExceptions == true )
                    {
                        return null;
                    }

                    throw new ArgumentException("Der Typ " + Typ + " steht im Merkmal-Platzhalter nicht zur Verfügung.");
                }
            }
        }

        // Two passes. The first compares the internal field name, or the label when the field name
        // is null; the second compares the label alone. An internal-name match therefore wins over
        // a label match, and within each pass the first cache entry wins. Both passes trim and
        // ignore case.
        Filterfelder CurrentMerkmal =
            Tokenizer.MerkmaleCache.FirstOrDefault( x => string.Compare((x.Feldname ?? x.Bezeichnung).Trim(), Feldname.Trim(),
                                                                         StringComparison.OrdinalIgnoreCase) == 0 )
            ?? Tokenizer.MerkmaleCache.FirstOrDefault( x => string.Compare(x.Bezeichnung.Trim(), Feldname.Trim(),
                                                                            StringComparison.OrdinalIgnoreCase) == 0 );

        if( CurrentMerkmal == null )
        {
            if( Tokenizer?.SuppressExceptions == true )
            {
                return null;
            }

            throw new ArgumentException("Das Merkmal mit dem Namen " + Feldname + " wurde nicht gefunden.");
        }

        // Each reference type reads a different entity class from Data. The first row whose field
        // ID equals the definition's ID supplies Eintrag, and a missing row or a null Eintrag
        // falls back to Standardwert.
        switch( referenceType )
        {
            // Person and Teilnahme share the same entity class.
            case ReferenceType.Person:
            case ReferenceType.Teilnahme:
                return GetMerkmalTypedToken(CurrentMerkmal,
                                            Data.OfType<FilterfelderTn>()
                                                .FirstOrDefault( x => x.FilterfeldID == CurrentMerkmal.ID )?.Eintrag
                                            ?? CurrentMerkmal.Standardwert);
            case ReferenceType.Mitgliedschaft:
                return GetMerkmalTypedToken(CurrentMerkmal,
                                            Data.OfType<FilterfelderMitgliedschaften>()
                                                .FirstOrDefault( x => x.FilterfeldID == CurrentMerkmal.ID )?.Eintrag
                                            ?? CurrentMerkmal.Standardwert);
            case ReferenceType.Kontakt:
                return GetMerkmalTypedToken(CurrentMerkmal,
                                            Data.OfType<FilterfelderKontakte>()
                                                .FirstOrDefault( x => x.FilterfeldID == CurrentMerkmal.ID )?.Eintrag
                                            ?? CurrentMerkmal.Standardwert);
            case ReferenceType.Auftrag:
                return GetMerkmalTypedToken(CurrentMerkmal,
                                            Data.OfType<FilterfelderAufträge>()
                                                .FirstOrDefault( x => x.FilterfeldID == CurrentMerkmal.ID )?.Eintrag
                                            ?? CurrentMerkmal.Standardwert);
            case ReferenceType.Adresse:
                return GetMerkmalTypedToken(CurrentMerkmal,
                                            Data.OfType<FilterfelderAdressen>()
                                                .FirstOrDefault( x => x.FilterfeldID == CurrentMerkmal.ID )?.Eintrag
                                            ?? CurrentMerkmal.Standardwert);
            // Resource entries link to the definition through a differently named ID property.
            case ReferenceType.Ressource:
                return GetMerkmalTypedToken(CurrentMerkmal,
                                            Data.OfType<FilterfelderRessourcenEinträge>()
                                                .FirstOrDefault( x => x.RessourcenartEintragFilterfeldID == CurrentMerkmal.ID )?.Eintrag
                                            ?? CurrentMerkmal.Standardwert);
        }

        // A null reference type, or one without a case above, gives null.
        return null;
    }

    /// <summary>
    /// The result token depends on whether the field is a link type and on its Datentyp.
    /// </summary>
    protected TokenBase GetMerkmalTypedToken(Priletra.life.data.EntityClasses.Filterfelder Merkmal, string SerializedValue)
    {
        // The parse result is ignored: non-numeric text leaves intValue at 0, which the link
        // branches treat as having no target.
        int.TryParse(SerializedValue, out int intValue);
        object behaviour;
        if( Merkmal.DatentypIsLink == true )
        {
            switch( (Raldero.Types.Enums.FilterfeldDatentypLink)Merkmal.Datentyp )
            {
                case Raldero.Types.Enums.FilterfeldDatentypLink.Adresse:
                    var adrToken = new AdresseToken(Tokenizer);
                    // Only positive IDs are loaded, and synchronously, because this method is not
                    // async; otherwise an unloaded token is returned.
                    if( intValue > 0 )
                        AsyncHelper.RunSync(() => adrToken.LoadData(intValue));
                    return adrToken;
                case Raldero.Types.Enums.FilterfeldDatentypLink.Kontakt:
                    var ktToken = new KontaktToken(Tokenizer);
                    if( intValue > 0 )
                        AsyncHelper.RunSync(() => ktToken.LoadData(intValue));
                    return ktToken;
                case Raldero.Types.Enums.FilterfeldDatentypLink.Ansprechpartner:
                    var apToken = new AnsprechpartnerToken(Tokenizer);
                    if( intValue > 0 )
                        AsyncHelper.RunSync(() => apToken.LoadData(intValue));
                    return apToken;
                // Other link types fall through to generic token creation with the raw text.
                default:
                    behaviour = SerializedValue;
                    break;
            }
        }
        else
        {
            switch((Raldero.Types.Enums.FilterfeldDatentyp)Merkmal.Datentyp)
            {
                case Raldero.Types.Enums.FilterfeldDatentyp.Boolean:
                    // bool.TryParse accepts only "true" or "false" in any case; anything else
                    // gives a boolean token with no value.
                    behaviour = new BoolToken(bool.TryParse(SerializedValue, out bool bolValue) ? bolValue : null);
                    break;
                case Raldero.Types.Enums.FilterfeldDatentyp.Text:
                    behaviour = new TextToken(SerializedValue);
                    break;
                case Raldero.Types.Enums.FilterfeldDatentyp.Ganze_Zahl:
                    // Non-numeric text gives a number token with no value instead of zero.
                    behaviour = new ZahlToken<int>(int.TryParse(SerializedValue, out int zahlValue)
                                                       ? zahlValue
                                                       : (int?)null);
                    break;
                case Raldero.Types.Enums.FilterfeldDatentyp.Dezimale_Zahl:
                    // Decimal values are stored with an en-US decimal point regardless of the
                    // current culture. A sign, surrounding spaces and a decimal point are allowed, as
                    // for whole numbers; thousands separators or exponent make the parse fail and
                    // give an empty value. Output uses two decimals, e.g. 3.5 prints as 3.50 in en-US.
                    if( double.TryParse(SerializedValue, System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowDecimalPoint,
                                        new System.Globalization.CultureInfo("en-US").NumberFormat,
                                        out double dblValue) )
                    {
                        return new ZahlToken<double>(dblValue, "F2");
                    }

                    return new ZahlToken<double>(null, "F2");
                // Date types return directly and bypass Tokenizer.CreateToken. "d", "t" and "g"
                // are the standard short date, short time and general date-time patterns.
                case Raldero.Types.Enums.FilterfeldDatentyp.Datum:
                    return GetDateToken(SerializedValue, "d");
                case Raldero.Types.Enums.FilterfeldDatentyp.Uhrzeit:
                    return GetDateToken(SerializedValue, "t");
                case Raldero.Types.Enums.FilterfeldDatentyp.Datum_Uhrzeit:
                    return GetDateToken(SerializedValue, "g");
                case Raldero.Types.Enums.FilterfeldDatentyp.Verschachtelte_Auswahl:
                case Raldero.Types.Enums.FilterfeldDatentyp.Umschalter:
                case Raldero.Types.Enums.FilterfeldDatentyp.Rich_Text:
                case Raldero.Types.Enums.FilterfeldDatentyp.Klassifizierung:
                    behaviour = SerializedValue;
                    break;
                case Raldero.Types.Enums.FilterfeldDatentyp.Passwort:
                    // In this branch the stored password text is not passed on; a fixed mask is
                    // shown instead.
                    behaviour = "*********";
                    break;
                default:
                    behaviour = SerializedValue;
                    break;
            }
        }

        // Both plain strings and the tokens built above are handed to the tokenizer to produce the
        // final token.
        return Tokenizer.CreateToken(behaviour, null);
    }

    private DatumToken GetDateToken(string Value, string Format)
    {
        // Parses with the current culture's formats; text that fails to parse gives a date token
        // with no value instead of an error.
        if( DateTime.TryParse(Value, out DateTime dtValue) )
        {
            return new DatumToken(Tokenizer, dtValue, Format);
        }

        return new DatumToken(Tokenizer, null, Format);
    }

    /// <summary>
    /// A Merkmal token has no value of its own, so printing it without a field name throws, or
    /// yields null when exceptions are suppressed.
    /// </summary>
    public override string ToString()
    {
        if( Tokenizer?.SuppressExceptions == true )
        {
            return null;
        }

        throw new ArgumentException( "Beim Merkmal-Platzhalter muss der interne Feldname des Merkmals angegeben werden.");
    }
}
