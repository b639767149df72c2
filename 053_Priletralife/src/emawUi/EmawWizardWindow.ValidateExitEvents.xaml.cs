/*
 * Checks and tidies the message model before the eMAW wizard moves to another page. Each overload
 * handles one message model type, and overload resolution picks it from the model argument's
 * static type. A failure is reported by showing a Msg dialog and setting e.Cancel to true. Date
 * fields go through the shared DatumCheck, and exit and destination reasons are matched against
 * the two static lookup tables. Some overloads attach the current document to EreignisDbEntity,
 * and others only strip correction values or set serializer flags without ever cancelling.
 */
using DevExpress.Data.DataProcessing;
using Raldero.Components.Buttons;
using Raldero.Components.Dialogs;
using Raldero.Components.Tools;
using Raldero.Components.Windows;
using Raldero.Components.Wizard;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi.Tools;
using System.Windows;
using System.Windows.Controls;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.Verwalten.EmploymentHistory;
using Raldero.Components.Support.Buttons;
using Priletra.life.Verwalten.DokumentenManager.Models;
using Priletra.life.Models;
using Raldero.Components.Controls.BindingModels;

namespace Priletra.life.emawUi;

using Formulare = Priletra.life.data.EntityClasses.Formulare;

public partial class EmawWizardWindow : ThemedWindow
{
    /// <summary>
    /// The exit and destination reasons that may be sent, each with the text the message carries.
    /// </summary>
    public static readonly Tuple<BeendigungTyp, string>[] Beendigungstypen = XmlEnumTexte<BeendigungTyp>();
    /// <summary>
    /// Built the same way as Beendigungstypen, for VerbleibTyp, and used to check M.verbleib in the
    /// exit overloads.
    /// </summary>
    public static readonly Tuple<VerbleibTyp, string>[] Verbleibstypen = XmlEnumTexte<VerbleibTyp>();

    /// <summary>
    /// Pairs each declared value of T with the Name of the XmlEnumAttribute on its enum field, or
    /// with the member name when the field has none. For example, a member Foo marked
    /// [XmlEnum("F")] yields (Foo, "F"), and an unmarked Bar yields (Bar, "Bar").
    /// </summary>
    private static Tuple<T, string>[] XmlEnumTexte<T>() where T : struct, Enum
        => Enum.GetValues<T>().Select(x => Tuple.Create(x, System.Reflection.CustomAttributeExtensions.GetCustomAttribute<System.Xml.Serialization.XmlEnumAttribute>(typeof(T).GetField(x.ToString()))?.Name ?? x.ToString())).ToArray();

    /// <summary>
    /// Validates an exit message: the last day, the notice dates when they apply, and both reason
    /// codes. A cancelled change leaves a non-null kuendigung object on the model.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, AustrittBVBTyp M)
    {
        // A property cannot be passed by ref, so the flag is copied to a local, handed to
        // DatumCheck and written back. This pattern repeats for every date check in this class.
        var e1 = e.Cancel;
        DatumCheck(M.letztertag, "Letzter Tag", ref e1);
        e.Cancel = e1;

        // Notice dates are checked when the reason is X_37 or when either notice date has been
        // filled in. Otherwise the whole notice block is removed from the model.
        if (M.beendigung == BeendigungTyp.X_37__Vertrag_nach_Vollendung_auslaufend__nicht_Insolvenz || M.kuendigung?.kuendigungam != null || M.kuendigung?.kuendigungzum != null)
        {
            var e2 = e.Cancel;
            DatumCheck(M.kuendigung?.kuendigungam, "Kündigung am", ref e2);
            e.Cancel = e2;

            var e3 = e.Cancel;
            DatumCheck(M.kuendigung?.kuendigungzum, "Kündigung vom", ref e3);
            e.Cancel = e3;
        }
        else
        {
            // Here both notice dates are already null, so dropping the object changes only whether
            // the block exists in the message.
            M.kuendigung = null;
        }

        // The table holds every declared BeendigungTyp value, so the lookup returns null only when
        // M.beendigung is not a declared member. Tuple is a reference type, so FirstOrDefault
        // yields null in that case.
        var beendigungstype = Beendigungstypen.FirstOrDefault(x => x.Item1 == M.beendigung);
        if (beendigungstype == null)
        {
            Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Beendigungsgrund ungültig", $"Der Beendigungsgrund der Mitteilung ist nicht gültig.<br/><br/>Der Grund \"{M.beendigung}\" darf nicht mehr übermittelt werden.");
            e.Cancel = true;
        }

        var verbleibstyp = Verbleibstypen.FirstOrDefault(x => x.Item1 == M.verbleib);
        if (verbleibstyp == null)
        {
            Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Verbleibsgrund ungültig", $"Der Verbleibsgrund der Mitteilung ist nicht gültig.<br/>Der Grund \"{M.verbleib}\" darf nicht mehr übermittelt werden.");
            e.Cancel = true;
        }

        // Runs after all checks, so a cancelled change always ends with a notice object, even when
        // the else branch above had just removed it.
        if (e.Cancel && M.kuendigung == null)
        {
            M.kuendigung = new KuendigungTyp();
        }
    }

    /// <summary>
    /// Same checks as the other exit overloads, but the reason codes are checked before the notice
    /// dates. The notice block is removed only when nothing has cancelled by then.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, AustrittBNFTyp M)
    {
        var e1 = e.Cancel;
        DatumCheck(M.letztertag, "Letzter Tag", ref e1);
        e.Cancel = e1;

        var beendigungstype = Beendigungstypen.FirstOrDefault(x => x.Item1 == M.beendigung);
        if (beendigungstype == null)
        {
            Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Beendigungsgrund ungültig", $"Der Beendigungsgrund der Mitteilung ist nicht gültig.<br/><br/>Der Grund \"{M.beendigung}\" darf nicht mehr übermittelt werden.");
            e.Cancel = true;
        }

        var verbleibstyp = Verbleibstypen.FirstOrDefault(x => x.Item1 == M.verbleib);
        if (verbleibstyp == null)
        {
            Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Verbleibsgrund ungültig", $"Der Verbleibsgrund der Mitteilung ist nicht gültig.<br/>Der Grund \"{M.verbleib}\" darf nicht mehr übermittelt werden.");
            e.Cancel = true;
        }

        if (M.beendigung == BeendigungTyp.X_37__Vertrag_nach_Vollendung_auslaufend__nicht_Insolvenz || M.kuendigung?.kuendigungam != null || M.kuendigung?.kuendigungzum != null)
        {
            var e2 = e.Cancel;
            DatumCheck(M?.kuendigung?.kuendigungam, "Kündigung am", ref e2);
            e.Cancel = e2;

            var e3 = e.Cancel;
            DatumCheck(M?.kuendigung?.kuendigungzum, "Kündigung vom", ref e3);
            e.Cancel = e3;
        }
        else if (!e.Cancel)
        {
            // Because of the !e.Cancel guard, a failed reason or last-day check keeps the existing
            // notice object instead of discarding it.
            M.kuendigung = null;
        }

        if (e.Cancel && M.kuendigung == null)
        {
            M.kuendigung = new KuendigungTyp();
        }

    }
    /// <summary>
    /// Follows the same order as the AustrittBVBTyp overload: last day, notice dates or removal,
    /// reason codes, then a fresh notice object on cancel.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, AustrittTyp M)
    {
        var e1 = e.Cancel;
        DatumCheck(M.letztertag, "Letzter Tag", ref e1);
        e.Cancel = e1;

        if (M.beendigung == BeendigungTyp.X_37__Vertrag_nach_Vollendung_auslaufend__nicht_Insolvenz || M.kuendigung?.kuendigungam != null || M.kuendigung?.kuendigungzum != null)
        {
            var e2 = e.Cancel;
            DatumCheck(M.kuendigung?.kuendigungam, "Kündigung am", ref e2);
            e.Cancel = e2;

            var e3 = e.Cancel;
            DatumCheck(M.kuendigung?.kuendigungzum, "Kündigung vom", ref e3);
            e.Cancel = e3;
        }
        else
        {
            M.kuendigung = null;
        }

        var beendigungstype = Beendigungstypen.FirstOrDefault(x => x.Item1 == M.beendigung);
        if (beendigungstype == null)
        {
            Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Beendigungsgrund ungültig", $"Der Beendigungsgrund der Mitteilung ist nicht gültig.<br/><br/>Der Grund \"{M.beendigung}\" darf nicht mehr übermittelt werden.");
            e.Cancel = true;
        }

        var verbleibstyp = Verbleibstypen.FirstOrDefault(x => x.Item1 == M.verbleib);
        if (verbleibstyp == null)
        {
            Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Verbleibsgrund ungültig", $"Der Verbleibsgrund der Mitteilung ist nicht gültig.<br/>Der Grund \"{M.verbleib}\" darf nicht mehr übermittelt werden.");
            e.Cancel = true;
        }

        if (e.Cancel && M.kuendigung == null)
        {
            M.kuendigung = new KuendigungTyp();
        }
    }

    /// <summary>
    /// Checks only the last day; the page change is cancelled only through DatumCheck.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, PhaseIEndeTyp M)
    {
        var e1 = e.Cancel;
        DatumCheck(M.letztertag, "Letzter Tag", ref e1);
        e.Cancel = e1;
    }

    /// <summary>
    /// Checks only the extension date in M.bis.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, PhaseIVerlaengerungTyp M)
    {
        var e1 = e.Cancel;
        DatumCheck(M.bis, "Verlängerungsdatum", ref e1);
        e.Cancel = e1;
    }

    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, VerlaengerungTyp M)
    {
        var e1 = e.Cancel;
        DatumCheck(M.bis, "Verlängerungsdatum", ref e1);
        e.Cancel = e1;
    }

    /// <summary>
    /// Checks only the start date in M.beginn.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, EintrittTyp M)
    {
        var e1 = e.Cancel;
        DatumCheck(M.beginn, "Beginndatum", ref e1);
        e.Cancel = e1;
    }

    /// <summary>
    /// The model argument is not read. The attachment comes from Formular if set, otherwise from
    /// the current report's ObjectInstance when it is a Formulare.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, UebermittlungMassnahmeDokumenteTyp er)
    {
        var doc = Formular ?? (ActBericht.ObjectInstance as Formulare);
        if (doc is not null)
        {
            // Adds an unsent PDF attachment record to the event. When signing is switched off in
            // the database settings, the record is marked as signed from the start; the name goes
            // through TrimString(100).
            EreignisDbEntity.Anlagen.Add(new EreignisseAnlagen
            {
                Gesendet = false,
                Signiert = !App.DbSettings.EmawSignatureEnabled,
                Bezeichnung = doc.Bezeichnung.TrimString(100),
                DokumentID = doc.DokumentID,
                DokumentTyp = "PDF"
            });
        }
        else
        {
            // When no document is found, the change is cancelled without showing a message.
            e.Cancel = true;
        }
    }

    /// <summary>
    /// Checks both period dates, then their order, and adds the report attachment only if every
    /// check passed.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, BeurteilungTyp M)
    {
        var e1 = e.Cancel;
        DatumCheck(M.zeitraum.von, "Zeitraum (Beginndatum)", ref e1);
        e.Cancel = e1;
        var e2 = e.Cancel;
        DatumCheck(M.zeitraum.bis, "Zeitraum (Endedatum)", ref e2);
        e.Cancel = e2;
        // The order check runs only while e.Cancel is still false, so ToDate is not reached after
        // a failed DatumCheck or a cancel set before this call. An end earlier than the start
        // cancels the change.
        if (!e.Cancel)
            if (M.zeitraum.bis.ToDate() < M.zeitraum.von.ToDate())
            {
                Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Zeitraumangabe unzulässig",
                    "Das Ende des Zeitraumes liegt vor dem Anfang.<br/>Geben sie einen gültigen Zeitraum ein.");
                e.Cancel = true;
            }

        if (!e.Cancel)
        {
            // Runs only after all checks pass, so a cancelled change adds no attachment.
            AddAttachmentBericht(e);
        }
    }

    /// <summary>
    /// Performs no validation; only the form attachment is added through AddAttachmentFormular.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, AGHMassnahmeberichtTyp M)
    {
        AddAttachmentFormular(e);
    }

    /// <summary>
    /// Period check only, with the same steps as BeurteilungTyp; no attachment is added.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, KooperationBetriebTyp M)
    {
        var e1 = e.Cancel;
        DatumCheck(M.zeitraum.von, "Zeitraum (Beginndatum)", ref e1);
        e.Cancel = e1;
        var e2 = e.Cancel;
        DatumCheck(M.zeitraum.bis, "Zeitraum (Endedatum)", ref e2);
        e.Cancel = e2;
        if (!e.Cancel)
            if (M.zeitraum.bis.ToDate() < M.zeitraum.von.ToDate())
            {
                Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Zeitraumangabe unzulässig",
                    "Das Ende des Zeitraumes liegt vor dem Anfang.<br/>Geben sie einen gültigen Zeitraum ein.");
                e.Cancel = true;
            }
    }

    /// <summary>
    /// Same period checks as KooperationBetriebTyp, but this version also adds the report
    /// attachment when nothing cancelled.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, KooperationBetriebV2Typ M)
    {
        var e1 = e.Cancel;
        DatumCheck(M.zeitraum.von, "Zeitraum (Beginndatum)", ref e1);
        e.Cancel = e1;
        var e2 = e.Cancel;
        DatumCheck(M.zeitraum.bis, "Zeitraum (Endedatum)", ref e2);
        e.Cancel = e2;
        if (!e.Cancel)
            if (M.zeitraum.bis.ToDate() < M.zeitraum.von.ToDate())
            {
                Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Zeitraumangabe unzulässig",
                    "Das Ende des Zeitraumes liegt vor dem Anfang.<br/>Geben sie einen gültigen Zeitraum ein.");
                e.Cancel = true;
            }

        if (!e.Cancel)
        {
            AddAttachmentBericht(e);
        }
    }

    /// <summary>
    /// Period check only, with no attachment.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, WechselAusbildungsformTyp M)
    {
        var e1 = e.Cancel;
        DatumCheck(M.zeitraum.von, "Zeitraum (Beginndatum)", ref e1);
        e.Cancel = e1;
        var e2 = e.Cancel;
        DatumCheck(M.zeitraum.bis, "Zeitraum (Endedatum)", ref e2);
        e.Cancel = e2;
        if (!e.Cancel)
            if (M.zeitraum.bis.ToDate() < M.zeitraum.von.ToDate())
            {
                Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Zeitraumangabe unzulässig",
                    "Das Ende des Zeitraumes liegt vor dem Anfang.<br/>Geben sie einen gültigen Zeitraum ein.");
                e.Cancel = true;
            }
    }

    /// <summary>
    /// Identical to the WechselAusbildungsformTyp overload, applied to the V2 model.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, WechselAusbildungsformV2Typ M)
    {
        var e1 = e.Cancel;
        DatumCheck(M.zeitraum.von, "Zeitraum (Beginndatum)", ref e1);
        e.Cancel = e1;
        var e2 = e.Cancel;
        DatumCheck(M.zeitraum.bis, "Zeitraum (Endedatum)", ref e2);
        e.Cancel = e2;
        if (!e.Cancel)
            if (M.zeitraum.bis.ToDate() < M.zeitraum.von.ToDate())
            {
                Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Zeitraumangabe unzulässig",
                    "Das Ende des Zeitraumes liegt vor dem Anfang.<br/>Geben sie einen gültigen Zeitraum ein.");
                e.Cancel = true;
            }
    }

    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, RueckmeldungKontaktTyp o)
    {
        // Under the XmlSerializer Specified convention, grund is written only when the answer is
        // Absage. This overload never cancels.
        o.grundSpecified = o.teilnahme == ZusageAbsageTyp.Absage;
    }

    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, FragebogenESFTyp M)
    {
        // Any value outside 0..1 counts as not chosen; for example, -1 or 2 fails. The else-if
        // chain reports only the first unset field, in the order arbeitssuchend, bildung,
        // qualifizierung, arbeit.
        if ((int)M.arbeitssuchend < 0 || (int)M.arbeitssuchend > 1)
        {
            Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Arbeitssuchend nicht ausgewählt",
                $"Geben sie einen gültigen Wert für das Feld an.");
            e.Cancel = true;
        }
        else if ((int)M.bildung < 0 || (int)M.bildung > 1)
        {
            Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Bildung nicht ausgewählt",
                $"Geben sie einen gültigen Wert für das Feld an.");
            e.Cancel = true;
        }
        else if ((int)M.qualifizierung < 0 || (int)M.qualifizierung > 1)
        {
            Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Qualifizierung nicht ausgewählt",
                $"Geben sie einen gültigen Wert für das Feld an.");
            e.Cancel = true;
        }
        else if ((int)M.arbeit < 0 || (int)M.arbeit > 1)
        {
            Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Arbeit nicht ausgewählt",
                $"Geben sie einen gültigen Wert für das Feld an.");
            e.Cancel = true;
        }
    }

    /// <summary>
    /// Strips every correction value that equals its billed value, so only changed values remain as
    /// corrections. The event args are not used, and the page change is not cancelled.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs wizardSelectedPageChangeEventArgs, AGHNeuKorrekturMonatsabrechnungTyp M)
    {
        foreach (var tn in M.teilnehmer)
        {
            // Dates are compared by jahr, monat and tag separately. For example, billed and
            // corrected dates with the same three parts lose their korrektur.
            if (tn.eintritt.abrechnung.jahr == tn.eintritt.korrektur.jahr && tn.eintritt.abrechnung.monat == tn.eintritt.korrektur.monat && tn.eintritt.abrechnung.tag == tn.eintritt.korrektur.tag)
                tn.eintritt.korrektur = null;

            // The exit date is compared only when the participant has an austritt entry.
            if (tn.austritt != null && tn.austritt.abrechnung.jahr == tn.austritt.korrektur.jahr && tn.austritt.abrechnung.monat == tn.austritt.korrektur.monat && tn.austritt.abrechnung.tag == tn.austritt.korrektur.tag)
                tn.austritt.korrektur = null;

            // Both the vorkomma and nachkomma parts must match. For example, 12/50 against 12/50
            // clears the correction, while 12/50 against 13/0 keeps it.
            if (tn.tnstundenmonatlich.abrechnung.vorkomma == tn.tnstundenmonatlich.korrektur.vorkomma && tn.tnstundenmonatlich.abrechnung.nachkomma == tn.tnstundenmonatlich.korrektur.nachkomma)
                tn.tnstundenmonatlich.korrektur = null;

            if (tn.fahrkostenmonatlich.abrechnung.vorkomma == tn.fahrkostenmonatlich.korrektur.vorkomma && tn.fahrkostenmonatlich.abrechnung.nachkomma == tn.fahrkostenmonatlich.korrektur.nachkomma)
                tn.fahrkostenmonatlich.korrektur = null;

            // The remaining fields are compared as single values with ==.
            if (tn.teilnehmerplatz_anerkannt.abrechnung == tn.teilnehmerplatz_anerkannt.korrektur)
                tn.teilnehmerplatz_anerkannt.korrektur = null;

            if (tn.tnt.anwesenheitstage.abrechnung == tn.tnt.anwesenheitstage.korrektur)
                tn.tnt.anwesenheitstage.korrektur = null;

            if (tn.tnt.fehltageentschuldigt.abrechnung == tn.tnt.fehltageentschuldigt.korrektur)
                tn.tnt.fehltageentschuldigt.korrektur = null;

            if (tn.tnt.fehltageunentschuldigt.abrechnung == tn.tnt.fehltageunentschuldigt.korrektur)
                tn.tnt.fehltageunentschuldigt.korrektur = null;

            if (tn.tnt.kalendertage.abrechnung == tn.tnt.kalendertage.korrektur)
                tn.tnt.kalendertage.korrektur = null;

            if (tn.tnt.urlaubstage.abrechnung == tn.tnt.urlaubstage.korrektur)
                tn.tnt.urlaubstage.korrektur = null;
        }
    }
    /// <summary>
    /// Same clean-up as the new-correction overload, over this model's own set of day counters. The
    /// exit date has no null guard here.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs wizardSelectedPageChangeEventArgs, AGHKorrekturMonatsabrechnungTyp M)
    {
        foreach (var tn in M.teilnehmer)
        {
            if (tn.eintritt.abrechnung.jahr == tn.eintritt.korrektur.jahr && tn.eintritt.abrechnung.monat == tn.eintritt.korrektur.monat && tn.eintritt.abrechnung.tag == tn.eintritt.korrektur.tag)
                tn.eintritt.korrektur = null;

            if (tn.austritt.abrechnung.jahr == tn.austritt.korrektur.jahr && tn.austritt.abrechnung.monat == tn.austritt.korrektur.monat && tn.austritt.abrechnung.tag == tn.austritt.korrektur.tag)

                tn.austritt.korrektur = null;

            if (tn.tnstundenmonatlich.abrechnung.vorkomma == tn.tnstundenmonatlich.korrektur.vorkomma && tn.tnstundenmonatlich.abrechnung.nachkomma == tn.tnstundenmonatlich.korrektur.nachkomma)
                tn.tnstundenmonatlich.korrektur = null;

            if (tn.fahrkostenmonatlich.abrechnung.vorkomma == tn.fahrkostenmonatlich.korrektur.vorkomma && tn.fahrkostenmonatlich.abrechnung.nachkomma == tn.fahrkostenmonatlich.korrektur.nachkomma)
                tn.fahrkostenmonatlich.korrektur = null;

            // This model also carries anerkannteteilnahmetage, praktikumstage, qualifizierungstage
            // and teilnahmetage, which are cleared under the same rule.
            if (tn.tnt.anerkannteteilnahmetage.abrechnung == tn.tnt.anerkannteteilnahmetage.korrektur)
                tn.tnt.anerkannteteilnahmetage.korrektur = null;


            if (tn.tnt.anwesenheitstage.abrechnung == tn.tnt.anwesenheitstage.korrektur)
                tn.tnt.anwesenheitstage.korrektur = null;

            if (tn.tnt.fehltageentschuldigt.abrechnung == tn.tnt.fehltageentschuldigt.korrektur)
                tn.tnt.fehltageentschuldigt.korrektur = null;

            if (tn.tnt.fehltageunentschuldigt.abrechnung == tn.tnt.fehltageunentschuldigt.korrektur)
                tn.tnt.fehltageunentschuldigt.korrektur = null;

            if (tn.tnt.praktikumstage.abrechnung == tn.tnt.praktikumstage.korrektur)
                tn.tnt.praktikumstage.korrektur = null;

            if (tn.tnt.qualifizierungstage.abrechnung == tn.tnt.qualifizierungstage.korrektur)
                tn.tnt.qualifizierungstage.korrektur = null;

            if (tn.tnt.teilnahmetage.abrechnung == tn.tnt.teilnahmetage.korrektur)
                tn.tnt.teilnahmetage.korrektur = null;

            if (tn.tnt.urlaubstage.abrechnung == tn.tnt.urlaubstage.korrektur)
                tn.tnt.urlaubstage.korrektur = null;
        }
    }

    /// <summary>
    /// Checks each participant's entry date and requires monthly hours and travel costs.
    /// </summary>
    void ValidateAndFinish(WizardSelectedPageChangeEventArgs e, AGHNeuMonatsabrechnungTyp M)
    {
        foreach (var tn in M.teilnehmer)
        {
            var e1 = e.Cancel;
            // The participant's name is appended to the label so that each date check can be told
            // apart.
            DatumCheck(tn.eintritt, "Eintrittsdatum von " + tn.name, ref e1);
            e.Cancel = e1;

            if (tn.tnstundenmonatlich == null)
            {
                Msg.Show("Fehlende Daten",
                    "Stunden im Monat fehlen",
                    "Beim Teilnehmer " + tn.name + " fehlt die monatliche Stundenanzahl.");
                e.Cancel = true;
                // Stops at the first participant missing hours or travel costs. Later
                // participants' dates and values are then not checked in this pass.
                break;
            }

            if (tn.fahrkostenmonatlich == null)
            {
                Msg.Show("Fehlende Daten",
                    "Fahrkosten fehlen",
                    "Beim Teilnehmer " + tn.name + " fehlt die monatlichen Fahrkosten.");

                e.Cancel = true;
                // Same early stop as for missing hours, so at most one missing-data message is
                // shown.
                break;
            }
        }
    }
}
