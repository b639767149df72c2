/*
 * TeilnehmerInfosViewModel backs a form of extra participant details. Each property holds one
 * same-named field of a TeilnehmerInfos entity: ReadValues copies the entity's fields into the
 * properties and WriteValues writes back only the fields that differ. A null entity stands for a
 * record that does not exist yet: the constructor stamps the given person id, ReadValues keeps the
 * defaults and WriteValues does nothing. Both methods end by clearing HasChanges, so the flag
 * covers only edits made after the last read or write. The two InformationViewModel subclasses at
 * the end add no members of their own.
 */
using System;
using System.Windows;
using Priletra.life.Components;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Raldero.Components.BaseClasses;
using Raldero.Components.Collections;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Personen.WeitereInfos.ViewModels;

public class TeilnehmerInfosViewModel : SingleDbDataItemViewModel<TeilnehmerInfos>
{
    /// <summary>
    /// The base constructor receives the entity first; this body runs after it.
    /// </summary>
    public TeilnehmerInfosViewModel(int PersonId,TeilnehmerInfos DbItem) : base(DbItem)
    {
        // With no stored record the person id is kept, so a later WriteValues into a new entity
        // carries the right TeilnehmerID. When a record exists, PersonId is not used here.
        if (DbItem is null) TeilnehmerID = PersonId;
    }

    /// <summary>
    /// Nullable bools keep null apart from false, and both copy methods pass null through
    /// unchanged.
    /// </summary>
    public bool? ALGI { get => GetValue<bool?>(); set => SetValue(value); }
    public DateTime? ALGIbis { get => GetValue<DateTime?>(); set => SetValue(value); }
    public bool? ALGII { get => GetValue<bool?>(); set => SetValue(value); }
    public string AmtsgerichtAz { get => GetValue<string>(); set => SetValue(value); }
    public DateTime? AmtsgerichtBeschlussdatum { get => GetValue<DateTime?>(); set => SetValue(value); }
    public int? AmtsgerichtID { get => GetValue<int?>(); set => SetValue(value); }
    public bool? Arbeitserlaubnis { get => GetValue<bool?>(); set => SetValue(value); }
    public bool? Aussiedler { get => GetValue<bool?>(); set => SetValue(value); }
    public bool? Bedarfsgemeinschaft { get => GetValue<bool?>(); set => SetValue(value); }
    public string Bemerkungen { get => GetValue<string>(); set => SetValue(value); }
    public int? BezugspersonID { get => GetValue<int?>(); set => SetValue(value); }
    public bool? ElternGetrennt { get => GetValue<bool?>(); set => SetValue(value); }
    public bool? Härtefall { get => GetValue<bool?>(); set => SetValue(value); }
    public string KostenträgerWerkstattAz { get => GetValue<string>(); set => SetValue(value); }
    public int? KostenträgerWerkstattID { get => GetValue<int?>(); set => SetValue(value); }
    public string KostenträgerWerkstattSachbearbeiter { get => GetValue<string>(); set => SetValue(value); }
    /// <summary>
    /// The three ZeitraumType properties get their own instance built with new in both directions,
    /// so view model and entity never hold the same object.
    /// </summary>
    public ZeitraumType KostenträgerWerkstattZeitraum { get => GetValue<ZeitraumType>(); set => SetValue(value); }
    public string KostenträgerWohnheimAz { get => GetValue<string>(); set => SetValue(value); }
    public int? KostenträgerWohnheimID { get => GetValue<int?>(); set => SetValue(value); }
    public string KostenträgerWohnheimSachbearbeiter { get => GetValue<string>(); set => SetValue(value); }
    public ZeitraumType KostenträgerWohnheimZeitraum { get => GetValue<ZeitraumType>(); set => SetValue(value); }
    public bool? LernortWohnen { get => GetValue<bool?>(); set => SetValue(value); }
    public bool? Migrationshintergrund { get => GetValue<bool?>(); set => SetValue(value); }
    public string Rechtskreis { get => GetValue<string>(); set => SetValue(value); }
    public bool? RehaFall { get => GetValue<bool?>(); set => SetValue(value); }
    public int? SorgerechtID { get => GetValue<int?>(); set => SetValue(value); }
    public bool? Sozialhilfe { get => GetValue<bool?>(); set => SetValue(value); }
    public bool? Spätaussiedler { get => GetValue<bool?>(); set => SetValue(value); }
    /// <summary>
    /// TechDaten is taken as is in ReadValues but is written back only through WriteTechDaten, not
    /// through the field-by-field comparison.
    /// </summary>
    public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
    public override bool SupportsTechDaten { get; } = true;
    /// <summary>
    /// A plain int, so it reads 0 until the constructor or ReadValues assigns it.
    /// </summary>
    public int TeilnehmerID { get => GetValue<int>(); set => SetValue(value); }
    public string UmfangBetreuung { get => GetValue<string>(); set => SetValue(value); }
    public bool? UnbegleiteterFlüchtling { get => GetValue<bool?>(); set => SetValue(value); }
    public string UnterbringungEinheit { get => GetValue<string>(); set => SetValue(value); }
    public int? UnterbringungEinrichtungID { get => GetValue<int?>(); set => SetValue(value); }
    public string UnterbringungGruppenleiter { get => GetValue<string>(); set => SetValue(value); }
    public string UnterbringungHaus { get => GetValue<string>(); set => SetValue(value); }
    public int? Unterbringungsform { get => GetValue<int?>(); set => SetValue(value); }
    public ZeitraumType UnterbringungZeitraum { get => GetValue<ZeitraumType>(); set => SetValue(value); }
    public string UnterbringungZimmer { get => GetValue<string>(); set => SetValue(value); }
    public int? ZivilrechtlicherBetreuerID { get => GetValue<int?>(); set => SetValue(value); }
    /// <summary>
    /// Fills every property from the entity and then treats the result as the unchanged baseline.
    /// </summary>
    public override void ReadValues(TeilnehmerInfos Item)
    {
        // No entity: the properties keep their current values and only the change flag is cleared.
        if (Item is null)
        {
            HasChanges = false;
            return;
        }
        ALGI = Item.ALGI;
        ALGIbis = Item.ALGIbis;
        ALGII = Item.ALGII;
        AmtsgerichtAz = Item.AmtsgerichtAz;
        AmtsgerichtBeschlussdatum = Item.AmtsgerichtBeschlussdatum;
        AmtsgerichtID = Item.AmtsgerichtID;
        Arbeitserlaubnis = Item.Arbeitserlaubnis;
        Aussiedler = Item.Aussiedler;
        Bedarfsgemeinschaft = Item.Bedarfsgemeinschaft;
        Bemerkungen = Item.Bemerkungen;
        BezugspersonID = Item.BezugspersonID;
        ElternGetrennt = Item.ElternGetrennt;
        Härtefall = Item.Härtefall;
        KostenträgerWerkstattAz = Item.KostenträgerWerkstattAz;
        KostenträgerWerkstattID = Item.KostenträgerWerkstattID;
        KostenträgerWerkstattSachbearbeiter = Item.KostenträgerWerkstattSachbearbeiter;
        // Constructed anew from the entity's range rather than holding the entity's own object.
        KostenträgerWerkstattZeitraum = new ZeitraumType(Item.KostenträgerWerkstattZeitraum);
        KostenträgerWohnheimAz = Item.KostenträgerWohnheimAz;
        KostenträgerWohnheimID = Item.KostenträgerWohnheimID;
        KostenträgerWohnheimSachbearbeiter = Item.KostenträgerWohnheimSachbearbeiter;
        KostenträgerWohnheimZeitraum = new ZeitraumType(Item.KostenträgerWohnheimZeitraum);
        LernortWohnen = Item.LernortWohnen;
        Migrationshintergrund = Item.Migrationshintergrund;
        Rechtskreis = Item.Rechtskreis;
        RehaFall = Item.RehaFall;
        SorgerechtID = Item.SorgerechtID;
        Sozialhilfe = Item.Sozialhilfe;
        Spätaussiedler = Item.Spätaussiedler;
        // Unlike the ranges, this is assigned without building a new instance.
        TechDaten = Item.TechDaten;
        TeilnehmerID = Item.TeilnehmerID;
        UmfangBetreuung = Item.UmfangBetreuung;
        UnbegleiteterFlüchtling = Item.UnbegleiteterFlüchtling;
        UnterbringungEinheit = Item.UnterbringungEinheit;
        UnterbringungEinrichtungID = Item.UnterbringungEinrichtungID;
        UnterbringungGruppenleiter = Item.UnterbringungGruppenleiter;
        UnterbringungHaus = Item.UnterbringungHaus;
        Unterbringungsform = Item.Unterbringungsform;
        UnterbringungZeitraum = new ZeitraumType(Item.UnterbringungZeitraum);
        UnterbringungZimmer = Item.UnterbringungZimmer;
        ZivilrechtlicherBetreuerID = Item.ZivilrechtlicherBetreuerID;
        // Cleared last because the assignments above have just loaded stored values, and those
        // must not count as user edits.
        HasChanges = false;
    }

    /// <summary>
    /// Writes the properties back into the entity field by field, assigning only where the stored
    /// value differs, so fields that are already equal are never set.
    /// </summary>
    public override void WriteValues(TeilnehmerInfos Item)
    {
        // Nothing to write into; HasChanges is left as it was.
        if (Item is null) return;

        // Static object.Equals handles nullables: null and null count as equal, so nothing is
        // written, while null against false counts as different, so false is written.
        if (!Equals(Item.ALGI, ALGI)) Item.ALGI = ALGI;
        if (!Equals(Item.ALGIbis, ALGIbis)) Item.ALGIbis = ALGIbis;
        if (!Equals(Item.ALGII, ALGII)) Item.ALGII = ALGII;
        // Ordinal comparison is exact and case-sensitive: "abc" against "ABC" is written, null
        // against null is skipped, and null against an empty string counts as a difference and is
        // written.
        if (string.CompareOrdinal(Item.AmtsgerichtAz, AmtsgerichtAz) != 0) Item.AmtsgerichtAz = AmtsgerichtAz;
        if (!Equals(Item.AmtsgerichtBeschlussdatum, AmtsgerichtBeschlussdatum)) Item.AmtsgerichtBeschlussdatum = AmtsgerichtBeschlussdatum;
        if (!Equals(Item.AmtsgerichtID, AmtsgerichtID)) Item.AmtsgerichtID = AmtsgerichtID;
        if (!Equals(Item.Arbeitserlaubnis, Arbeitserlaubnis)) Item.Arbeitserlaubnis = Arbeitserlaubnis;
        if (!Equals(Item.Aussiedler, Aussiedler)) Item.Aussiedler = Aussiedler;
        if (!Equals(Item.Bedarfsgemeinschaft, Bedarfsgemeinschaft)) Item.Bedarfsgemeinschaft = Bedarfsgemeinschaft;
        if (string.CompareOrdinal(Item.Bemerkungen, Bemerkungen) != 0) Item.Bemerkungen = Bemerkungen;
        if (!Equals(Item.BezugspersonID, BezugspersonID)) Item.BezugspersonID = BezugspersonID;
        if (!Equals(Item.ElternGetrennt, ElternGetrennt)) Item.ElternGetrennt = ElternGetrennt;
        if (!Equals(Item.Härtefall, Härtefall)) Item.Härtefall = Härtefall;
        if (string.CompareOrdinal(Item.KostenträgerWerkstattAz, KostenträgerWerkstattAz) != 0) Item.KostenträgerWerkstattAz = KostenträgerWerkstattAz;
        if (!Equals(Item.KostenträgerWerkstattID, KostenträgerWerkstattID)) Item.KostenträgerWerkstattID = KostenträgerWerkstattID;
        if (string.CompareOrdinal(Item.KostenträgerWerkstattSachbearbeiter, KostenträgerWerkstattSachbearbeiter) != 0) Item.KostenträgerWerkstattSachbearbeiter = KostenträgerWerkstattSachbearbeiter;
        // Whether an unchanged range is skipped depends on ZeitraumType's Equals. A differing
        // range is stored as a new instance, so the entity does not share the view model's object.
        if (!Equals(Item.KostenträgerWerkstattZeitraum, KostenträgerWerkstattZeitraum)) Item.KostenträgerWerkstattZeitraum = new ZeitraumType(KostenträgerWerkstattZeitraum);
        if (string.CompareOrdinal(Item.KostenträgerWohnheimAz, KostenträgerWohnheimAz) != 0) Item.KostenträgerWohnheimAz = KostenträgerWohnheimAz;
        if (!Equals(Item.KostenträgerWohnheimID, KostenträgerWohnheimID)) Item.KostenträgerWohnheimID = KostenträgerWohnheimID;
        if (string.CompareOrdinal(Item.KostenträgerWohnheimSachbearbeiter, KostenträgerWohnheimSachbearbeiter) != 0) Item.KostenträgerWohnheimSachbearbeiter = KostenträgerWohnheimSachbearbeiter;
        if (!Equals(Item.KostenträgerWohnheimZeitraum, KostenträgerWohnheimZeitraum)) Item.KostenträgerWohnheimZeitraum = new ZeitraumType(KostenträgerWohnheimZeitraum);
        if (!Equals(Item.LernortWohnen, LernortWohnen)) Item.LernortWohnen = LernortWohnen;
        if (!Equals(Item.Migrationshintergrund, Migrationshintergrund)) Item.Migrationshintergrund = Migrationshintergrund;
        if (string.CompareOrdinal(Item.Rechtskreis, Rechtskreis) != 0) Item.Rechtskreis = Rechtskreis;
        if (!Equals(Item.RehaFall, RehaFall)) Item.RehaFall = RehaFall;
        if (!Equals(Item.SorgerechtID, SorgerechtID)) Item.SorgerechtID = SorgerechtID;
        if (!Equals(Item.Sozialhilfe, Sozialhilfe)) Item.Sozialhilfe = Sozialhilfe;
        if (!Equals(Item.Spätaussiedler, Spätaussiedler)) Item.Spätaussiedler = Spätaussiedler;
        // For a new record this writes the PersonId stamped in the constructor.
        if (!Equals(Item.TeilnehmerID, TeilnehmerID)) Item.TeilnehmerID = TeilnehmerID;
        // This string field uses Equals rather than CompareOrdinal; for two strings Equals
        // compares contents, so the outcome is the same.
        if (!Equals(Item.UmfangBetreuung, UmfangBetreuung)) Item.UmfangBetreuung = UmfangBetreuung;
        if (!Equals(Item.UnbegleiteterFlüchtling, UnbegleiteterFlüchtling)) Item.UnbegleiteterFlüchtling = UnbegleiteterFlüchtling;
        if (string.CompareOrdinal(Item.UnterbringungEinheit, UnterbringungEinheit) != 0) Item.UnterbringungEinheit = UnterbringungEinheit;
        if (!Equals(Item.UnterbringungEinrichtungID, UnterbringungEinrichtungID)) Item.UnterbringungEinrichtungID = UnterbringungEinrichtungID;
        if (string.CompareOrdinal(Item.UnterbringungGruppenleiter, UnterbringungGruppenleiter) != 0) Item.UnterbringungGruppenleiter = UnterbringungGruppenleiter;
        if (string.CompareOrdinal(Item.UnterbringungHaus, UnterbringungHaus) != 0) Item.UnterbringungHaus = UnterbringungHaus;
        if (!Equals(Item.Unterbringungsform, Unterbringungsform)) Item.Unterbringungsform = Unterbringungsform;
        if (!Equals(Item.UnterbringungZeitraum, UnterbringungZeitraum)) Item.UnterbringungZeitraum = new ZeitraumType(UnterbringungZeitraum);
        if (string.CompareOrdinal(Item.UnterbringungZimmer, UnterbringungZimmer) != 0) Item.UnterbringungZimmer = UnterbringungZimmer;
        if (!Equals(Item.ZivilrechtlicherBetreuerID, ZivilrechtlicherBetreuerID)) Item.ZivilrechtlicherBetreuerID = ZivilrechtlicherBetreuerID;

        // Runs after all other fields and passes both the entity's TechDaten and this view model's
        // to the base-class helper.
        WriteTechDaten(Item.TechDaten, TechDaten);
        // Cleared after the write, so the current values become the new baseline.
        HasChanges = false;
    }
}

/// <summary>
/// Adds no members; all behaviour comes from InformationViewModel.
/// </summary>
public class UnterbringungViewModel : InformationViewModel
{
    public UnterbringungViewModel()
    {
    }
}

/// <summary>
/// Likewise an empty subclass of InformationViewModel with only a parameterless constructor.
/// </summary>
public class ZuständigkeitenViewModel : InformationViewModel
{
    public ZuständigkeitenViewModel()
    {

    }
}
