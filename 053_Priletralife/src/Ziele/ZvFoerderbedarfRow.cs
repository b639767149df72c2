/*
 * Free-text support-need or assessment row of a goal agreement. The text is stored as an atomic
 * database value in the Inhalt column. A null value deletes the stored entry, while any other
 * value, including an empty string, goes through the base save. The token field name depends on
 * the text type.
 */
using System;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Data.AtomicDBValues;
using Priletra.life.Managers.ExecutionManagers;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;
using Priletra.life.ViewModels.ManualAuftrag;

namespace Priletra.life.Ziele;

public partial class ZvFoerderbedarfRow : ZvDbRow<string>
{
    /// <summary>
    /// Text type. It is part of the storage key and chooses the token field name.
    /// </summary>
    internal LuvTextTypen Art;

    public int? KompetenzId { get; }

    /// <summary>
    /// Holds the KompetenzEnum constructor argument, which is the fourth part of the storage key.
    /// </summary>
    public int? AlternativId { get; }

    /// <summary>
    /// The size group name is built from the header hash with "-" replaced by "M", as in the other
    /// rows.
    /// </summary>
    public ZvFoerderbedarfRow(string Header, Zielvereinbarung ParentZv, int? KompetenzID, int? KompetenzEnum, LuvTextTypen Art, int MinHeight = 22, int MaxHeight = 100)
        : this(Header, ParentZv, KompetenzID, KompetenzEnum, Art, string.Concat("SG", Header.GetHashCode().ToString().Replace("-", "M")), MinHeight, MaxHeight)
    {
    }

    // The text is stored in ZielvereinbarungenFoerderbedarf under agreement, competence, type
    // and alternative.
    public ZvFoerderbedarfRow(string Header, Zielvereinbarung ParentZv, int? KompetenzID, int? KompetenzEnum, LuvTextTypen Art, string SharedSizeGroup, int MinHeight = 22, int MaxHeight = 100)
        : base(Header, ParentZv,
            AtomicDBValue<string>.CreateAtomicValue(AtomicDBTable.ZielvereinbarungenFoerderbedarf, new Tuple<int, int?, int, int?>(ParentZv.ID, KompetenzID, (int)Art, KompetenzEnum), nameof(data.EntityClasses.ZielvereinbarungenFoerderbedarf.Inhalt)),
            SharedSizeGroup, MinHeight, MaxHeight)
    {
        this.Art = Art;
        KompetenzId = KompetenzID;
        AlternativId = KompetenzEnum;
    }

    protected override void SaveIntern()
    {
        // The delete is recorded with the current user's acronym, which is null when no user is
        // set.
        if (Value == null)
        {
            using (var ct = ConnectionManager.NewDataContext())
            {
                AtomicValue?.DeleteEntry(ct, MainModule.ActUser?.Acronym);
            }
        }
        else
        {
            base.SaveIntern();
        }
    }

    /// <summary>
    /// The Flexibel type is exported as "Einschätzung". Every other type is exported as
    /// "Förderbedarf".
    /// </summary>
    public override string TokenFieldName
        => Art == LuvTextTypen.Flexibel
            ? "Einschätzung"
            : "Förderbedarf";

    public override DynamicPropertyToken<TextToken> CreateToken(Tokenizer Tokenizer)
           => createToken(new TextToken(Value));
}
