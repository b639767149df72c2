/*
 * Display wrapper for one token description. The constructor stores the model as OriginalItem and
 * keeps the parent overview view model. It then copies the model's fields into plain properties
 * through ReadValues, once. Only IsExpanded and Value are stored through the base class's
 * GetValue/SetValue. TypeHierarchy is computed from the original item on every read, and TokenId
 * is always 0. WriteValues is empty, so changes are never written back to the model.
 */
using Raldero.Components.BaseClasses;
using Raldero.Tokens.TokenModel;

namespace Priletra.life.Content.Allgemein.TokenizerControls;

public class TokenDisplayViewModel : SingleDataItemViewModel<TokenDisplayModel>
{
    public TokenDisplayViewModel(TokenDisplayModel OriginalItem, TokenOverviewPageViewModel Parent)
    {
        base.OriginalItem = OriginalItem;

        this.Parent = Parent;

        ReadValues(OriginalItem);
    }

    public TokenOverviewPageViewModel Parent { get; set; }
    public string FullTokenname { get; set; }
    public string ParentTokenname { get; set; }
    public Type ParentTokenType { get; set; }
    public string PropertyName { get; set; }
    public string DisplayName { get; set; }
    public string AliasNames { get; set; }
    public string Description { get; set; }
    public string TokenTypeDescription { get; set; }
    public Type TokenType { get; set; }
    public string TokenTypeName { get; set; }

    public bool SupportsLoadData { get; set; }
    public bool IsObsolete { get; set; }
    public bool IsVisible { get; set; }

    public string TypeHierarchy => base.OriginalItem.GetTokenTypeNameHierarchy();
    public int TokenId => 0;
    public bool IsExpanded { get => GetValue<bool>(nameof(IsExpanded)); set => SetValue(value, nameof(IsExpanded)); }
    public string Value { get => GetValue<string>(nameof(Value)); set => SetValue(value, nameof(Value)); }

    /// <summary>
    /// A null item leaves every property unchanged. PropertyName is filled from the model's
    /// Tokenname, which is what the "##" short copy in the edit view model uses.
    /// </summary>
    public override void ReadValues(TokenDisplayModel? Item)
    {
        if (Item == null) return;

        FullTokenname = Item.FullTokenname;
        ParentTokenname = Item.ParentTokenname;
        ParentTokenType = Item.ParentTokenType;
        DisplayName = Item.DisplayName;
        PropertyName = Item.Tokenname;
        AliasNames = Item.AliasNames;
        Description = Item.Description;
        TokenTypeDescription = Item.TokenTypeDescription;
        TokenType = Item.TokenType;
        TokenTypeName = Item.TokenTypeName;
        IsObsolete = Item.IsObsolete;
        IsVisible = Item.IsVisible;
        SupportsLoadData = Item.SupportsLoadData;
    }

    public override void WriteValues(TokenDisplayModel? Item)
    {
    }
}
