/*
 * Prepares outgoing AGH messages in the EMAW wizard before they are sent. Each Prepare overload
 * fills fields of the new message from one of three sources: the database, the referenced incoming
 * EMAW document loaded from the file library, or a confirmation dialog. A return of true tells the
 * caller to stop the wizard, and the ref flag, where present, also asks it to close the window.
 * Incoming documents may be in schema version 2.11, 2.12, 2.14, 2.15, 2.16 or 2.18, so values are
 * mapped by name from the version-specific types onto the unqualified types from the imported
 * emaw218 namespace. The overloads share the window's db, Library, Today and TnvId, and the report
 * and billing paths set IsCommitChecked once the declaration is confirmed.
 */
namespace Priletra.life.emawUi
{
    using System;
    using System.Linq;
    using System.Windows;

    using Microsoft.EntityFrameworkCore;

    using Raldero.Components.Dialogs;

    using Priletra.emaw.Core.emaw218;
    using Priletra.life.data.EntityClasses;

    using emaw211 = Priletra.emaw.Core.emaw211;
    using emaw212 = Priletra.emaw.Core.emaw212;
    using emaw214 = Priletra.emaw.Core.emaw214;
    using emaw215 = Priletra.emaw.Core.emaw215;
    using emaw216 = Priletra.emaw.Core.emaw216;
    using emaw218 = Priletra.emaw.Core.emaw218;

    public partial class EmawWizardWindow
    {
        /// <summary>
        /// For a measure report, this finds the stored AGH report and its form for the referenced
        /// request. It then copies the report type from the request document and runs the
        /// three-element declaration dialog. It returns true in two cases, when no form exists or
        /// when the dialog is cancelled, and only the cancel case sets closeWindowOnCancel.
        /// </summary>
        private bool Prepare(AGHMassnahmeberichtTyp EreignisNeu, ref bool closeWindowOnCancel)
        {
            // The Guid string constructor throws if bezugsid is null or not in a GUID format, so a
            // malformed reference fails here before any lookup.
            var BezugId = new Guid(EreignisNeu.bezugsid);

            // Projecting Formular next to the report returns the form from the same query. When no
            // report matches, f is null and the f?.Formular below yields null instead of throwing.
            var f = (from ff in db.AghBerichte where ff.Anforderung.ID == BezugId select new { f = ff, ff.Formular }).FirstOrDefault();

            // The referenced incoming event supplies the DokumentID of the request document that
            // is parsed below.
            var e = GetEreignis(BezugId);

            // The form check only runs when no additional report file is set; otherwise Formular
            // keeps whatever value it already had.
            if (!this.AdditionalAghBerichtFile.HasValue)
            {
                this.Formular = f?.Formular;

                if (this.Formular == null)
                {
                    Msg.Show("EMAW-Assistent", "Kein entsprechender Maßnahmebericht verfügbar",
                        "Es ist kein Maßnahmebericht für die Anforderung vorhanden.<br/>Erstellen Sie diesen in den Formularen zur Maßnahme.<br/><br/>Sofern die entsprechende Anforderung in dem Programmbereich nicht vorhanden ist, müssen sie diese zuerst im Postfach verarbeiten.",
                        MsgButtons.OK, MsgIcons.Warning);
                    // Stopping here leaves closeWindowOnCancel untouched, so the window stays open
                    // after the warning.
                    return true;
                }
            }

            // The using declaration keeps this stream open until the method returns, which
            // includes the time the confirmation dialog is shown.
            using var file = this.Library.GetFileByID(e.DokumentID, false).ToStream(false, true, true);

            var emaw = EmawData.CreateEmawData(file);

            // The version string selects the schema namespace used to read the request. For any
            // other version, berichttyp keeps its current value and no error is raised.
            switch (emaw.Version)
            {
                case "2.11":
                    {
                        // Each version has its own request and enum types, so the same mapping is
                        // repeated once per case.
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw211.AGHAnforderungMassnahmeberichtTyp>(false);

                        // The mapping goes by enum member name rather than by numeric cast, so
                        // different numbering between schema versions cannot mix up interim and
                        // final reports. Any other report type leaves berichttyp unchanged.
                        switch (eingangsdaten.berichttyp)
                        {
                            case Priletra.emaw.Core.emaw211.AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit;
                                break;
                            case Priletra.emaw.Core.emaw211.AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme;
                                break;
                        }
                        break;
                    }
                case "2.12":
                    {
                        // Same name-based mapping for schema 2.12.
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw212.AGHAnforderungMassnahmeberichtTyp>(false);

                        switch (eingangsdaten.berichttyp)
                        {
                            case Priletra.emaw.Core.emaw212.AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit;
                                break;
                            case Priletra.emaw.Core.emaw212.AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme;
                                break;
                        }
                        break;
                    }
                case "2.14":
                    {
                        // Same name-based mapping for schema 2.14.
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw214.AGHAnforderungMassnahmeberichtTyp>(false);

                        switch (eingangsdaten.berichttyp)
                        {
                            case Priletra.emaw.Core.emaw214.AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit;
                                break;
                            case Priletra.emaw.Core.emaw214.AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme;
                                break;
                        }
                        break;
                    }
                case "2.15":
                    {
                        // Same name-based mapping for schema 2.15.
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw215.AGHAnforderungMassnahmeberichtTyp>(false);

                        switch (eingangsdaten.berichttyp)
                        {
                            case Priletra.emaw.Core.emaw215.AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit;
                                break;
                            case Priletra.emaw.Core.emaw215.AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme;
                                break;
                        }
                        break;
                    }
                case "2.16":
                    {
                        // Same name-based mapping for schema 2.16.
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw216.AGHAnforderungMassnahmeberichtTyp>(false);

                        switch (eingangsdaten.berichttyp)
                        {
                            case Priletra.emaw.Core.emaw216.AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit;
                                break;
                            case Priletra.emaw.Core.emaw216.AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme;
                                break;
                        }
                        break;
                    }
                case "2.18":
                    {
                        // In 2.18 the source and target enums share a namespace, but the explicit
                        // mapping keeps this case in line with the others.
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw218.AGHAnforderungMassnahmeberichtTyp>(false);

                        switch (eingangsdaten.berichttyp)
                        {
                            case Priletra.emaw.Core.emaw218.AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ZwischenberichtnachderHaelftederbewilligtenFoerderzeit;
                                break;
                            case Priletra.emaw.Core.emaw218.AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme:
                                EreignisNeu.berichttyp = AGHBerichtTyp.ErgebnisberichtzumEndederMassnahme;
                                break;
                        }

                        break;
                    }
            }

            // A fresh declaration object is attached on each call, so answers from an earlier run
            // of the dialog are discarded before the dialog fills it in.
            EreignisNeu.bestaetigungrichtigkeit3elemente = new BestaetigungRichtigkeitAngabe3ElementeTyp();

            if (!this.StartAghBestätigungDialog(EreignisNeu.bestaetigungrichtigkeit3elemente))
            {
                // A cancelled declaration asks the caller to close the whole window, not just stop
                // this step.
                closeWindowOnCancel = true;
                return true;
            }

            // Reached only after the dialog returned true; returning false lets the wizard
            // continue.
            this.IsCommitChecked = true;
            return false;
        }

        /// <summary>
        /// A monthly billing (first, new or corrected) goes out only with the four-element
        /// declaration the dialog fills in; cancelling it asks the caller to close the window.
        /// Returns true when the wizard must stop here.
        /// </summary>
        private bool Prepare(AbrechnungAGHTyp EreignisNeu, ref bool closeWindowOnCancel)
        {
            // Like the measure report path, this replaces any previous declaration with a new
            // empty one before the dialog fills it.
            EreignisNeu.bestaetigungrichtigkeit4elemente = new BestaetigungRichtigkeitAngabe4ElementeTyp();
            if (!this.StartAghBestätigungDialog(EreignisNeu.bestaetigungrichtigkeit4elemente))
            {
                closeWindowOnCancel = true;
                return true;
            }

            this.IsCommitChecked = true;
            return false;
        }

        /// <summary>
        /// The correction the BA asked for: the same declaration, without closing the window on
        /// cancel.
        /// </summary>
        private bool Prepare(AbrechnungAGHTyp EreignisNeu)
        {
            bool closeWindowOnCancel = false;
            // The ref argument makes overload resolution pick the two-parameter version, so this
            // is not recursive. The close flag it sets is then dropped with the local.
            return Prepare(EreignisNeu, ref closeWindowOnCancel);
        }

        /// <summary>
        /// For an early exit reported by the provider, this checks the funding period of the
        /// current participation. If the message can go out, it sets the funding period so far and
        /// the exit date; it returns true only when the message is not needed.
        /// </summary>
        private bool Prepare(emaw.Core.emaw218.AGHAustrittVorzeitigVonTraegerTyp M)
        {
            // The record is read without change tracking since nothing is saved. The code expects
            // a record for TnvId to exist, because tv is used below without a null check.
            var tv = (from t in this.db.Teilnahmeverlauf.AsNoTracking() where t.ID == this.TnvId select new { t.Zeitraum, t.FoerderZeitraum }).FirstOrDefault();

            // Comparing .Date values means a funding period that ends today is already treated as
            // expired and stops the wizard, while one ending tomorrow passes. A missing end date
            // stops it too.
            if (!tv.FoerderZeitraum.Bis.HasValue || tv.FoerderZeitraum.Bis.Value.Date <= this.Today)
            {
                Msg.Show("EMAW-Assistent", "Nachricht nicht erforderlich", "Der Förderzeitraum des Tn ist bereits abgelaufen oder fehlerhaft.<br>Wenn der Förderzeitraum abgelaufen ist, tritt der Tn automatisch aus. Es muss hierfür keine weitere Nachricht an die BA versendet werden.",
                    MsgButtons.OK, MsgIcons.Information);
                return true;
            }

            // Bis is known to have a value here because of the check above. A missing Von becomes
            // the default DateTime.
            M.foerderdauerbisher = new DatumsbereichTyp(tv.FoerderZeitraum.Von.GetValueOrDefault(), tv.FoerderZeitraum.Bis.GetValueOrDefault());

            // The exit date is the participation end only when that end falls strictly before the
            // funding end. For example, if participation ends three days before funding ends, that
            // day is used; if participation is open-ended or ends on the funding end date, today
            // is used.
            if (tv.Zeitraum.Bis != null && tv.Zeitraum.Bis.Value.Date < tv.FoerderZeitraum.Bis.Value.Date)
            {
                M.austrittsdatum = new DatumTyp(tv.Zeitraum.Bis.Value);
            }
            else
            {
                M.austrittsdatum = new DatumTyp(this.Today);
            }

            // Both fields are set, so the wizard may continue.
            return false;
        }

        /// <summary>
        /// For a provider cancellation, this parses the referenced registration document and copies
        /// its funding period into the outgoing message. It never stops the wizard.
        /// </summary>
        private bool Prepare(AGHAbsageTraegerTyp EreignisNeu)
        {
            var BezugId = new Guid(EreignisNeu.bezugsid);

            var e = GetEreignis(BezugId);

            IEmawData emaw;

            // Unlike the measure report path, this stream is disposed as soon as parsing is done,
            // before the version switch runs.
            using (var file = this.Library.GetFileByID(e.DokumentID, false).ToStream(false, true, true))
            {
                emaw = EmawData.CreateEmawData(file);
            }

            // An unrecognised version leaves foerderdauer unset, yet the method still returns
            // false.
            switch (emaw.Version)
            {
                case "2.11":
                    {
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw211.AGHAnmeldungTyp>(false);

                        // The date parts are copied field by field because the source DatumTyp
                        // belongs to the version-specific namespace and cannot be assigned to the
                        // target type directly.
                        EreignisNeu.foerderdauer = new DatumsbereichTyp()
                        {
                            von = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.von.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.von.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.von.tag },
                            bis = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.bis.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.bis.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.bis.tag },
                        };
                    }
                    break;
                case "2.12":
                    {
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw212.AGHAnmeldungTyp>(false);

                        // Same field-by-field copy for schema 2.12.
                        EreignisNeu.foerderdauer = new DatumsbereichTyp()
                        {
                            von = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.von.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.von.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.von.tag },
                            bis = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.bis.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.bis.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.bis.tag },
                        };
                    }
                    break;
                case "2.14":
                    {
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw214.AGHAnmeldungTyp>(false);

                        // Same field-by-field copy for schema 2.14.
                        EreignisNeu.foerderdauer = new DatumsbereichTyp()
                        {
                            von = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.von.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.von.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.von.tag },
                            bis = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.bis.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.bis.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.bis.tag },
                        };
                    }
                    break;
                case "2.15":
                    {
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw215.AGHAnmeldungTyp>(false);

                        // Same field-by-field copy for schema 2.15.
                        EreignisNeu.foerderdauer = new DatumsbereichTyp()
                        {
                            von = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.von.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.von.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.von.tag },
                            bis = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.bis.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.bis.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.bis.tag },
                        };
                    }
                    break;
                case "2.16":
                    {
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw216.AGHAnmeldungTyp>(false);

                        // Same field-by-field copy for schema 2.16.
                        EreignisNeu.foerderdauer = new DatumsbereichTyp()
                        {
                            von = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.von.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.von.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.von.tag },
                            bis = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.bis.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.bis.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.bis.tag },
                        };
                    }
                    break;
                case "2.18":
                    {
                        var eingangsdaten = emaw.Ereignis<Priletra.emaw.Core.emaw218.AGHAnmeldungTyp>(false);

                        // Same field-by-field copy for schema 2.18.
                        EreignisNeu.foerderdauer = new DatumsbereichTyp()
                        {
                            von = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.von.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.von.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.von.tag },
                            bis = new DatumTyp { jahr = eingangsdaten.anmeldedaten.foerderdauer.bis.jahr, monat = eingangsdaten.anmeldedaten.foerderdauer.bis.monat, tag = eingangsdaten.anmeldedaten.foerderdauer.bis.tag },
                        };
                    }
                    break;
            }

            // No check in this overload can stop the wizard, so false is returned on every path
            // that does not throw.
            return false;
        }
    }
}
