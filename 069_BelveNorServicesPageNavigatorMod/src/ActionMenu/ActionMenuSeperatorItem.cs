namespace BelveNor.Services.PageNavigatorModule.ActionMenu;

/// <summary>Dient zum Einfügen eines Trennstriches im <see cref="ActionMenu"/>.</summary>
public class ActionMenuSeperatorItem : ActionMenuItemBase
{
    /// <summary>Die statische Inkrementierung.</summary>
    private static int _Index = 0;

    /// <summary>Ruft einen Bezeichner ab, der ein ActionMenuItemBase eindeutig identifiziert.</summary>
    public override string Key
    {
        // The fallback key, e.g. "Seperator_2", lets several separators share one menu without
        // colliding in its key dictionary.
        get => base.Key ?? $"Seperator_{Index}";
        set
        {
            // Write-once key. Only a different value throws.
            if (base.Key == null) base.Key = value;
            else if (base.Key != value) throw new NotSupportedException("Der Key eines ActionMenuSeperatorItems darf nur einmal gesetzt werden.");
        }
    }

    /// <summary>Der Index dieses Stils.</summary>
    private readonly int Index = Interlocked.Increment(ref _Index);
}
