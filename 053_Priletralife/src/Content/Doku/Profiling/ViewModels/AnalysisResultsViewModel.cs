using Priletra.life.Managers.Permissions;
using Priletra.life.data.EntityClasses;
using Priletra.life.Components;
using Priletra.life.Content.Doku.Interfaces;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

/// <summary>Formularansicht für eine Kompetenz-Analyse</summary>
public class AnalysisResultsViewModel : EntryBaseDataItemViewModel<ProfilingTnErgebnisse2> {
    /// <summary>Initialisiert die neue Instanz</summary>
    /// <param name="Item">Die ProfilingTnErgebnisse2-Instanz</param>
    /// <param name="Categories">Die Liste der auswählbaren Kategorien</param>
    public AnalysisResultsViewModel(ProfilingTnErgebnisse2 Item, EntryCategories[] Categories) : base(Item, Categories, false, false) {
        // Editing requires write access to both profiling areas; lacking either one makes the form
        // read-only. The third argument passes true to both checks, and the result feeds only
        // IsReadOnly here.
        IsReadOnly = !(PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "241E3278-20FE-40DA-A34D-25F190117135", true) && PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "9D3B231D-AFBB-421B-BBDE-9CCB63B49797", true));
    }

    /// <summary>Ruft den DokumentationsTyp für diese Dokumentation ab</summary>
    public override DokuDataType DataType => DokuDataType.ProfilingTnErgebnisse2;

    /// <inheritdoc />
    public override void ReadValues(ProfilingTnErgebnisse2 Item) {
        base.ReadValues(Item);
        // The base class reads its own fields first, so these assignments can overwrite any
        // overlapping values it set.
        KompetenzId = Item.KompetenzID;
        FormularId = Item.ProfilingTnID;
        // Kompetenz may be null; the name and description then stay null rather than throwing.
        // These two values are display-only and are never written back in WriteValues.
        Bezeichnung = Item.Kompetenz?.Bezeichnung;
        Beschreibung = Item.Kompetenz?.Beschreibung;
        Förderbedarf = Item.Foerderbedarf;
        Bewertung = Item.Bewertung;
    }

    /// <summary>Optional: Grund, warum eine Eigenschaft nur zu lesen ist</summary>
    public string IsReadOnlyReason { get => "Ihre Berechtigungen reichen nicht aus, um dieses Formular zu bearbeiten."; }

    /// <summary>Ruft die Id des Formulars ab oder legt diese fest</summary>
    public long FormularId { get => GetValue<long>(); set => SetValue(value); }

    /// <summary>Ruft die Id der Kompetenz ab oder legt diese fest</summary>
    public int KompetenzId { get => GetValue<int>(); set => SetValue(value); }

    /// <summary>Ruft den Förderbedarf ab oder legt diesen fest</summary>
    public string Förderbedarf { get => GetValue<string>(); set => SetValue(value); }

    /// <summary>Ruft die Bewertung ab oder legt diesen fest</summary>
    public string Bewertung { get => GetValue<string>(); set => SetValue(value); }

    /// <summary>Ruft die Bezeichnung ab</summary>
    public string Bezeichnung { get => GetValue<string>(); set => SetValue(value); }

    /// <summary>Ruft die Beschreibung ab</summary>
    public string Beschreibung { get => GetValue<string>(); set => SetValue(value); }

    /// <inheritdoc />
    public override void WriteValues(ProfilingTnErgebnisse2 Item) {
        base.WriteValues(Item);
        // Each field is written through WriteValue with the current record value as well, so the
        // stored record can be left untouched when the form value equals it. Bezeichnung and
        // Beschreibung are deliberately absent because they belong to the competence, not this
        // result.
        WriteValue(FormularId, Item.ProfilingTnID, v => { Item.ProfilingTnID = v; });
        WriteValue(KompetenzId, Item.KompetenzID, v => { Item.KompetenzID = v; });
        WriteValue(Förderbedarf, Item.Foerderbedarf, v => { Item.Foerderbedarf = v; });
        WriteValue(Bewertung, Item.Bewertung, v => { Item.Bewertung = v; });
    }
}
