/*
 * Maps an order's accessibility list onto seven checkboxes and a childcare flag, and writes them
 * back. The list holds numeric strings from BamfBarrierefreiheit values. Code1500 stands for the
 * "none" entry and excludes the six other options; the change handlers keep that rule, with the
 * AutoCorrection flag stopping them from re-triggering each other. Properties is the same object
 * the owning AuftragViewModel holds. WriteValues therefore has to run before the owner serializes
 * Properties, which AuftragViewModel.WriteValues does.
 */
using Priletra.Resources;
using Raldero.bamf.inge;
using Raldero.Components.Attributes;
using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Managers;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public class AuftragSettingsViewModel : SingleDataItemViewModel<AuftragViewModel>
{
    /// <summary>
    /// Set while a handler or ReadValues assigns checkboxes, so the change callbacks those
    /// assignments fire return at once instead of correcting each other in a loop.
    /// </summary>
    private bool AutoCorrection;

    public AuftragSettingsViewModel()
    {
    }

    public AuftragSettingsViewModel(AuftragViewModel Item) : this()
    {
        SetActualAuftrag(Item);
    }

    internal void SetActualAuftrag(AuftragViewModel Item)
    {
        OriginalItem = Item;
        // Shares the owner's Properties instance rather than a copy, so ReadValues and WriteValues
        // work directly on the data the owner later serializes.
        Properties = Item.Properties;
        ReadValues(OriginalItem);
    }

    public AuftraegeEnhancedProperties Properties
    {
        get => GetValue<AuftraegeEnhancedProperties>();
        private set => SetValue(value);
    }

    public bool Code1500
    {
        get => GetValue<bool>();
        set => SetValue(value, OnCode1500Changed);
    }

    public bool Code1501
    {
        get => GetValue<bool>();
        set => SetValue(value, OnCodeNon1500Changed);
    }

    public bool Code1502
    {
        get => GetValue<bool>();
        set => SetValue(value, OnCodeNon1500Changed);
    }

    public bool Code1503
    {
        get => GetValue<bool>();
        set => SetValue(value, OnCodeNon1500Changed);
    }

    public bool Code1504
    {
        get => GetValue<bool>();
        set => SetValue(value, OnCodeNon1500Changed);
    }

    public bool Code1505
    {
        get => GetValue<bool>();
        set => SetValue(value, OnCodeNon1500Changed);
    }

    public bool Code1506
    {
        get => GetValue<bool>();
        set => SetValue(value, OnCodeNon1500Changed);
    }

    private void OnCode1500Changed()
    {
        if (AutoCorrection)
            return;
        // Clears the other six options whenever this callback fires, whatever the new value of
        // Code1500 is. Each cleared option fires OnCodeNon1500Changed, which returns early because
        // the flag is set.
        AutoCorrection = true;
        // 1500 - keine weiteren
        Code1501 = false;
        Code1502 = false;
        Code1503 = false;
        Code1504 = false;
        Code1505 = false;
        Code1506 = false;
        AutoCorrection = false;
    }

    private void OnCodeNon1500Changed()
    {
        if (AutoCorrection)
            return;
        AutoCorrection = true;
        // automatisch 1500
        Code1500 = !Code1501 && !Code1502 && !Code1503 && !Code1504 && !Code1505 && !Code1506;
        AutoCorrection = false;
    }

    public bool? Kinderbetreuung
    {
        get => GetValue<bool?>();
        set => SetValue(value);
    }

    public override void ReadValues(AuftragViewModel Item)
    {
        // Suppresses both handlers during loading, so stored combinations are shown as they are
        // and not auto-corrected.
        AutoCorrection = true;
        // Only the first list entry is tested for "none". A null or empty list gives false here. A
        // null list also leaves Code1501 to Code1506 unassigned.
        Code1500 = Properties.AngabeBarrierefreiheit != null && Properties.AngabeBarrierefreiheit.FirstOrDefault() == BamfBarrierefreiheit.Keine.ToNumString();
        if (!Code1500)
        {
            if (Properties.AngabeBarrierefreiheit != null)
            {
                Code1501 = Properties.AngabeBarrierefreiheit.Contains((BamfBarrierefreiheit.ErreichbarkeitKursort).ToNumString());
                Code1502 = Properties.AngabeBarrierefreiheit.Contains((BamfBarrierefreiheit.ZugangGebäude).ToNumString());
                Code1503 = Properties.AngabeBarrierefreiheit.Contains((BamfBarrierefreiheit.Räumlichkeiten).ToNumString());
                Code1504 = Properties.AngabeBarrierefreiheit.Contains((BamfBarrierefreiheit.Toilette).ToNumString());
                Code1505 = Properties.AngabeBarrierefreiheit.Contains((BamfBarrierefreiheit.BeschriftungenBrailleschrift).ToNumString());
                Code1506 = Properties.AngabeBarrierefreiheit.Contains((BamfBarrierefreiheit.BeschriftungenKontrastreich).ToNumString());
            }
        }
        AutoCorrection = false;
        Kinderbetreuung = Properties.AngabeKiBe;
    }

    public override void WriteValues(AuftragViewModel Item)
    {
        // Starts from an empty list, so options that were unchecked drop out. Entries are then
        // added in checkbox order 1501 to 1506.
        Properties.AngabeBarrierefreiheit = [];
        if (Code1500)
        {
            // "None" is written as the only entry, even if other checkboxes were somehow still
            // set.
            EnsureBarrierefreiheitEntry(BamfBarrierefreiheit.Keine.ToNumString());
        }
        else
        {
            if (Code1501)
            {
                EnsureBarrierefreiheitEntry(BamfBarrierefreiheit.ErreichbarkeitKursort.ToNumString());
            }
            if (Code1502)
            {
                EnsureBarrierefreiheitEntry(BamfBarrierefreiheit.ZugangGebäude.ToNumString());
            }
            if (Code1503)
            {
                EnsureBarrierefreiheitEntry(BamfBarrierefreiheit.Räumlichkeiten.ToNumString());
            }
            if (Code1504)
            {
                EnsureBarrierefreiheitEntry(BamfBarrierefreiheit.Toilette.ToNumString());
            }
            if (Code1505)
            {
                EnsureBarrierefreiheitEntry(BamfBarrierefreiheit.BeschriftungenBrailleschrift.ToNumString());
            }
            if (Code1506)
            {
                EnsureBarrierefreiheitEntry(BamfBarrierefreiheit.BeschriftungenKontrastreich.ToNumString());
            }
        }
        Properties.AngabeKiBe = Kinderbetreuung;
    }

    /// <summary>
    /// Adds the value only if it is absent, replacing the list with a new one built by spreading
    /// the old entries. A null list is first replaced by an empty one.
    /// </summary>
    private void EnsureBarrierefreiheitEntry(string Value)
    {
        Properties.AngabeBarrierefreiheit ??= [];
        if (!Properties.AngabeBarrierefreiheit.Contains(Value))
            Properties.AngabeBarrierefreiheit = [.. Properties.AngabeBarrierefreiheit, Value];
    }
}
