/*
 * Assigns a participant to a group of eM@w events chosen on the postbox page, then records that
 * assignment. The events come either from the flat view-model list, matched on the selected
 * event's KundeCosachID, or from the EmawTnGroup behind the clicked element. From them the code
 * builds TeilnehmerEmawDaten, looks up the Auftrag and runs EmawTnWizardWindow. Under dbLock it
 * adds the data only if no active assignment with the same keys exists, prunes stray added
 * entities, saves, optionally processes messages, copies event states into the new record, and
 * opens the participant. If a matching assignment exists, it discards every added entity instead
 * and reloads the page.
 */
using DevExpress.Mvvm;
using Priletra.life.Editor;
using Priletra.life.emawUi;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Priletra.ai.Desktop;

namespace Priletra.life;
public abstract partial class PostfachPageBase
{

    /// <summary>
    /// Command handler for linking a participant. The first branch depends on the view-model type,
    /// but both branches produce the same three values: the event list, the event whose Data seeds
    /// the eM@w data, and the period handed to the wizard.
    /// </summary>
    internal void LinkUserCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {

        EmawEreignis[] ee;
        LoadEmawEreignis fde;
        ZeitraumType data;

        if (ViewModel is emawPostfachPageViewModel)
        {

            // When the selected event's KundeCosachID is set, that event matches its own filter,
            // so the list is not empty. The sort by EreignisDatum makes First() the earliest
            // event, whose date is later passed to the wizard.
            ee = ViewModel.FlatDaten.Where(x => x.Data is not null && x.Data.KundeCosachID is not null
                && x.Data.KundeCosachID == ViewModel.SelectedEreignis.Data.KundeCosachID).OrderBy(x => x.Data.EreignisDatum).ToArray();
            fde = ee.First().Data;
            data = EmawGroup.GetFörderZeitraum(ee, this.EmawLibrary);

        }
        else
        {
            // The element that raised the command must carry an EmawTnGroup as its DataContext;
            // otherwise the cast throws before anything is changed.
            var ss = (EmawTnGroup)((FrameworkElement)e.OriginalSource).DataContext;
            ee = ss.GetEreignisse().ToArray();
            fde = ss.Data;
            data = ss.GetFörderZeitraum(this.EmawLibrary);
        }


        // Derives Kunde, Maßnahme, Träger and Verfahrenszweig from the chosen event's data; the db
        // instance is set so the lookup uses this page's context.
        var emawData = new emawMessageData(fde, EmawLibrary) { db = this.db }.getEmawData();

        var emawD = new TeilnehmerEmawDaten() { Kundendaten = emawData.Kunde, Massnahme = emawData.Maßnahme, Traeger = emawData.Träger, VerfahrenszweigNummer = emawData.Verfahrenszweig };

        // A null Maßnahme CoSachID is looked up as 0 through GetValueOrDefault.
        var auftrag = LoadEmawAuftragByMassnahmeCoSachID.FirstOrDefault(this.db, emawD.Massnahme.CoSachID.GetValueOrDefault());

        // Without an Auftrag the method stops before the wizard opens, so nothing has been added
        // to the context yet.
        if (auftrag is null)
        {

            Raldero.Components.Dialogs.Msg.Show(
               "Teilnehmer zuweisen",
               "Maßnahme wurde nicht gefunden.",
               "Die Maßnahme zu diesen EMAW-Daten wurde nicht gefunden möglicherweise wurde sie gelöscht.",
               icon: Raldero.Components.Dialogs.MsgIcons.Critical);

            return;

        }

        // The wizard gets the period computed above and the date of the first event in the list.
        var emawtnWizard = new EmawTnWizardWindow(emawD, this.db, auftrag, data, fde.EreignisDatum);

        // A null dialog result counts as cancel, just like false; in that case the data is never
        // added or saved.
        if (emawtnWizard.ShowDialog(false).GetValueOrDefault())
        {

            // Must run before the event fields of emawD are written further down, since those
            // writes go into the properties this fills.
            this.CorrectStatusEmawDaten(emawD);

            // The lock spans the duplicate check and every save after it, so code holding the same
            // lock cannot add the same assignment between the check and the insert.
            using (var lo = dbLock.EnterScope())
            {

                // Duplicate check: an existing, non-deleted registration with EmawAktiv set, a
                // non-deleted participant and Auftrag, and the same Maßnahme CoSachID, Kundendaten
                // CoSachID and VerfahrenszweigNummer. Only when none exists is the new record
                // added.
                if (!db.TeilnehmerEmawDaten.Any(ed => ed.Registrierung.TechDaten.Geloescht == false
                && ed.Registrierung.Teilnehmer.TechDaten.Geloescht == false
                && ed.Registrierung.Auftrag.TechDaten.Geloescht == false
                && ed.Registrierung.EmawAktiv
                && ed.Massnahme.CoSachID == emawD.Massnahme.CoSachID
                && ed.Kundendaten.CoSachID == emawD.Kundendaten.CoSachID
                && ed.VerfahrenszweigNummer == emawD.VerfahrenszweigNummer))
                {

                    // Marks every event of the group as belonging to a participant before the save
                    // below.
                    foreach (var ed in ee)
                        ed.Type = EmawEreignis.EreignissType.Teilnehmer;

                    db.TeilnehmerEmawDaten.Add(emawD);

                    // Change detection runs so that objects the wizard linked into the graph show
                    // up as Added in the loop that follows.
                    db.DetectChanges();

                    // Iterates a snapshot because Detach changes the tracker during the loop. The
                    // State recheck skips entries that were already detached earlier in the same
                    // pass together with a parent, such as registrations of a removed Teilnehmer.
                    foreach (var va in db.ObjectStateManager.GetObjectStateEntries(Microsoft.EntityFrameworkCore.EntityState.Added).ToArray())
                    {
                        if (va.State == Microsoft.EntityFrameworkCore.EntityState.Added)
                        {

                            if (va.Entity is Teilnehmer ta)
                            {

                                // Every added Teilnehmer except the wizard's NewTn is removed from
                                // the context. Its registrations, their Zustaendigkeiten and
                                // Qualifizierungsstufen, and its Referenznummern go with it, so at
                                // most NewTn is inserted.
                                if (!ReferenceEquals(ta, emawtnWizard.emawtn.NewTn))
                                {
                                    var a = ta.Registrierungen.ToArray();

                                    for (int i = 0; i < a.Length; i++)
                                    {
                                        var ts = a[i];

                                        foreach (var z in ts.Zustaendigkeiten.ToArray())
                                        {
                                            // The IsInContext guard skips children that are not
                                            // tracked or were already detached.
                                            if (db.IsInContext(z))
                                                db.Detach(z);
                                        }

                                        foreach (var zz in ts.Qualifizierungsstufen.ToArray())
                                        {
                                            if (db.IsInContext(zz))
                                                db.Detach(zz);
                                        }

                                        db.Detach(ts);
                                    }

                                    var b = ta.Referenznummern.ToArray();

                                    for (int i = 0; i < b.Length; i++)
                                    {
                                        var re = b[i];
                                        if (db.IsInContext(re))
                                            db.Detach(re);
                                    }

                                    db.Detach(ta);
                                }

                            }
                            else if (va.Entity is Teilnahmeverlauf ta2)
                            {

                                // An added registration with no Teilnehmer object and a
                                // TeilnehmerID of null or 0 belongs to no participant. It is
                                // dropped together with its child rows.
                                if (ta2.Teilnehmer is null && (ta2.TeilnehmerID is null || ta2.TeilnehmerID == 0))
                                {

                                    var a = ta2.Zustaendigkeiten.ToArray();

                                    for (int i = 0; i < a.Length; i++)
                                    {
                                        var z = a[i];
                                        if (db.IsInContext(z))
                                            db.Detach(z);
                                    }


                                    var b = ta2.Qualifizierungsstufen.ToArray();

                                    for (int i = 0; i < b.Length; i++)
                                    {
                                        var z = b[i];
                                        if (db.IsInContext(z))
                                            db.Detach(z);
                                    }


                                    db.Detach(ta2);
                                }

                            }
                            else if (va.Entity is Priletra.life.data.EntityClasses.TeilnehmerZustaendigkeiten tz)
                            {

                                // A new Zuständigkeit is kept only if it belongs to emawD's
                                // registration. The check goes by ID when the navigation is null
                                // and by reference otherwise. Example: Registrierung null,
                                // RegistrierungID 42, tz.TeilnahmeverlaufID 17 gives a detach.
                                if ((emawD.Registrierung is null && tz.TeilnahmeverlaufID != emawD.RegistrierungID) ||
                                    (emawD.Registrierung is not null && tz.Teilnahmeverlauf != emawD.Registrierung))
                                    db.Detach(tz);

                            }
                            else if (va.Entity is Priletra.life.data.EntityClasses.TeilnahmeverlaufsStufen tvs)
                            {

                                // New Stufen with neither a registration ID nor a registration
                                // object would be saved unattached, so they are dropped.
                                if (tvs.TeilnahmeverlaufID == 0 && tvs.Registrierung is null)
                                    db.Detach(tvs);

                            }
                            else if (va.Entity is Priletra.life.data.EntityClasses.Staatsangehörigkeiten sta)
                            {

                                // Same rule for added Staatsangehörigkeiten that have no PersonID
                                // and no Person.
                                if (sta.PersonID == 0 && sta.Person is null)
                                    db.Detach(sta);

                            }
                        }
                    }

                    // A null Registrierung means emawD points to an existing registration only by
                    // RegistrierungID. The wizard's non-deleted Zuständigkeiten are therefore tied
                    // to that ID and added if not yet tracked.
                    if (emawD.Registrierung is null)
                    {

                        foreach (var tz in emawtnWizard.emawtn.Zuständigkeiten
                            .Where(x => x.TechDaten.Geloescht == false).ToArray())
                        {
                            tz.TeilnahmeverlaufID = emawD.RegistrierungID;

                            if (!db.IsInContext(tz))
                                db.ZustaendigkeitenBase.Add(tz);
                        }
                    }

                    // An existing participant was selected. Each of its non-deleted
                    // Referenznummern without a PersonID gets the participant's ID. Untracked ones
                    // with an ID above 0 are attached as existing rows; those with ID 0 or below
                    // are added as new rows.
                    if (emawtnWizard.emawtn.Selected is not null)
                    {
                        foreach (var r in emawtnWizard.emawtn.Selected.Referenznummern)
                        {

                            
                            if (!r.PersonID.HasValue)
                                r.PersonID = emawtnWizard.emawtn.Selected.ID;

                            if (r.TechDaten.Geloescht == false)
                            {

                                if (!db.IsInContext(r))
                                {

                                    if (r.ID > 0)
                                    {
                                        db.Referenznummern.Attach(r);
                                    }
                                    else
                                        db.Referenznummern.Add(r);
                                }
                            }
                        }
                    }
                    else
                    {

                        // For a new participant, Referenznummern that were deleted in the wizard
                        // and never saved (ID 0) are taken out of the collection and detached, so
                        // they are not inserted.
                        foreach (var r in emawtnWizard.emawtn.NewTn.Referenznummern.ToArray())
                        {
                            if (r.TechDaten.Geloescht == true && r.ID == 0)
                            {
                                if (db.IsInContext(r))
                                {
                                    emawtnWizard.emawtn.NewTn.Referenznummern.Remove(r);
                                    db.Entry(r).State = Microsoft.EntityFrameworkCore.EntityState.Detached;
                                }
                            }
                        }
                    }

                    // Setting EmawAktiv makes this registration match the duplicate check above on
                    // later calls with the same keys. When only the ID is known, the registration
                    // is loaded first; a missing row is silently skipped.
                    if (emawD.Registrierung is not null)
                    {
                        emawD.Registrierung.EmawAktiv = true;
                    }
                    else
                    {
                        var dr = db.Teilnahmeverlauf.Where(DataItem => DataItem.ID == emawD.RegistrierungID).FirstOrDefault();
                        if (dr is not null)
                        {
                            dr.EmawAktiv = true;
                        }
                    }

                    // Saving first gives a newly inserted registration its database ID before that
                    // ID is copied into AktuellID below.
                    db.SaveChanges();

                    if (emawD is not null && emawD.Registrierung is not null && emawD.Registrierung.FolgeVonID is not null)
                    {
                        // Repoints the predecessor and every row that named it as current to the
                        // new registration. Example: FolgeVonID 5 and new ID 9 give AktuellID 9
                        // for the row with ID 5 and for every row whose AktuellID was 5.
                        foreach (var t in db.Teilnahmeverlauf.Where(t => t.AktuellID == emawD.Registrierung.FolgeVonID || t.ID == emawD.Registrierung.FolgeVonID).ToArray())
                        {
                            t.AktuellID = emawD.Registrierung.ID;
                        }
                    }

                    db.SaveChanges();

                    // Processing puts the page into edit mode under a wait cursor. Events are
                    // ordered with rueckmeldungkontakt first, then by OldestDate ascending, then
                    // by ArtSort descending. The empty filter handles all events, while the branch
                    // below passes "anmeldung".
                    if (emawtnWizard.ProcessAll)
                    {
                        var mee = this.PageIsInEditMode;

                        this.PageIsInEditMode = true;

                        Mouse.OverrideCursor = Cursors.Wait;

                        try
                        {
                            Guid? op = null;
                            bool cont = false;

                            FindAndProcessEreignis(
                                ee
                                .OrderBy(x => x.Bezeichnung.ToLower() == "rueckmeldungkontakt" ? 0 : 1)
                                .ThenBy(x => x.OldestDate)
                                .ThenByDescending(x => emawPostfachPageBaseViewModel.ArtSort(x.Bezeichnung)),
                                "",
                                ref op,
                                ref cont
                            );

                        }
                        finally
                        {
                            // The finally block resets the cursor even if processing throws. The
                            // previous edit mode is restored only while the page is still in edit
                            // mode, so processing that left edit mode is not reversed.
                            Mouse.OverrideCursor = null;

                            if (this.PageIsInEditMode)
                                this.PageIsInEditMode = mee;
                        }

                        // This confirmation appears whenever processing returns normally; its text
                        // tells the user that any failure would have been reported separately.
                        Raldero.Components.Dialogs.Msg.Show(
                            Priletra.life.Resources.Strings.EmawSchnittstelle,
                            "Nachrichten verarbeitet",
                            "Die Nachrichten wurden verarbeitet, alle ausgewählten Aktionen wurden ausgeführt.<br/><br/>Sofern keine Fehlermeldung angezeigt wurde war die Verarbeitung erfolgreich."
                            );

                    }
                    else if (emawtnWizard.ProcessAnmeldungen)
                    {
                        // Same sequence as the branch above, with "anmeldung" as the filter passed
                        // to FindAndProcessEreignis.
                        var mee = this.PageIsInEditMode;

                        this.PageIsInEditMode = true;

                        Mouse.OverrideCursor = Cursors.Wait;

                        try
                        {
                            Guid? op = null;
                            bool cont = false;

                            FindAndProcessEreignis(
                                ee
                                .OrderBy(x => x.Bezeichnung.ToLower() == "rueckmeldungkontakt" ? 0 : 1)
                                .ThenBy(x => x.OldestDate)
                                .ThenByDescending(x => emawPostfachPageBaseViewModel.ArtSort(x.Bezeichnung)),
                                "anmeldung",
                                ref op,
                                ref cont
                            );

                        }
                        finally
                        {
                            Mouse.OverrideCursor = null;

                            if (this.PageIsInEditMode)
                                this.PageIsInEditMode = mee;
                        }

                        Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle,
                            "Anmeldungen verarbeitet",
                            "Die Anmeldungen wurden verarbeitet, alle ausgewählten Aktionen wurden ausgeführt.<br/><br/>Sofern keine Fehlermeldung angezeigt wurde war die Verarbeitung erfolgreich."
                            );
                    }



                    // Copies date, EreignisID and done state from matching events into the record;
                    // Erledigt is true exactly when Status equals 13. For the Eintritt record, an
                    // eintritt event takes precedence and nichtantritt is the fallback. Fields
                    // with no matching event keep the empty record from CorrectStatusEmawDaten.
                    if (emawD is not null)
                    {
                        var r = FindEreignis(ee, "rueckmeldungkontakt");
                        if (r is not null)
                        {
                            emawD.RueckmeldungKontakt.Datum = r.Data.EreignisDatum;
                            emawD.RueckmeldungKontakt.ID = r.Data.EreignisID;
                            emawD.RueckmeldungKontakt.Erledigt = r.Data.Status == 13;
                        }

                        r = FindEreignis(ee, "eintritt");
                        if (r is null)
                            r = FindEreignis(ee, "nichtantritt");

                        if (r is not null)
                        {
                            emawD.Eintritt.Datum = r.Data.EreignisDatum;
                            emawD.Eintritt.ID = r.Data.EreignisID;
                            emawD.Eintritt.Erledigt = r.Data.Status == 13;
                        }

                        r = FindEreignis(ee, "austritt");
                        if (r is not null)
                        {
                            emawD.Austritt.Datum = r.Data.EreignisDatum;
                            emawD.Austritt.ID = r.Data.EreignisID;
                            emawD.Austritt.Erledigt = r.Data.Status == 13;
                        }

                        r = FindEreignis(ee, "phaseiende");
                        if (r is not null)
                        {
                            emawD.AsaPhase1Ende.Datum = r.Data.EreignisDatum;
                            emawD.AsaPhase1Ende.ID = r.Data.EreignisID;
                            emawD.AsaPhase1Ende.Erledigt = r.Data.Status == 13;
                        }

                        r = FindEreignis(ee, "aghaustrittvorzeitigvontraeger");
                        if (r is not null)
                        {
                            emawD.AustrittVorzeitigTräger.Datum = r.Data.EreignisDatum;
                            emawD.AustrittVorzeitigTräger.ID = r.Data.EreignisID;
                            emawD.AustrittVorzeitigTräger.Erledigt = r.Data.Status == 13;
                        }

                        r = FindEreignis(ee, "aghnichtantrittvontraeger");
                        if (r is not null)
                        {
                            emawD.NichtantrittTräger.Datum = r.Data.EreignisDatum;
                            emawD.NichtantrittTräger.ID = r.Data.EreignisID;
                            emawD.NichtantrittTräger.Erledigt = r.Data.Status == 13;
                        }

                        r = FindEreignis(ee, "aghabsagetraeger");
                        if (r is not null)
                        {
                            emawD.AbsageTräger.Datum = r.Data.EreignisDatum;
                            emawD.AbsageTräger.ID = r.Data.EreignisID;
                            emawD.AbsageTräger.Erledigt = r.Data.Status == 13;
                        }

                        r = FindEreignis(ee, "aghzusagetraeger");
                        if (r is not null)
                        {
                            emawD.ZusageTräger.Datum = r.Data.EreignisDatum;
                            emawD.ZusageTräger.ID = r.Data.EreignisID;
                            emawD.ZusageTräger.Erledigt = r.Data.Status == 13;
                        }
                    }


                    // Third save: persists the event states written just above, after the earlier
                    // saves handled the insert and the AktuellID chain.
                    db.SaveChanges();

                    // Restarts the view update and re-evaluates the error postbox visibility. It
                    // then announces the changed participant data globally.
                    this.ViewModel.StartUpdateView.Start();

                    this.ViewModel.Changed(nameof(this.ViewModel.ErrorPostfachVisibility));

                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert, null);

                    // When the wizard chose no existing registration (SelectedTvID null or 0), the
                    // participant of emawD's registration is refreshed and opened. Its
                    // registration is activated if it is not already the active one; this relies
                    // on MainModule.ActiveGroupId having a value.
                    if ((emawtnWizard.SelectedTvID is null || emawtnWizard.SelectedTvID == 0) && emawD.Registrierung?.TeilnehmerID is not null)
                    {
                        MainModule.TeilnehmerOperations.RefreshTn(emawD.Registrierung.TeilnehmerID!.Value);

                        if (!MainModule.TeilnehmerOperations.HasActive || MainModule.TeilnehmerOperations.GetActive().ID != emawD.Registrierung.TeilnehmerID!.Value)
                            MainModule.TeilnehmerOperations.Open(emawD.Registrierung.TeilnehmerID!.Value);

                        if (!MainModule.TeilnehmerOperations.HasActiveRegistration || (MainModule.TeilnehmerOperations.GetActiveRegistration()?.ID ?? 0) != emawD.Registrierung.ID)
                            MainModule.TeilnehmerOperations.ActivateRegistration(MainModule.ActiveGroupId!.Value, MainModule.TeilnehmerOperations.GetActive(), emawD.Registrierung);
                    }
                    else
                    {
                        // Otherwise the registration is refreshed by RegistrierungID and loaded
                        // from the context. Its participant and registration are opened and
                        // activated only if they are not already active.
                        MainModule.TeilnehmerOperations.RefreshReg(emawD.RegistrierungID);

                        var reg = db.Teilnahmeverlauf.FirstOrDefault(x => x.ID == emawD.RegistrierungID);

                        if (reg != null && reg.TeilnehmerID.HasValue)
                        {
                            if (!MainModule.TeilnehmerOperations.HasActive || MainModule.TeilnehmerOperations.GetActive().ID != reg.TeilnehmerID!.Value)
                                MainModule.TeilnehmerOperations.Open(reg.TeilnehmerID!.Value);

                            if (!MainModule.TeilnehmerOperations.HasActiveRegistration || (MainModule.TeilnehmerOperations.GetActiveRegistration()?.ID ?? 0) != reg.ID)
                                MainModule.TeilnehmerOperations.ActivateRegistration(MainModule.ActiveGroupId!.Value, MainModule.TeilnehmerOperations.GetActive(), reg);
                        }
                    }

                }
                else
                {
                    // A matching assignment already exists. Every entity still in Added state,
                    // including the new TeilnehmerEmawDaten, is detached without condition, so
                    // nothing from this run is saved. No change detection runs here, so only
                    // entries already marked Added are covered.
                    foreach (var va in db.ObjectStateManager.GetObjectStateEntries(Microsoft.EntityFrameworkCore.EntityState.Added).ToArray())
                    {
                        if (va.State == Microsoft.EntityFrameworkCore.EntityState.Added)
                        {

                            if (va.Entity is Teilnehmer ta)
                            {
                                var a = ta.Registrierungen.ToArray();

                                for (int i = 0; i < a.Length; i++)
                                {
                                    var ts = a[i];

                                    foreach (var z in ts.Zustaendigkeiten.ToArray())
                                    {
                                        if (db.IsInContext(z))
                                            db.Detach(z);
                                    }

                                    foreach (var zz in ts.Qualifizierungsstufen.ToArray())
                                    {
                                        if (db.IsInContext(zz))
                                            db.Detach(zz);
                                    }

                                    db.Detach(ts);
                                }

                                var b = ta.Referenznummern.ToArray();

                                for (int i = 0; i < b.Length; i++)
                                {
                                    var re = b[i];
                                    if (db.IsInContext(re))
                                        db.Detach(re);
                                }

                                db.Detach(ta);

                            }
                            else if (va.Entity is Teilnahmeverlauf ta2)
                            {

                                var a = ta2.Zustaendigkeiten.ToArray();

                                for (int i = 0; i < a.Length; i++)
                                {
                                    var z = a[i];
                                    if (db.IsInContext(z))
                                        db.Detach(z);
                                }


                                var b = ta2.Qualifizierungsstufen.ToArray();

                                for (int i = 0; i < b.Length; i++)
                                {
                                    var z = b[i];
                                    if (db.IsInContext(z))
                                        db.Detach(z);
                                }


                                db.Detach(ta2);

                            }
                            else if (va.Entity is Priletra.life.data.EntityClasses.TeilnehmerZustaendigkeiten tz)
                            {

                                db.Detach(tz);

                            }
                            else if (va.Entity is Priletra.life.data.EntityClasses.TeilnahmeverlaufsStufen tvs)
                            {

                                db.Detach(tvs);

                            }
                            else if (va.Entity is Priletra.life.data.EntityClasses.Staatsangehörigkeiten sta)
                            {

                                db.Detach(sta);

                            }
                            else if (va.Entity is Priletra.life.data.EntityClasses.TeilnehmerEmawDaten tte)
                            {

                                db.Detach(tte);

                            }
                        }
                    }

                    // Reloads the page data after the discard, so the list shows the assignment
                    // that already exists.
                    this.RefreshData(null, false);


                    Raldero.Components.Dialogs.Msg.Show(
                          Priletra.life.Resources.Strings.EmawSchnittstelle,
                          "Tn bereits zugeordnet",
                          ("Die Tn ist bereits einer Maßnahme mit diesen Ereignissen zugeordnet." +
                            "<br/>Möglicherweise wurden die Maßnahmenummern in 2 verschiedenen Maßnahmen hinterlegt oder ein anderer Benutzer hat den Tn gerade zugeordnet."),
                          icon: Raldero.Components.Dialogs.MsgIcons.Warning
                          );
                }
            }
        }



    }

    /// <summary>
    /// Gives the new eM@w data an empty record (not done, no event) for each message kind it
    /// lacks, so that the events of the group can be entered into it afterwards.
    /// </summary>
    private void CorrectStatusEmawDaten(TeilnehmerEmawDaten EmawDaten)
    {
        // Matches properties whose type is exactly Ereignis and whose value is null; a property
        // that is already set keeps its record. Example: if only Eintritt is filled, every other
        // null Ereignis property gets a fresh instance and Eintritt stays as it is.
        foreach (var p in typeof(TeilnehmerEmawDaten).GetProperties().Where(p => p.PropertyType == typeof(Ereignis) && p.GetValue(EmawDaten) == null))
            p.SetValue(EmawDaten, new Ereignis());
    }
}
