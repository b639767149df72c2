/*
 * Summarises one goal-area view model. It holds the area name, the period spanned by its entries,
 * whether any entry is selected and whether every selected entry is completed. It also holds a
 * list token with one content token per entry. All values are computed once in the constructor,
 * and the token cannot load data itself.
 */
#nullable enable

using System;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Types.Attributes;
using Priletra.life.Ziele;

namespace Raldero.Tokens.TokenModel;

[DataType("Förderzielbereich", "Förderzielbereiche")]
[Description("Hiermit kann der Förderzielbereich und seine Inhalte abgerufen werden.")]
public class FörderzielbereichToken : TokenBase, ISupportsListToken
{
    public FörderzielbereichToken()
    {
    }

    public FörderzielbereichToken(Tokenizer tokenizer)
        :base(tokenizer)
    {
    }

    public FörderzielbereichToken(Tokenizer tokenizer, FörderzielbereichViewModelBase item)
        :this(tokenizer)
    {
        // A null item leaves every property null, so ToString then returns null.
        if (item == null)
            return;

        Bereich = new TextToken(item.Bereich);

        // Only entries that have a start or end date take part. Min and Max over nullable values
        // return null when no entry qualifies, so an area whose entries all lack an end date gets
        // an open-ended period.
        var dateMin = item.Items.Where(x => x.Zeitraum.Von.HasValue).Min(x => x.Zeitraum.Von);
        var dateMax = item.Items.Where(x => x.Zeitraum.Bis.HasValue).Max(x => x.Zeitraum.Bis);

        Zeitraum = new ZeitraumToken(dateMin, dateMax, "d");

        bool isRelevant = item.Items.Any(x => x.IsSelected);

        IstRelevant = new BoolToken(isRelevant);
        // The isRelevant guard is needed because All over an empty selection is true. With no
        // selected entry the area counts as not completed. With two selected entries, one done and
        // one open, the result is also false.
        IstAbgeschlossen = new BoolToken(
          isRelevant &&
          item
            .Items
            .Where(x => x.IsSelected)
            .All(x => x.IsCompleted)
          );

        // Each entry becomes its own content token, in the order the view model lists them.
        Inhalte = new ListToken<FörderzielbereichInhaltToken>(tokenizer,
          item
            .Items
            .Select(i => new FörderzielbereichInhaltToken(tokenizer, i))
            .ToArray()
          );
    }

    [Description("Beinhaltet den Namen des Förderzielbereichs.")]
    public TextToken? Bereich { get; set; }

    [Description("Beinhaltet den Zeitraum des Förderzielbereichs.")]
    public ZeitraumToken? Zeitraum { get; set; }

    [Description("Gibt an, ob der Förderzielbereich relevant ist.")]
    public BoolToken? IstRelevant { get; set; }

    [Description("Gibt an, ob der Förderzielbereich abgeschlossen ist.")]
    public BoolToken? IstAbgeschlossen { get; set; }

    [Description("Beinhaltet die Inhalte des Förderzielbereichs.")]
    public ListToken<FörderzielbereichInhaltToken>? Inhalte { get; set; }

    [DontShowInReport]
    public override string PrimaryTokenname => "ZvFörderzielbereich";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    public override Task LoadData(object? PrimaryKey) { throw new NotSupportedException(); }

    public override string? ToString() => Bereich?.ToString();

    public string? GetListItemDisplayText() => ToString();
}
