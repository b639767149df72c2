/*
 * Applies the result of the participation wizard to the database, with one branch per wizard mode.
 * The modes are: book a new participation, change section, no-show, cancel, end, pause, resume or
 * correct entry, correct the record, rebook, delete, and contact feedback. Each branch edits
 * participation records (Teilnahmeverlauf) and their sections (TeilnahmeverlaufsStufen) through
 * the tracked context in viewVars.db. Values come from TnEditObj.NeueWerte and from the class
 * members NeueTNV, NeueTNVStufe, NeueTNVZwischenStufe and Ergebnis. Most branches call
 * TeilnahmeManager.GenerateTnZeitraum before SaveChanges, so the recomputed period is saved in the
 * same call. Each branch then refreshes registrations and fires the global data-changed event.
 */
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    partial class WizardOperations
    {
        /// <summary>
        /// viewVars supplies the context, the active participation and the active section.
        /// TnEditObj carries the entered values and the old participation and section. dlg supplies
        /// the mode. The method returns nothing; all its results are entity changes, saves, dialogs
        /// and UI refresh calls.
        /// </summary>
        public void Execute(WizardOperationsContext viewVars, TnEditModel TnEditObj, TnMassnahmeWizardWindow dlg)
        {
            // The mode is read once for the switch. The resume/correct-entry branch reads
            // dlg.Modus again to tell its two modes apart.
            TnEditModus m = dlg.Modus;
            NeueWerte Neu = TnEditObj.NeueWerte;

			switch (m)
            {
                // Books a new participation. NeueTNV gets one main section, plus a waiting section
                // in front of it when the status is Wartet.
                case TnEditModus.MaßnahmeNeu:
                    // When waiting, the waiting section has no programme stage. It is labelled
                    // with the waiting section name, starts really at WartetSeit and stays
                    // open-ended.
                    if( Neu.Status == Raldero.Types.Enums.Teilnahmestatus.Wartet)
                    {
                        NeueTNVZwischenStufe.AuftraegeStufenID = null;
                        NeueTNVZwischenStufe.GrundKeineStufe =  Neu.WarteAbschnittsname;
						NeueTNVZwischenStufe.RealerZeitraum.Von = Neu.WartetSeit;
                        NeueTNVZwischenStufe.RealerZeitraum.Bis = null;
                        NeueTNVZwischenStufe.GeplanterZeitraum.Von = null;
                        NeueTNVZwischenStufe.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;

                        // The planned start falls back from the entered planned start to the entry
                        // date, then to the funding start. The planned end falls back to the
                        // funding end.
                        NeueTNVStufe.GeplanterZeitraum.Von = Neu.GeplanterZeitraum.Von; // Startdatum des Abschnitts
                        NeueTNVStufe.GeplanterZeitraum.Bis = Neu.GeplanterZeitraum.Bis;
                        if (NeueTNVStufe.GeplanterZeitraum.Von == null)
                        {
                            NeueTNVStufe.GeplanterZeitraum.Von = Neu.Einstiegsdatum;
                        }
                        if (NeueTNVStufe.GeplanterZeitraum.Von == null)
                        {
                            NeueTNVStufe.GeplanterZeitraum.Von = Neu.Förderzeitraum.Von;
                        }
                        if (NeueTNVStufe.GeplanterZeitraum.Bis == null)
                        {
                            NeueTNVStufe.GeplanterZeitraum.Bis = Neu.Förderzeitraum.Bis;
                        }
                        // The waiting section is planned to end the day before the main section
                        // starts. For example, a main start of 2024-05-01 gives 2024-04-30. A null
                        // start leaves the end null.
                        NeueTNVZwischenStufe.GeplanterZeitraum.Bis = NeueTNVStufe.GeplanterZeitraum.Von == null ? null : NeueTNVStufe.GeplanterZeitraum.Von.Value.AddDays(-1);                   
                        // While the participant waits, the main section has no real dates yet.
                        // Only its planned period is filled.
                        NeueTNVStufe.RealerZeitraum.Von = null;
                        NeueTNVStufe.RealerZeitraum.Bis = null;

                        // The waiting section is added to the collection before the main section,
                        // so it comes first in the order of adding.
                        NeueTNV.Qualifizierungsstufen.Add(NeueTNVZwischenStufe);// Wartezeit eröffnen mit diesem
                    }
                    else
                    {
                        // Not waiting: the real start is the entry date, and the planned start is
                        // not set here. The planned end falls back to the funding end when none
                        // was entered.
                        NeueTNVStufe.RealerZeitraum.Von = Neu.Einstiegsdatum;
                        NeueTNVStufe.GeplanterZeitraum.Bis = Neu.GeplanterZeitraum.Bis;
                        if (Neu.GeplanterZeitraum.Bis == null) NeueTNVStufe.GeplanterZeitraum.Bis = Neu.Förderzeitraum.Bis; // Dann nehme zuguterletzt einfach das Bis des Auftrags
                    }

                    // Only filter entries that have a value are taken over. New FilterfelderTn
                    // instances with the same FilterfeldID and Eintrag are attached, not the
                    // edited objects.
                    foreach (FilterfelderTn item in TnEditObj.FilterfelderTnEintraege)
                    {
                        if (item.Eintrag != null) NeueTNV.FilterfelderTnEintraege.Add(new FilterfelderTn { Eintrag = item.Eintrag, FilterfeldID = item.FilterfeldID });
                    }

                    NeueTNV.Qualifizierungsstufen.Add(NeueTNVStufe);
                    // The participation takes the chosen status. StatusSeit is the booking time,
                    // not the entry date.
                    NeueTNV.Status = (int)Neu.Status;
                    NeueTNV.StatusSeit = DateTime.Now;
                    NeueTNV.AuftragID = Neu.MaßnahmeID;
                    NeueTNV.FolgeVonID = Neu.FolgeVonId;
                    // Debtor and care contact are written only when their main ID is set. The
                    // contact person IDs are taken along only in that case.
                    if (Neu.DebitorID != null)
                    {
                        NeueTNV.DebitorID = Neu.DebitorID;
                        NeueTNV.DebitorAnsprechpartnerID = Neu.DebitorAPID;
                    }
                    if (Neu.MassnahmeBetrID != null)
                    {
                        NeueTNV.BetreuungKontaktID = Neu.MassnahmeBetrID;
                        NeueTNV.BetreuungKontaktAnsprechpartnerID = Neu.MassnahmeBetrApID;
                    }
                    NeueTNV.DokuID = Neu.DokuID;
                    // A new ZeitraumType is built, so NeueTNV does not share the period object of
                    // NeueWerte.
                    NeueTNV.FoerderZeitraum = new ZeitraumType { Von = Neu.Förderzeitraum.Von, Bis = Neu.Förderzeitraum.Bis };

                    // The main section is always Aktiv, even when the participation waits. The
                    // waiting state is carried by the status of the participation and of the
                    // waiting section.
                    NeueTNVStufe.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;

                    NeueTNVStufe.AuftraegeStufenID = Neu.EinstiegsstufeID;
                    NeueTNVStufe.StandortID = Neu.StandortID;
                    NeueTNVStufe.IstExtern = Neu.StandortExtern;

                    // A section with no programme stage needs a label. The typed section name is
                    // used, or "Teilnahme" if none was typed.
                    if (NeueTNVStufe.AuftraegeStufenID == null)
                    {
                        if (string.IsNullOrWhiteSpace(Neu.Abschnittsname))
                            NeueTNVStufe.GrundKeineStufe = "Teilnahme";
                        else NeueTNVStufe.GrundKeineStufe = Neu.Abschnittsname;
                    }

                    // The period is generated before NeueTNV is added to the context and saved.
                    TeilnahmeManager.GenerateTnZeitraum(NeueTNV, viewVars.db);

                    viewVars.db.Teilnahmeverlauf.Add(NeueTNV);
                    // Every new participation gets one responsibility for the chosen carer. Its
                    // type is the first undeleted Zustaendigkeiten row of the current client with
                    // IstMaßnahmeZust and InternArt 1. First throws when no such row exists, and
                    // then nothing of this booking is saved.
                    TeilnehmerZustaendigkeiten zust = new TeilnehmerZustaendigkeiten
                    {
                        TechDaten = new TechDatenType(),
                        Status = 0,
                        MitarbeiterID = Neu.BetreuerID,
                        ZustaendigkeitID = viewVars.db.Zustaendigkeiten
                            .Where(m => m.MandantID == IdentityManager.ClientId && m.IstMaßnahmeZust == true && m.TechDaten.Geloescht == false && m.InternArt == 1)
                            .Select(m => m.ID)
                            .First()
                    };
                    // The responsibility is added after NeueTNV was added to the context. It is
                    // saved with it by the SaveChanges call below.
                    NeueTNV.Zustaendigkeiten.Add(zust);

                    // Copying responsibilities from the old participation is optional, and it
                    // needs an old participation.
                    if (Neu.UseResp  )
                    {
                        if (TnEditObj.AlteTNV != null)
                        {
                            foreach (TeilnehmerZustaendigkeiten oz in TnEditObj.AlteTNV.Zustaendigkeiten)
                            {
                                // Copies are skipped for deleted entries, entries that ended
                                // before now, internal entries of InternArt 1 (one was just
                                // created above), and entries with Status 1. Each copy starts
                                // today and is open-ended. The old entries are left unchanged.
                                if (oz.TechDaten.Geloescht) continue;
                                if (oz.Zeitraum.Bis != null && oz.Zeitraum.Bis < DateTime.Now) continue;
                                if (oz.Zustaendigkeit.IstIntern && oz.Zustaendigkeit.InternArt == 1) continue; // " Der Bediener ist internes " wird nicht mit- umgebucht
                                if (oz.Status != 1)
                                {
                                    NeueTNV.Zustaendigkeiten.Add(new TeilnehmerZustaendigkeiten
                                    {
                                        Bezeichnung = oz.Bezeichnung,
                                        GruppeID = oz.GruppeID,
                                        InstitutionID = oz.InstitutionID,
                                        KontaktID = oz.KontaktID,
                                        MitarbeiterID = oz.MitarbeiterID,
                                        Status = oz.Status,
                                        Zeitraum = new ZeitraumType(DateTime.Now.Date, null),
                                        ZustaendigkeitID = oz.ZustaendigkeitID,
                                    });
                                }
								//neue ZV anlegen darf eine ältere nicht beenden
								// Aber wenn hier nicht auf geloescht geprüft wird, wird ein geloeschte Resp gleich wieder freigeschaltet ( es hilft nur strg r und das dabelassen)
                            }

                        }
                    }


                    // A single save writes the participation, its sections, filter entries and
                    // responsibilities, and gives NeueTNV its ID. The activation below needs that
                    // ID.
                    viewVars.db.SaveChanges();

                    // The list is reloaded and the active person's registrations are refreshed
                    // before the new registration is activated. Group 1 is used when no group is
                    // active.
                    MainModule.TeilnehmerOperations.Reload();
                    MainModule.TeilnehmerOperations.RefreshRegistrations(MainModule.TeilnehmerOperations.GetActive());
                    MainModule.TeilnehmerOperations.ActivateRegistration(MainModule.ActiveGroupId ?? 1, MainModule.TeilnehmerOperations.GetActive(), NeueTNV);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert);
                    MainModule.DeactivateSplashScreen();

                    // The confirmation reads the Auftrag navigation of the saved participation for
                    // its display name.
                    Raldero.Components.Dialogs.Msg.Show("Neue Maßnahme", "Maßnahme gebucht",
                        $"Der Teilnehmer wurde in die Maßnahme \"{NeueTNV.Auftrag.Anzeigename}\" eingebucht. Diese Maßnahme wird jetzt aktiviert.");
                    break;

                // Changes section. If the wizard picked an existing section (one with an ID), that
                // section is updated; otherwise a new section row is created.
                case TnEditModus.StufenWechsel:

                    if (TnEditObj.NeueStufe?.ID != null) 
                    {
                        // Wechsel auf existierende StufenDimension
                        TnEditObj.AlteTNVStufe.RealerZeitraum.Bis = TnEditObj.NeueWerte.EndeLetzterAbschnitt;

                        TeilnahmeverlaufsStufen nextStufe = viewVars.db.TeilnahmeverlaufsStufen.FirstOrDefault(x => x.ID == TnEditObj.NeueStufe.ID!);
                        // Empty wizard fields keep the target's current real start and planned
                        // end, because of the ?? fallbacks.
                        nextStufe.RealerZeitraum.Von = TnEditObj.NeueWerte.GeplanterZeitraum.Von ?? nextStufe.RealerZeitraum.Von;
                        nextStufe.GeplanterZeitraum.Bis = TnEditObj.NeueWerte.GeplanterZeitraum.Bis ?? nextStufe.GeplanterZeitraum.Bis;
                        // The predecessor link is set only when the target has none and is not the
                        // old section itself, so a section never points to itself.
                        if (nextStufe.VorherigeStufeID == null && nextStufe.ID != TnEditObj.AlteTNVStufe.ID) nextStufe.VorherigeStufeID = TnEditObj.AlteTNVStufe.ID;
                        nextStufe.IstExtern = TnEditObj.NeueWerte.StandortExtern;
                        nextStufe.StandortID = TnEditObj.NeueWerte.StandortID;
					}
                    else
                    {
                        // Stufe ist neu anzulegen
                        Teilnahmeverlauf altTNV = TnEditObj.AlteTNV;
                        // The inputs are copied into locals first, and the new section is built
                        // from these.
                        TeilnahmeverlaufsStufen altTNVStufe = TnEditObj.AlteTNVStufe;
                        int? neueStufenID = TnEditObj.NeueStufe?.AuftragsStufeID;
                        bool externstufe = TnEditObj.NeueWerte.StandortExtern;
                        int? neueStufenStandort = TnEditObj.NeueWerte.StandortID;
                        string neueStufeName = TnEditObj.NeueStufeName;
                        DateTime? endeLetzerAb = TnEditObj.NeueWerte.EndeLetzterAbschnitt;
                        // A start entered as 2024-03-20 10:30 becomes 2024-03-20. Without a start,
                        // an end of the last section on 2024-03-15 gives 2024-03-16. With neither,
                        // the start is null.
                        DateTime? neuerAbVon = TnEditObj.NeueWerte.GeplanterZeitraum.Von == null ? endeLetzerAb == null ? (DateTime?)null : endeLetzerAb.Value.AddDays(1) : TnEditObj.NeueWerte.GeplanterZeitraum.Von.Value.Date;
                        DateTime? neuerAbBis = TnEditObj.NeueWerte.GeplanterZeitraum.Bis == null ? null : TnEditObj.NeueWerte.GeplanterZeitraum.Bis.Value.Date;

                        // The old section is closed before the new one is added. Its end may be
                        // null if none was entered.
                        altTNVStufe.RealerZeitraum.Bis = endeLetzerAb;


                        // With a programme stage ID, the new section refers to that stage. Without
                        // one, it is labelled with the typed name in GrundKeineStufe. Both are
                        // added straight to the set with TeilnahmeverlaufID and predecessor set,
                        // with Status 0 and no planned start.
                        if (neueStufenID != null)
                        {
                            viewVars.db.TeilnahmeverlaufsStufen.Add(new TeilnahmeverlaufsStufen
                            {
                                AuftraegeStufenID = neueStufenID,
                                StandortID = neueStufenStandort,
                                IstExtern = externstufe,
                                Status = 0,
                                GeplanterZeitraum = new ZeitraumType { Von =  null, Bis = neuerAbBis },
                                RealerZeitraum = new ZeitraumType { Von = neuerAbVon, Bis =  null },
                                TeilnahmeverlaufID = altTNV.ID,
                                VorherigeStufeID = altTNVStufe?.ID
                            });
                        }
                        else
                        {
                            viewVars.db.TeilnahmeverlaufsStufen.Add(new TeilnahmeverlaufsStufen
                            {
                                GrundKeineStufe = neueStufeName,
                                StandortID = neueStufenStandort,
                                IstExtern = externstufe,
                                Status = 0,
                                GeplanterZeitraum = new ZeitraumType { Von = null, Bis = neuerAbBis },
                                RealerZeitraum = new ZeitraumType { Von = neuerAbVon, Bis = null },
                                TeilnahmeverlaufID = altTNV.ID,
                                VorherigeStufeID = altTNVStufe?.ID
                            });
                        }

                    }
                    // The period is regenerated for the old participation, which owns the changed
                    // and the new section.
                    TeilnahmeManager.GenerateTnZeitraum(TnEditObj.AlteTNV, viewVars.db);
                    viewVars.db.SaveChanges();
                    MainModule.TeilnehmerOperations.Reload();
                    MainModule.TeilnehmerOperations.RefreshRegistrations(MainModule.TeilnehmerOperations.GetActive());
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert);
                    MainModule.DeactivateSplashScreen();
                    Raldero.Components.Dialogs.Msg.Show("Teilnahme-Assistent", "Abschnittswechsel erfolgreich",
                        $"Der Tn hat in den Abschnitt \"{TnEditObj.NeueStufe?.Bezeichnung ?? TnEditObj.NeueStufeName}\" gewechselt.");

                    break;

                case TnEditModus.MaßnahmeNichtantritt:

                    // No-show: the participation becomes Inaktiv from now.
                    viewVars.AktiveMaßnahme.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Inaktiv;
                    viewVars.AktiveMaßnahme.StatusSeit = DateTime.Now;
                    if (viewVars.AktiveStufe != null)
                    {
                        // The active section is waiting: its real end is set to today. Then the
                        // first undeleted waiting section of the participation, read through the
                        // context, has all four dates cleared.
                        if (viewVars.AktiveStufe.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Wartet)
                        {
                            viewVars.AktiveStufe.RealerZeitraum.Bis = DateTime.Now.Date;// Auftrag heute " abbrechen"
                            int astatus = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;

                            TeilnahmeverlaufsStufen stufe = viewVars.db.TeilnahmeverlaufsStufen
                                .Where(stufe => stufe.TeilnahmeverlaufID == viewVars.AktiveMaßnahme.ID && stufe.TechDaten.Geloescht == false && stufe.Status == astatus)
                                .FirstOrDefault();
                            // RealerZeitraum.Bis muss " offen bleiben "
                            stufe.RealerZeitraum.Von = null;
                            stufe.RealerZeitraum.Bis = null;
                            stufe.GeplanterZeitraum.Von = null;
                            stufe.GeplanterZeitraum.Bis = null;
                        }
                        else
                        {
                            // The active section is not waiting: all its dates are cleared.
                            viewVars.AktiveStufe.RealerZeitraum.Von = null;
                            viewVars.AktiveStufe.RealerZeitraum.Bis = null;
                            viewVars.AktiveStufe.GeplanterZeitraum.Von = null;
                            viewVars.AktiveStufe.GeplanterZeitraum.Bis = null;
                            int wstatus = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;

                            TeilnahmeverlaufsStufen stufe = viewVars.db.TeilnahmeverlaufsStufen
                                .Where(stufe => stufe.TeilnahmeverlaufID == viewVars.AktiveMaßnahme.ID && stufe.TechDaten.Geloescht == false && stufe.Status == wstatus)
                                .FirstOrDefault();
                            // The active section's dates are cleared, and the waiting record, if
                            // any, is closed today.
                            if (stufe != null)
                                stufe.RealerZeitraum.Bis = DateTime.Now.Date;
                        }
                    }

                    // An outcome is added only when it is not yet tracked and at least one of goal
                    // reached, Verbleib reason or end reason is set. An outcome with all three
                    // empty is not stored.
                    if (Ergebnis != null && !viewVars.db.IsInContext(Ergebnis) && (
                        Ergebnis.MassnahmzielErreicht != null || Ergebnis.VerbleibsgrundID != null || Ergebnis.BeendigungsgrundID != null))
                    {
                        viewVars.db.Massnahmeergebnisse.Add(Ergebnis);
                    }

                    TeilnahmeManager.GenerateTnZeitraum(TnEditObj.AlteTNV, viewVars.db);

                    viewVars.db.SaveChanges();
					// The results page is marked for reload, and only this participation's
					// registration is refreshed.
					BasePage.MustReload(typeof(ErgebnissePage), null);
					MainModule.TeilnehmerOperations.RefreshReg(viewVars.AktiveMaßnahme.ID);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert);

                   
                    break;

                case TnEditModus.MaßnahmeAbbrechen:
                    // Cancel: the status becomes Abgebrochen. When the exit is only being
                    // corrected, StatusSeit keeps its earlier value.
                    viewVars.AktiveMaßnahme.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Abgebrochen;
                    if( ! Neu.AustrittKorrigieren ) {
                        viewVars.AktiveMaßnahme.StatusSeit = DateTime.Now;
                    }
                    if (viewVars.AktiveStufe != null)
                    {
                        // The active section ends on the exit date, which may be null.
                        viewVars.AktiveStufe.RealerZeitraum.Bis = Neu.Ausstiegsdatum;
                    }
                    // The same outcome rule as above, with the "already tracked" test made through
                    // the ObjectStateManager lookup.
                    if (Ergebnis != null && !viewVars.db.ObjectStateManager.TryGetObjectStateEntry(Ergebnis, out EntityEntry dm) && (
                        Ergebnis.MassnahmzielErreicht != null || Ergebnis.VerbleibsgrundID != null || Ergebnis.BeendigungsgrundID != null))
                    {
                        viewVars.db.Massnahmeergebnisse.Add(Ergebnis);
                    }

                    TeilnahmeManager.GenerateTnZeitraum(TnEditObj.AlteTNV, viewVars.db);

                    viewVars.db.SaveChanges();
					BasePage.MustReload(typeof(ErgebnissePage), null);
					MainModule.TeilnehmerOperations.RefreshReg(viewVars.AktiveMaßnahme.ID);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert);

                    break;
                case TnEditModus.MaßnahmeBeenden:
                    // End: the same steps as for cancel, but with status Beendet.
                    viewVars.AktiveMaßnahme.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Beendet;
                    if (!Neu.AustrittKorrigieren)
                    {
                        viewVars.AktiveMaßnahme.StatusSeit = DateTime.Now;
                    }
                    if (viewVars.AktiveStufe != null)
                    {
                        viewVars.AktiveStufe.RealerZeitraum.Bis = Neu.Ausstiegsdatum;
                    }
                    if (Ergebnis != null && !viewVars.db.ObjectStateManager.TryGetObjectStateEntry(Ergebnis, out EntityEntry dy) && (
                        Ergebnis.MassnahmzielErreicht != null || Ergebnis.VerbleibsgrundID != null || Ergebnis.BeendigungsgrundID != null))
                    {
                        viewVars.db.Massnahmeergebnisse.Add(Ergebnis);
                    }

                    TeilnahmeManager.GenerateTnZeitraum(TnEditObj.AlteTNV, viewVars.db);

                    viewVars.db.SaveChanges();
					BasePage.MustReload(typeof(ErgebnissePage), null);
					MainModule.TeilnehmerOperations.RefreshReg(viewVars.AktiveMaßnahme.ID);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert);

                    break;

                // Pause. With a break, the active section ends the day before the break starts;
                // for example, a break from 2024-06-10 gives 2024-06-09. An Inaktiv section is
                // added that carries the reason, the planned break period and the real start.
                case TnEditModus.MaßnahmeAussetzen:
                    if (Neu.Unterbrechung)
                    {
                        if (Neu.Unterbrechungszeitraum.Von != null && viewVars.AktiveStufe != null)
                            viewVars.AktiveStufe.RealerZeitraum.Bis = Neu.Unterbrechungszeitraum.Von.Value.AddDays(-1);
                        NeueTNVZwischenStufe.GrundKeineStufe = Neu.Unterbrechungsgrund;
                        NeueTNVZwischenStufe.GeplanterZeitraum.Von = Neu.Unterbrechungszeitraum.Von;
                        NeueTNVZwischenStufe.GeplanterZeitraum.Bis = Neu.Unterbrechungszeitraum.Bis;
                        NeueTNVZwischenStufe.RealerZeitraum.Von = Neu.Unterbrechungszeitraum.Von;
                        // The section is added before IstExtern and Status are set. This is
                        // harmless, since nothing is saved until SaveChanges below.
                        TnEditObj.AlteTNV.Qualifizierungsstufen.Add(NeueTNVZwischenStufe);
                        NeueTNVZwischenStufe.IstExtern = Neu.StandortExtern;
                        NeueTNVZwischenStufe.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Inaktiv;
                    }
                    else if (viewVars.AktiveStufe != null)
                    {
                        // Without a break, the active section just ends on the exit date.
                        viewVars.AktiveStufe.RealerZeitraum.Bis = Neu.Ausstiegsdatum;
                    }
                    // The participation becomes Inaktiv in both cases. This branch saves without
                    // regenerating the period.
                    TnEditObj.AlteTNV.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Inaktiv;
                    TnEditObj.AlteTNV.StatusSeit = DateTime.Now;

                    viewVars.db.SaveChanges();
                    MainModule.TeilnehmerOperations.RefreshReg(viewVars.AktiveMaßnahme.ID);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert);

                    break;
                case TnEditModus.MaßnahmeFortsetzen:
                case TnEditModus.EintrittKorrigieren:
                    // When the participation waits, or the entry is being corrected, the waiting
                    // section is closed and the following active section is started. Otherwise a
                    // new section is appended.
                    if (viewVars.AktiveMaßnahme.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Wartet || dlg.Modus == TnEditModus.EintrittKorrigieren)
                    {// beim Neuen Abschnitt das Von eintragen
                        // The last undeleted waiting section in collection order is the one that
                        // gets closed.
                        TeilnahmeverlaufsStufen lastUnterbrechung = viewVars.AktiveMaßnahme.Qualifizierungsstufen.Where(x => x.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Wartet && !x.TechDaten.Geloescht).LastOrDefault();
                        if (lastUnterbrechung != null)
                        {
                            // Ends waiting the day before entry, e.g. an entry on 2024-04-01 gives
                            // 2024-03-31. Without an entry date the end stays as it was.
                            if (Neu.Einstiegsdatum != null) lastUnterbrechung.RealerZeitraum.Bis = Neu.Einstiegsdatum.Value.AddDays(-1);
                            // If the entry date is on or before the waiting start, the end falls
                            // before the start. The section is then soft-deleted by SYS. For
                            // example, waiting from 2024-04-05 with entry on 2024-04-03 gives an
                            // end of 2024-04-02, so the section is deleted. A null start or end
                            // never compares as less, so nothing is deleted then.
                            if (lastUnterbrechung.RealerZeitraum.Bis < lastUnterbrechung.RealerZeitraum.Von)
                            {
                                lastUnterbrechung.TechDaten.Geloescht = true;
                                lastUnterbrechung.TechDaten.GeloeschtDatum = DateTime.Now;
                                lastUnterbrechung.TechDaten.GeloeschtUser = "SYS";
                            }
                        }
						// The next section is the first undeleted Aktiv section whose ID is
						// greater than the waiting section's ID, or greater than 0 when there is
						// none. ID order thus stands in for creation order.
						int NächsteStufeMinID = lastUnterbrechung != null ? lastUnterbrechung.ID : 0;
						TeilnahmeverlaufsStufen NächsteStufe = viewVars.AktiveMaßnahme.Qualifizierungsstufen.Where(x => x.ID > NächsteStufeMinID && x.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv && x.TechDaten.Geloescht == false).FirstOrDefault();
						// When no such section exists, a new "Teilnahme" section is created and
						// added to the participation.
						if (NächsteStufe == null)
						{
							NächsteStufe = new TeilnahmeverlaufsStufen{ GrundKeineStufe = "Teilnahme", TeilnahmeverlaufID = viewVars.AktiveMaßnahme.ID, Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv };
							viewVars.AktiveMaßnahme.Qualifizierungsstufen.Add(NächsteStufe);
						}
						// The real start and planned end are set even when no entry date was
						// given; the start is then null.
						NächsteStufe.RealerZeitraum.Von = Neu.Einstiegsdatum;
						NächsteStufe.GeplanterZeitraum.Bis = Neu.GeplanterZeitraum.Bis;
					}
                    else
                    { 
                        // Resume without waiting. An entered past break closes the active section
                        // the day before it and is recorded as an Inaktiv section with its real
                        // period and reason.
                        if (Neu.Unterbrechung)
                        {
                            if (Neu.Unterbrechungszeitraum.Von != null && viewVars.AktiveStufe != null)
                                viewVars.AktiveStufe.RealerZeitraum.Bis = Neu.Unterbrechungszeitraum.Von.Value.AddDays(-1);
                            NeueTNVZwischenStufe.RealerZeitraum.Von = Neu.Unterbrechungszeitraum.Von;
                            NeueTNVZwischenStufe.RealerZeitraum.Bis = Neu.Unterbrechungszeitraum.Bis;
                            NeueTNVZwischenStufe.GrundKeineStufe = Neu.Unterbrechungsgrund;
                            NeueTNVZwischenStufe.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Inaktiv;
                            TnEditObj.AlteTNV.Qualifizierungsstufen.Add(NeueTNVZwischenStufe);
                        }
                        else if( Neu.Einstiegsdatum != null && viewVars.AktiveStufe != null ){
                            // Die Anwender setzen denoch die ===von neuen Abschnitt und das Von im Unterbrechungsabschnitt
                            // oder lassen statt ein Einstiegsddatum im Fortsetzungsassi leer
                            viewVars.AktiveStufe.RealerZeitraum.Bis = Neu.Einstiegsdatum.Value.AddDays(-1);
                        }

                        // The new section starts the day after the break ends; for example, a
                        // break ending 2024-06-20 gives 2024-06-21. Without a break end it starts
                        // on the entry date, and without an entry date it starts today.
                        NeueTNVStufe.RealerZeitraum.Von = Neu.Unterbrechung && Neu.Unterbrechungszeitraum.Bis != null ? Neu.Unterbrechungszeitraum.Bis.Value.AddDays(1) : Neu.Einstiegsdatum == null ? DateTime.Now.Date : Neu.Einstiegsdatum.Value;
                        NeueTNVStufe.GeplanterZeitraum.Bis = Neu.GeplanterZeitraum.Bis;

                        NeueTNVStufe.StandortID = Neu.StandortID;
                        NeueTNVStufe.IstExtern = Neu.StandortExtern;

                        // A section without a programme stage is labelled with the typed name, or
                        // "Teilnahme" when none was typed.
                        if (Neu.EinstiegsstufeID == null) { 
                            NeueTNVStufe.GrundKeineStufe = string.IsNullOrEmpty(Neu.Abschnittsname) ? "Teilnahme" : Neu.Abschnittsname;
                        }
                        else
                        { 
                            NeueTNVStufe.AuftraegeStufenID = Neu.EinstiegsstufeID;
                        }

                        TnEditObj.AlteTNV.Qualifizierungsstufen.Add(NeueTNVStufe);

                        NeueTNVStufe.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
                    }
                    // Correcting the entry leaves the participation status and its timestamp as
                    // they are. Resuming makes the participation Aktiv from now.
                    if( dlg.Modus != TnEditModus.EintrittKorrigieren ){
                        TnEditObj.AlteTNV.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
                        TnEditObj.AlteTNV.StatusSeit = DateTime.Now;
                    }

                    TeilnahmeManager.GenerateTnZeitraum(TnEditObj.AlteTNV, viewVars.db);

                    viewVars.db.SaveChanges();
                    MainModule.TeilnehmerOperations.RefreshReg(viewVars.AktiveMaßnahme.ID);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert);

                    break;
                // Correction. The participation was edited through the wizard, and only a changed
                // predecessor link (FolgeVonID) needs more work. Chains use FolgeVonID for the
                // predecessor, and AktuellID points to the latest participation, which is null on
                // that latest one itself.
                case TnEditModus.MaßnahmeKorrektur:
                 
						// DetectChanges must run first; otherwise the state entry would not list
						// the properties edited on the entity.
						viewVars.db.DetectChanges();
						var ee = viewVars.db.ObjectStateManager.GetObjectStateEntry(TnEditObj.AlteTNV);

						if (ee.GetModifiedPropertyNames().Contains("FolgeVonID"))
						{
							// Die Folge-Verbindung und evtl weitere kann verloren gegangen sein
							if (ee.OriginalValues["FolgeVonID"] != null)
							{
								// The old predecessor is the one that may now hang loose in the
								// chain.
								int folgeVonAlt = (int)ee.OriginalValues["FolgeVonID"];

								// The edited participation was current. Records pointing to it
								// move to the old predecessor, and the old predecessor becomes
								// current itself (its AktuellID becomes null). For example, with A
								// before B and B unlinked from A, A becomes current again.
								if( TnEditObj.AlteTNV.AktuellID == null ) {
									// Verläufe, die auf diesen Verlauf als aktuellen zeigen, auf den bisherigen Vorgänger umhängen
                                    foreach (var t in viewVars.db.Teilnahmeverlauf.Where(DataItem => DataItem.AktuellID == TnEditObj.AlteTNV.ID).ToArray())
										if (t.ID == folgeVonAlt)
											t.AktuellID = null;
										else t.AktuellID = folgeVonAlt;
								}
								else
								{
                                    // The edited participation is not current. Its successors are
                                    // collected by following FolgeVonID forward. The walk stops
                                    // when no successor exists (FirstOrDefault gives 0) or when it
                                    // comes back to the start, which is a ring.
                                    int tvid = TnEditObj.AlteTNV.ID;
                                    var tvidlist = new List<int>();
									do
                                    {
                                        tvidlist.Add(tvid);
                                        tvid = viewVars.db.Teilnahmeverlauf
                                            .Where(DataItem => DataItem.FolgeVonID == tvid)
                                            .Select(DataItem => DataItem.ID)
                                            .FirstOrDefault();
									} while ( tvid > 0 && tvid != TnEditObj.AlteTNV.ID);
									
									// In a ring, the edited participation becomes current, and its
									// direct successor loses its predecessor link, so the ring is
									// broken.
									if (tvid == TnEditObj.AlteTNV.ID && tvidlist.Any())
									{
										TnEditObj.AlteTNV.AktuellID = null;
                                        viewVars.db.Teilnahmeverlauf.Where(DataItem => DataItem.FolgeVonID == tvid).FirstOrDefault().FolgeVonID = null;
                                    }
									else
									{
                                        // Otherwise, the records sharing the edited
                                        // participation's current pointer, except its own
                                        // successors, now point to the old predecessor. The old
                                        // predecessor becomes current if it is among them.
                                        foreach (var t in viewVars.db.Teilnahmeverlauf
                                            .Where(DataItem => DataItem.AktuellID == TnEditObj.AlteTNV.AktuellID && !tvidlist.Contains(DataItem.ID))
                                            .ToArray())
                                        {
                                            if (t.ID == folgeVonAlt)
                                                t.AktuellID = null;
                                            else
                                                t.AktuellID = folgeVonAlt;
                                        }
                                    }

                                    // The repair below runs only when AktuellID no longer names an
                                    // undeleted direct successor of the same participant.
                                    if (!viewVars.db.Teilnahmeverlauf
                                        .Where(DataItem =>
                                            DataItem.TechDaten.Geloescht == false &&
                                            DataItem.TeilnehmerID == TnEditObj.AlteTNV.TeilnehmerID &&
                                            DataItem.ID == TnEditObj.AlteTNV.AktuellID &&
                                            DataItem.FolgeVonID == TnEditObj.AlteTNV.ID)
                                        .Any())
                                    {
                                        // Folgeverläufe bis zum Ende der Kette verfolgen
                                        int? aid = viewVars.db.Teilnahmeverlauf
                                            .Where(DataItem =>
                                                DataItem.TechDaten.Geloescht == false &&
                                                DataItem.TeilnehmerID == TnEditObj.AlteTNV.TeilnehmerID &&
                                                DataItem.FolgeVonID == TnEditObj.AlteTNV.ID)
                                            .Select(DataItem => (int?)DataItem.ID)
                                            .FirstOrDefault();
                                        // Trace for X followed by Y and then Z: first=Y and
                                        // last=Z, and the walk ends on null. X.AktuellID becomes
                                        // Z. With Y and Z forming a ring, the walk ends back on Y
                                        // (aid equals first). Without successors, first, last and
                                        // aid are all null.
                                        int? first = null;
                                        int? last = aid;
                                        while (aid != null && aid != first)
                                        {
                                            if (first == null) first = aid;
                                            last = aid;
                                            aid = viewVars.db.Teilnahmeverlauf
                                                .Where(DataItem =>
                                                    DataItem.TechDaten.Geloescht == false &&
                                                    DataItem.TeilnehmerID == TnEditObj.AlteTNV.TeilnehmerID &&
                                                    DataItem.FolgeVonID == aid)
                                                .Select(DataItem => (int?)DataItem.ID)
                                                .FirstOrDefault();
                                        }

                                        // last is null when there is no successor, so the edited
                                        // participation becomes current in that case.
                                        TnEditObj.AlteTNV.AktuellID = last;
                                        // The last != null test keeps the case with no successors
                                        // (first and aid both null) out of the ring handling.
                                        if (first == aid && last != null)
                                        {
                                            // Kreisverbindung: den letzten Verlauf zum aktuellen machen
                                            TnEditObj.AlteTNV.FolgeVonID = null;
                                            // In the ring case, the last record found becomes
                                            // current. Every record that shared its current
                                            // pointer now points to it.
                                            var f = viewVars.db.Teilnahmeverlauf
                                                .Where(DataItem => DataItem.ID == last)
                                                .FirstOrDefault();
                                            foreach (var t in viewVars.db.Teilnahmeverlauf
                                                .Where(DataItem =>
                                                    DataItem.TechDaten.Geloescht == false &&
                                                    DataItem.TeilnehmerID == TnEditObj.AlteTNV.TeilnehmerID &&
                                                    DataItem.AktuellID == f.AktuellID)
                                                .ToArray())
                                                t.AktuellID = f.ID;
                                            f.AktuellID = null;
                                        }
                                    }
                                }
							}

							// This save puts the re-pointed links into the database, so the next
							// query reads them.
							viewVars.db.SaveChanges();

							// Es kann auch sein, dass eine neue FolgeVerbindung eingetragen wurde
							if (TnEditObj.AlteTNV.FolgeVonID != null)
							{
								// For a new predecessor, that predecessor and every record
								// pointing to it as current are pointed at the edited
								// participation's current one. If the edited participation is
								// itself current, they point at the edited participation.
								foreach(var t in viewVars.db.Teilnahmeverlauf
									.Where(DataItem => 
										DataItem.AktuellID == TnEditObj.AlteTNV.FolgeVonID ||
										DataItem.ID == TnEditObj.AlteTNV.FolgeVonID)
									.ToArray()) // ToArray für "durchgehende Schleife" bei Änderungen
								t.AktuellID = TnEditObj.AlteTNV.AktuellID != null ? TnEditObj.AlteTNV.AktuellID.Value : TnEditObj.AlteTNV.ID;
							}
						}
					

					// The period is regenerated and saved in every correction, whether or not the
					// chain changed.
					TeilnahmeManager.GenerateTnZeitraum(TnEditObj.AlteTNV, viewVars.db);
                    viewVars.db.SaveChanges();
                    MainModule.TeilnehmerOperations.RefreshReg(viewVars.AktiveMaßnahme.ID);
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert);

                    break;

                // Rebooking: NeueTNV becomes the successor of the old participation, and the old
                // one is ended. The variant without exit data shares this path.
                case TnEditModus.MaßnahmeUmbuchen:
				case TnEditModus.MaßnahmeUmbuchenOhneAustrittsdaten:

					NeueTNV.Qualifizierungsstufen.Add(NeueTNVStufe);

                    foreach (FilterfelderTn item in TnEditObj.FilterfelderTnEintraege)
                    {
                        if (item.Eintrag != null) NeueTNV.FilterfelderTnEintraege.Add(new FilterfelderTn { Eintrag = item.Eintrag, FilterfeldID = item.FilterfeldID });
                    }

                    // A section without a programme stage is labelled with the typed name, or
                    // "Teilnahme" when none was typed; otherwise the stage ID is used.
                    if (Neu.EinstiegsstufeID == null && string.IsNullOrWhiteSpace(Neu.Abschnittsname))
                    {
                        NeueTNVStufe.GrundKeineStufe = "Teilnahme";
                    }
                    else if (Neu.EinstiegsstufeID == null)
                    {
                        NeueTNVStufe.GrundKeineStufe = Neu.Abschnittsname;
                    }
                    else
                    {
                        NeueTNVStufe.AuftraegeStufenID = Neu.EinstiegsstufeID;
                    }
                    NeueTNVStufe.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
                    NeueTNVStufe.StandortID = Neu.StandortID;
                    NeueTNVStufe.IstExtern = Neu.StandortExtern;
                    NeueTNVStufe.GeplanterZeitraum.Von = Neu.GeplanterZeitraum.Von;
                    NeueTNVStufe.GeplanterZeitraum.Bis = Neu.GeplanterZeitraum.Bis;
                    if (Neu.GeplanterZeitraum.Bis == null) NeueTNVStufe.GeplanterZeitraum.Bis = Neu.Förderzeitraum.Bis;
                    // The real start is today when the planned start is missing or past, and
                    // otherwise the planned start. With today 2024-05-10, a plan of 2024-05-01
                    // gives 2024-05-10 and a plan of 2024-05-20 gives 2024-05-20. This value is
                    // never null.
                    NeueTNVStufe.RealerZeitraum.Von = Neu.GeplanterZeitraum.Von < DateTime.Now.Date || Neu.GeplanterZeitraum.Von == null ? DateTime.Now.Date : Neu.GeplanterZeitraum.Von;

                    NeueTNV.AuftragID = Neu.MaßnahmeID;
                    if (Neu.DebitorID != null)
                    {
                        NeueTNV.DebitorID = Neu.DebitorID;
                        NeueTNV.DebitorAnsprechpartnerID = Neu.DebitorAPID;
                    }
                    if (Neu.MassnahmeBetrID != null)
                    {
                        NeueTNV.BetreuungKontaktID = Neu.MassnahmeBetrID;
                        NeueTNV.BetreuungKontaktAnsprechpartnerID = Neu.MassnahmeBetrApID;
                    }
                    NeueTNV.DokuID = Neu.DokuID;
                    // This mode needs an old participation, which is read here without a null
                    // check. The new participation's predecessor is the old one.
                    NeueTNV.FolgeVonID = TnEditObj.AlteTNV.ID;
                    NeueTNV.AktuellID = null; // Das gehört immer auf die Folgemaßnahme
                    NeueTNV.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
                    NeueTNV.StatusSeit = DateTime.Now;
                    NeueTNV.FoerderZeitraum = new ZeitraumType { Von = Neu.Förderzeitraum.Von, Bis = Neu.Förderzeitraum.Bis };
                    // The period is set directly from the section start and the planned or funding
                    // end. The period generation below may still change it.
                    NeueTNV.Zeitraum.Von = NeueTNVStufe.RealerZeitraum.Von;
                    NeueTNV.Zeitraum.Bis = Neu.GeplanterZeitraum.Bis != null ? Neu.GeplanterZeitraum.Bis : Neu.Förderzeitraum.Bis;

                    // The same mandatory carer responsibility as for a new booking is built, with
                    // the same First lookup that throws when no row matches.
                    TeilnehmerZustaendigkeiten umbzust = new TeilnehmerZustaendigkeiten
                    {
                        TechDaten = new TechDatenType(),
                        Status = 0,
                        MitarbeiterID = Neu.BetreuerID,
                        ZustaendigkeitID = viewVars.db.Zustaendigkeiten
                            .Where(mz => mz.MandantID == IdentityManager.ClientId && mz.IstMaßnahmeZust == true && mz.TechDaten.Geloescht == false && mz.InternArt == 1)
                            .Select(mz => mz.ID)
                            .First()
                    };

                    NeueTNV.Zustaendigkeiten.Add(umbzust);

                    // The same copy rules as for a new booking apply: deleted, expired, internal
                    // InternArt 1 and Status 1 entries are skipped, and copies start today.
                    if (Neu.UseResp)
                    {
                        foreach (TeilnehmerZustaendigkeiten oz in TnEditObj.AlteTNV.Zustaendigkeiten)
                        {
                            if (oz.TechDaten.Geloescht) continue;
                            if (oz.Zeitraum.Bis != null && oz.Zeitraum.Bis < DateTime.Now) continue;
                            if (oz.Zustaendigkeit.IstIntern && oz.Zustaendigkeit.InternArt == 1) continue; // " Der Bediener ist internes " wird nicht mit- umgebucht
                            if (oz.Status != 1)
                            {
                                NeueTNV.Zustaendigkeiten.Add(new TeilnehmerZustaendigkeiten
                                {
                                    Bezeichnung = oz.Bezeichnung,
                                    GruppeID = oz.GruppeID,
                                    InstitutionID = oz.InstitutionID,
                                    KontaktID = oz.KontaktID,
                                    MitarbeiterID = oz.MitarbeiterID,
                                    Status = oz.Status,
                                    Zeitraum = new ZeitraumType(DateTime.Now.Date, null),
                                    ZustaendigkeitID = oz.ZustaendigkeitID,
                                });
                            }
                            //neue ZV anlegen darf eine ältere nicht beenden
                            // Aber wenn hier nicht auf geloescht geprüft wird, wird ein geloeschte Resp gleich wieder freigeschaltet (es hilft nur strg r und das dabelassen)
                        }

                    }

					// The old participation is ended. Its StatusSeit is not changed here.
					TnEditObj.AlteTNV.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Beendet;
                    if (viewVars.AktiveStufe != null) {

                        // An open active section is closed on the exit date. Without an exit date
                        // it closes the day before the new section starts; for example, a start of
                        // 2024-05-10 gives 2024-05-09. A section that already has an end keeps it.
                        if (viewVars.AktiveStufe.RealerZeitraum.Bis == null)
                        {
                            var Neudatum = TnEditObj.NeueWerte.Ausstiegsdatum ?? NeueTNVStufe.RealerZeitraum.Von.Value.AddDays(-1);
                            viewVars.AktiveStufe.RealerZeitraum.Bis = Neudatum;
                        }
                    }

                    // The period is generated for both participations, then the first save gives
                    // NeueTNV the ID that the chain walk below writes.
                    viewVars.db.Teilnahmeverlauf.Add(NeueTNV);
					TeilnahmeManager.GenerateTnZeitraum(TnEditObj.AlteTNV, viewVars.db);
					TeilnahmeManager.GenerateTnZeitraum(NeueTNV, viewVars.db);

					viewVars.db.SaveChanges();

                    // Sicherheitsloop falls bereits andere Maßnahmen Verweise auf die MAßnahme gebaut haben bevor diese fertig ist
                    {
                        // Starting at the old participation, every record reached through
                        // FolgeVonID gets AktuellID = NeueTNV.ID. For example, with A before B
                        // rebooked into N, both B and A then point to N. The walk ends when a
                        // record has no predecessor or the predecessor is not found.
                        var mtemp = TnEditObj.AlteTNV;
                        do
                        {
                            mtemp.AktuellID = NeueTNV.ID;
                            if (mtemp.FolgeVonID != null)
                            {
                                mtemp = viewVars.db.Teilnahmeverlauf.Where(m => m.ID == mtemp.FolgeVonID).FirstOrDefault();
                            }
                            else mtemp = null;
                        }
                        while (mtemp != null);
                    }
                    // The second save, the dialog and the activation share one try. Any exception
                    // soft-deletes NeueTNV by the current user and saves again.
                    try
                    { 
                        viewVars.db.SaveChanges();

						// Auftrag laden, damit der Anzeigename verfügbar ist
						if ( NeueTNV.Auftrag == null)
						{
							// Single throws when the Auftrag row is missing. The catch below then
							// soft-deletes the new participation.
							var aid = viewVars.db.Auftraege
								.Where(a => a.ID == NeueTNV.AuftragID)
								.Single();
						}

                        MainModule.DeactivateSplashScreen();
                    
						// The offer to activate is shown only when the person active in the active
						// group is the participant of the new record. Activation happens only
						// after a Yes.
						int? ActId = MainModule.ActiveGroupId;
						AutoLoadPerson? person = MainModule.TeilnehmerOperations.GetActive(ActId);
						if( person != null &&
							person.ID == NeueTNV.TeilnehmerID &&
							Raldero.Components.Dialogs.Msg.ShowThreadWait("Neue Maßnahme", "Maßnahme gebucht",
							    $"Der Teilnehmer wurde in die Maßnahme \"{NeueTNV.Auftrag.Anzeigename}\" umgebucht. Diese Maßnahme wird jetzt aktiviert.",
							    Raldero.Components.Dialogs.MsgButtons.YesNo) == Raldero.Components.Dialogs.MsgResult.Yes )
						{
							person.Refresh();
							MainModule.TeilnehmerOperations.ActivateRegistration(ActId!.Value, person, NeueTNV);

							BasePage.NotifyRefreshEmawView();

							MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert);
						}
                    }
					catch(Exception)
					{
						// Umbuchung fehlgeschlagen: neue Maßnahme wieder als gelöscht markieren
						NeueTNV.TechDaten.Geloescht = true;
						NeueTNV.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
						NeueTNV.TechDaten.GeloeschtDatum = DateTime.Now;
						viewVars.db.SaveChanges();
					}
					break;

                case TnEditModus.MaßnahmeLöschen:
                    // The Auftrag name appears in the prompt only when the navigation is loaded;
                    // otherwise that part is empty.
                    string auftragText = TnEditObj.AlteTNV.Auftrag != null ? $" \"{TnEditObj.AlteTNV.Auftrag.Anzeigename}\"" : "";
                    // The splash screen is closed before the modal question. Any warning from
                    // CheckDeleteInfo is appended to the question.
                    MainModule.DeactivateSplashScreen();
                    string vorgabeWarnung = TeilnahmeManager.CheckDeleteInfo(new Teilnahmeverlauf[] { TnEditObj.AlteTNV }, true);
                    if (Raldero.Components.Dialogs.Msg.ShowThreadWait("Dokumentationsdaten löschen", "Dokumentationsdaten löschen",
                        $"Sind Sie sich sicher, dass die der Tn '{MainModule.TeilnehmerOperations.GetActive().Data.Name}' aus dem Auftrag '{auftragText}' entfernt" +
                        $" und die dazugehörigen Dokumentationsdaten wirklich gelöscht werden sollen?{vorgabeWarnung}",
                        Raldero.Components.Dialogs.MsgButtons.YesNo) == Raldero.Components.Dialogs.MsgResult.Yes)
                    {
                        MainModule.ActivateSplashScreen("Dokumentationsdaten werden gelöscht...");

						// Lösche die Verbindungen zwischen den Verläufen
						if( TnEditObj.AlteTNV.AktuellID == null && TnEditObj.AlteTNV.FolgeVonID != null)
						{
							int? mid = TnEditObj.AlteTNV.FolgeVonID;
							int? last = null; 
							do
							{
								var f = viewVars.db.Teilnahmeverlauf
									.Where(DataItem => DataItem.ID == mid )
									.FirstOrDefault();
								if( last == null && f != null && f.TechDaten.Geloescht == false ) last = f.ID;
								if (f != null)
								{
									// For C after B after A, deleting C gives B.AktuellID = B and
									// A.AktuellID = B. If B is deleted, B gets null and A gets A.
									f.AktuellID = last; // Kann Null sein bei anderer Lösung
									mid = f.FolgeVonID;
								}
								else mid = null;
							} while (mid != null);
						}

						// The delete is a soft delete: the row stays, with the flag, user acronym
						// and time set. A declined prompt changes nothing, but the method still
						// reaches the view refresh after the switch.
						TnEditObj.AlteTNV.TechDaten.Geloescht = true;
                        TnEditObj.AlteTNV.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                        TnEditObj.AlteTNV.TechDaten.GeloeschtDatum = DateTime.Now;
                        viewVars.db.SaveChanges();

                        MainModule.TeilnehmerOperations.RefreshReg(viewVars.AktiveMaßnahme.ID);
                        MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert);
                        
                    }
                    break;
				case TnEditModus.RückmeldungKontakt:

					// Contact feedback only regenerates the period when a participation is active,
					// and saves.
					if (viewVars.AktiveMaßnahme != null)
					{
						TeilnahmeManager.GenerateTnZeitraum(viewVars.AktiveMaßnahme,  viewVars.db);
					}
					viewVars.db.SaveChanges();

					// Ende MAßnahmeTnRückmeldung ; default wirft
					return;
                default:
					
					// Any mode without a branch throws before anything is saved.
					throw new Exception($"Wizard is in an unknown mode {dlg.Modus}");
            }

            // Runs after every branch that ends with break, including a declined delete.
            BasePage.NotifyRefreshEmawView();
        }
    }
}
