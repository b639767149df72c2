/*
 * Presents a participant's education and language data as placeholder fields, all read from the
 * Schuldaten row loaded by the base class. Scalar fields wrap the row's values directly and become
 * empty tokens when no row was loaded. The Schule and Beruf fields load child tokens for the same
 * participant on first access and cache them. They block the calling thread while loading because
 * property getters cannot await.
 */
#region

using System;
using System.Threading.Tasks;

using Raldero.Tokens.Attributes;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

#endregion

namespace Raldero.Tokens.TokenModel;

[DataType("Bildungsstand und Sprachkenntnisse", "Bildungsstand", "Bildungsstand")]
[Description(
    "Enthält Angaben aus den Programmbereichen Weitere Infos bzw. Einstufungstest/Kursanmeldung.")]
public class SchuldatenToken : SchuldatenBaseToken
{
    public SchuldatenToken(Tokenizer Tokenizer) : base(Tokenizer) { }

    [DontShowInReport] public override string PrimaryTokenname => "Bildung";

    [Description("Gibt die Anzahl der Schuljahre an.")]
    public ZahlToken<double> AnzahlSchuljahre => new ZahlToken<double>(Data?.AnzahlSchuljahre);

    [Description("Gibt an, ob deutsch eine Fremdsprache ist.")]
    public BoolToken DeutschFremdsprache => new BoolToken(Data?.DeutschFremdsprache);

    [Description("Beinhaltet den Bildungsstand nach ISCED.")]
    public EnumToken<ISCEDLevels> IscedLevel => new EnumToken<ISCEDLevels>(!string.IsNullOrEmpty(Data?.IscedLevel)
                                                                               ? (ISCEDLevels?) IscedHelper.FromLevelText(Data?.IscedLevel)
                                                                               : null);

    [Description("Gibt die Muttersprache an.")]
    public TextToken Muttersprache => new TextToken(Data?.Muttersprache);

    [Description("Gibt an, ob niederschwellige Angebote erforderlich sind.")]
    public BoolToken Niederschwellig => new BoolToken(Data?.Niederschwellig);

    [Description("Gibt die Schreibkundigkeit an.")]
    public EnumToken<Schreibkundigkeiten> Schreibkundigkeit => new EnumToken<Schreibkundigkeiten>((Schreibkundigkeiten?) Data?.Schreibkundigkeit);

    [Description("Gibt die Schulpflicht an.")]
    public EnumToken<SchulpflichtEnum> Schulpflicht => new EnumToken<SchulpflichtEnum>((SchulpflichtEnum?) Data?.Schulpflicht);

    [Description("Beinhaltet die Sprachkundigkeit.")]
    public TextToken Sprachkundigkeit => new TextToken(Data?.Sprachkundigkeit);

    [Description("Beinhaltet Zusätze zur Sprachkundigkeit.")]
    public TextToken SprachkundigkeitZusatz => new TextToken(Data?.SprachkundigkeitExt);

    /// <summary>
    /// Cached school token, reused while its PrimaryKeyInt equals the current participant ID.
    /// </summary>
    private SchuleToken schuleToken;

    [Description("Beinhaltet den akademischen Teil aus \"Schule & Beruf\".")]
    [LazyLoading]
    public SchuleToken Schule
    {
        get
        {
            if (Data is null)
            {
                return null;
            }

            // If Data is replaced by another participant's row, the IDs differ, and a fresh token
            // is created and loaded instead of returning the stale one.
            if (schuleToken is not null && schuleToken.PrimaryKeyInt == Data.TeilnehmerID)
            {
                return schuleToken;
            }

            schuleToken = new SchuleToken(Tokenizer);
            // Task.Run with Wait runs the async load to completion on a pool thread. A failure
            // surfaces wrapped in an AggregateException.
            Task.Run(async () => { await schuleToken.LoadData(Data.TeilnehmerID); }).Wait();

            return schuleToken;
        }
    }

    private BerufToken berufToken;

    [Description("Beinhaltet den beruflichen Teil aus \"Schule & Beruf\".")]
    [LazyLoading]
    public BerufToken Beruf
    {
        get
        {
            if (Data is null)
            {
                return null;
            }

            // Same caching rule as Schule, keyed on Data.TeilnehmerID.
            if (berufToken is not null && berufToken.PrimaryKeyInt == Data.TeilnehmerID)
            {
                return berufToken;
            }

            berufToken = new BerufToken(Tokenizer);
            Task.Run(async () => { await berufToken.LoadData(Data.TeilnehmerID); }).Wait();

            return berufToken;
        }
    }

    public override string ToString()
    {
        return (Tokenizer?.SuppressExceptions ?? false)
                   ? null
                   : throw new ArgumentException(
                         "Der Platzhalter 'Bildung' muss erweitert werden, z.B. mit .IscedLevel");
    }
}
