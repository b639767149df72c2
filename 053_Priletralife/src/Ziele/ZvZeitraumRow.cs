/*
 * Edits a from–to period stored as one text value among an agreement's content entries. The row's
 * atomic value is keyed by the agreement ID and the content kind. It turns the stored text into a
 * ZeitraumType and back, using two parts split by the ASCII record-separator character. Setting
 * Value updates the atomic value, notifies listeners and starts a delayed save. Saving a null
 * period deletes the stored entry instead of writing one.
 */
using Raldero.Infrastructure;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Data.AtomicDBValues;
using Raldero.Types.Enums;

namespace Priletra.life.Ziele;

public class ZvZeitraumRow : ZvDbRow<ZeitraumType>
{
    public LuvInhaltTypen Art { get; }

    /// <summary>
    /// Derives the shared size group from the header's hash, with a minus sign replaced by M. A
    /// hash of -42 gives "SGM42".
    /// </summary>
    public ZvZeitraumRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, int MinHeight = 22, int MaxHeight = 100) : 
        this(Header, ParentZv, Art, "SG" + Header.GetHashCode().ToString().Replace("-", "M"), MinHeight, MaxHeight)
    {
    }

    /// <summary>
    /// Serializing turns a period with neither start nor end into null. Otherwise each date becomes
    /// "yyyy-MM-dd", or empty when missing, joined by the separator. A start date alone becomes the
    /// date text followed by a separator and nothing after it.
    /// </summary>
    public ZvZeitraumRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, string SharedSizeGroup, int MinHeight = 22, int MaxHeight = 100) : 
        base(Header, ParentZv, 
            AtomicDBValue<string, ZeitraumType>.CreateAtomicValue(
                AtomicDBTable.ZielvereinbarungenInhalte, 
                new Tuple<int, int>(ParentZv.ID, (int) Art),
                nameof(data.EntityClasses.ZielvereinbarungenInhalte.Wert),
                x =>
                {
                    // An empty stored value gives an empty period, not null.
                    if (string.IsNullOrWhiteSpace(x))
                        return new ZeitraumType();
                    // The text must contain the separator. Both parts are indexed, and an empty
                    // part becomes a missing date.
                    var ParsedValues = x.Split('\x1E');
                    DateTime? von = string.IsNullOrWhiteSpace(ParsedValues[0]) ? null : DateTime.Parse(ParsedValues[0]);
                    DateTime? bis = string.IsNullOrWhiteSpace(ParsedValues[1]) ? null : DateTime.Parse(ParsedValues[1]);
                    return new ZeitraumType(von, bis);
                },
                x => x is {Von: null, Bis: null}
                    ? null
                    : (x.Von.HasValue ? x.Von.Value.ToString("yyyy-MM-dd") : "") + "\x1E" + (x.Bis.HasValue ? x.Bis.Value.ToString("yyyy-MM-dd") : "")
            ), 
            SharedSizeGroup, MinHeight, MaxHeight)
    {
        this.Art = Art;
    }

    /// <summary>
    /// A null value removes the entry from the database. The user acronym is passed as null when
    /// there is no current user.
    /// </summary>
    protected override void SaveIntern()
    {
        if (Value == null)
        {
            using var DB = ConnectionManager.NewDataContext();
            AtomicValue?.DeleteEntry(DB, MainModule.ActUser?.Acronym);
        }
        else
            base.SaveIntern();
    }

    public override string TokenFieldName => "Abschnittszeitraum";

    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer) => base.createToken(new ZeitraumToken(Value, "d"));

    public override ZeitraumType Value
    {
        get => AtomicValue?.CurrentValue;
        set
        {
            // Without an atomic value, assignments are ignored and nothing is saved.
            if (AtomicValue == null)
                return;

            AtomicValue.CurrentValue = value;
            ValueChanged();
            // Rapid edits are persisted by the delayed save rather than on each assignment.
            DelayedSave.Start();
        }
    }
}
