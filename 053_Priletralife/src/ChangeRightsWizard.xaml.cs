/*
 * Fills the page-rights wizard with its data the first time its window loads. It opens a data
 * context and stores it in db, which also keeps later Loaded events from querying again. It seeds
 * the RightsData provider either from a page object or from a page name. Global admins get a list
 * of clients to choose from, while other users are fixed to their own client. It then builds the
 * selectable responsibilities, the order types and the participant filter groups from the
 * database. The wait cursor is cleared whether or not any loading happened.
 */
using System;
using System.Linq;
using Raldero.Types.Enums;
using Raldero.Components.Windows;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Types.Misc;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.Managers;
using Priletra.life.Identity;
using Priletra.life.Infrastructure.Models;
using System.Security;
using Priletra.life.Managers.Permissions;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Types;

namespace Priletra.life
{
    public partial class ChangePageRightsWizard : ThemedWindow
    {
        private void WizardWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // db doubles as the "already loaded" flag, so a repeated Loaded event reuses the
            // existing context and lists instead of rebuilding them.
            if (db == null)
            {

                db = ConnectionManager.NewDataContext(nameof(WizardWindow_Loaded));

                // MinDate is the current time cut to the minute, so 14:37:52.4 becomes 14:37:00.
                DateTime jetzt = DateTime.Now;
                ((ObjectDataProvider)FindResource("MinDate")).ObjectInstance = new DateTime(jetzt.Year, jetzt.Month, jetzt.Day, jetzt.Hour, jetzt.Minute, 0);

                Data = (RightsDataProvider)((ObjectDataProvider)FindResource("RightsData")).ObjectInstance;
                // With no PageName, the provider is set up from the Page object and Modus;
                // otherwise it is set up from the name and ViewPermission.
                if (PageName == null)
                    Data.setValues(db, Page, Modus);
                else
                    Data.setValues(db, PageName, ViewPermission);

                if (IdentityManager.User.IsGlobalAdmin)
                {
                    var query = db.Mandanten
                        .Where(m => m.TechDaten.Geloescht == false)
                        .Select(m => new { ID = m.ID, Anzeigename = m.Anzeigename })
                        .OrderBy(a => a.ID).ToArray();

                    // MandantenCount counts only clients that are not marked deleted.
                    MandantenCount = query.Length;

                    ((CollectionViewSource)FindResource("Mandanten")).Source = query;

                    // Selects the entry whose ID equals the user's own client; if no such entry
                    // exists, SelectedItem becomes null.
                    MandantLB.SelectedItem = query.Where(m => m.ID == IdentityManager.ClientId).Select(m => query.FirstOrDefault(f => f.ID == m.ID)).FirstOrDefault();
                }
                else
                {
                    // Users who are not global admins get no client list and are bound to their
                    // own client; Settings is then reported as changed so it reflects that client.
                    Data.MandantenID = IdentityManager.ClientId;
                    Data.Changed(nameof(Data.Settings));
                }

                // When neither Page nor Zuständigkeitart is given, the list is empty, which also
                // guarantees Zuständigkeitart has a value in the switch below.
                if (Page == null && Zuständigkeitart == null)
                    Zuständigkeiten = [];
                else
                {
                    // Page's responsibility type takes precedence over the Zuständigkeitart field.
                    // Values other than Intern and Extern leave Zuständigkeiten unchanged.
                    switch (Page == null ? Zuständigkeitart.Value : Page.Zuständigkeitart)
                    {
                        case PageRightZuständigkeitart.Intern:
                            if (App.ClientDbSettings.UseGroupResponsibilities)
                            {
                                // With group responsibilities on, the IstRehaZust flag is not
                                // queried, and any InternArt below 150 is accepted. InternArt 70
                                // falls under "< Personal", so it is labelled
                                // "Personzuständigkeit" here.
                                Zuständigkeiten = db.Zustaendigkeiten.Where(m => m.TechDaten.Geloescht == false && m.IstBenutzer == true &&
                                    ((m.InternArt == null && (m.IstMaßnahmeZust || m.IstAuftragZust || m.IstGruppenZust)) ||
                                     (m.InternArt < (int)IntZustaendigkeitsTyp.Personal) ||
                                     (m.InternArt >= (int)IntZustaendigkeitsTyp.Personal && m.InternArt < (int)IntZustaendigkeitsTyp.IntZustaendigkeitDef))
                                    )
                                    .Select(z => new AuswahlClass
                                    {
                                        ID = z.ID,
                                        Bezeichnung = z.Bezeichnung,
                                        Art = (z.InternArt == null) ? z.IstMaßnahmeZust ? "Personzuständigkeit" 
                                            : z.IstAuftragZust ? "Auftragszuständigkeit"
                                            : z.IstGruppenZust ? "Gruppenzuständigkeit"
                                            : "Unbekannte Zuständigkeit"
                                            : (z.InternArt < (int)IntZustaendigkeitsTyp.Personal) ? "Personzuständigkeit"
                                            : (z.InternArt >= (int)IntZustaendigkeitsTyp.Personal && z.InternArt < (int)IntZustaendigkeitsTyp.IntZustaendigkeitDef) ? "Auftragszuständigkeit"
                                            : (z.InternArt >= (int)IntZustaendigkeitsTyp.InternGruppe && z.InternArt < (int)IntZustaendigkeitsTyp.InternGruppeDef) ? "Gruppenzuständigkeit"
                                            : "Unbekannte Zuständigkeit",
                                        MandantIDs = new[] { z.MandantID },
                                        InternID = z.InternArt,
                                        IstIntern = z.IstIntern,
                                    }).ToArray();
                            }
                            else
                            {
                                // Without group responsibilities, medical rows are included and
                                // labelled separately. For example, InternArt 70 is at least 50
                                // and below 100, so it becomes "Medizinische Personzuständigkeit
                                // (Med.)". For rows with no InternArt, the first true flag in the
                                // order Maßnahme, Reha, Auftrag, Gruppe decides the label.
                                Zuständigkeiten = db.Zustaendigkeiten.Where(m => m.TechDaten.Geloescht == false && m.IstBenutzer == true &&
                                    ((m.InternArt == null && (m.IstMaßnahmeZust || m.IstRehaZust || m.IstAuftragZust || m.IstGruppenZust)) ||
                                     m.InternArt < (int)IntZustaendigkeitsTyp.IntZustaendigkeitDef)
                                    )
                                    .Select(z => new AuswahlClass
                                    {
                                        ID = z.ID,
                                        Bezeichnung = z.Bezeichnung,
                                        Art = (z.InternArt == null) ? z.IstMaßnahmeZust ? "Personzuständigkeit"
                                            : z.IstRehaZust ? "Medizinische Personzuständigkeit (Med.)"
                                            : z.IstAuftragZust ? "Auftragszuständigkeit"
                                            : z.IstGruppenZust ? "Gruppenzuständigkeit"
                                            : "Unbekannte Zuständigkeit"
                                            : (z.InternArt < (int)IntZustaendigkeitsTyp.Medizinisch) ? "Personzuständigkeit"
                                            : (z.InternArt >= (int)IntZustaendigkeitsTyp.Medizinisch && z.InternArt < (int)IntZustaendigkeitsTyp.Personal) ? "Medizinische Personzuständigkeit (Med.)"
                                            : (z.InternArt >= (int)IntZustaendigkeitsTyp.Personal && z.InternArt < (int)IntZustaendigkeitsTyp.IntZustaendigkeitDef) ? "Auftragszuständigkeit"
                                            : (z.InternArt >= (int)IntZustaendigkeitsTyp.InternGruppe && z.InternArt < (int)IntZustaendigkeitsTyp.InternGruppeDef) ? "Gruppenzuständigkeit"
                                            : "Unbekannte Zuständigkeit",
                                        MandantIDs = new[] { z.MandantID },
                                        InternID = z.InternArt,
                                        IstIntern = z.IstIntern,
                                    }).ToArray();
                            }
                            break;

                        // External rights offer only order responsibilities: either rows with no
                        // InternArt and IstAuftragZust set, or rows with InternArt from 100 up to
                        // but not including 150.
                        case PageRightZuständigkeitart.Extern:
                            Zuständigkeiten = db.Zustaendigkeiten.Where(m => m.TechDaten.Geloescht == false && m.IstBenutzer == true &&
                                ((m.InternArt == null && m.IstAuftragZust) ||
                                 (m.InternArt >= (int)IntZustaendigkeitsTyp.Personal && m.InternArt < (int)IntZustaendigkeitsTyp.IntZustaendigkeitDef))
                                )
                                .Select(z => new AuswahlClass
                                {
                                    ID = z.ID,
                                    Bezeichnung = z.Bezeichnung,
                                    Art = (z.InternArt == null) ? z.IstAuftragZust ? "Auftragszuständigkeit"
                                        : "Unbekannte Zuständigkeit" : (z.InternArt < (int)IntZustaendigkeitsTyp.IntZustaendigkeitDef) ? "Auftragszuständigkeit"
                                        : "Unbekannte Zuständigkeit",
                                    MandantIDs = new[] { z.MandantID },
                                    InternID = z.InternArt,
                                    IstIntern = z.IstIntern,
                                }).ToArray();
                            break;
                    }
                }

                // All order types are loaded with no deletion filter, and the array is kept in
                // Auftragstypen as well as in the view source.
                Auftragstypen = db.AuftraegeTypen
                    .Select(m => new { ID = m.ID, Bezeichnung = m.Bezeichnung })
                    .ToArray();

                AuftragstypenCount = Auftragstypen.Length;

                ((CollectionViewSource)FindResource("Auftragstypen")).Source = Auftragstypen;

                // The anonymous projection runs in the query, and ToArray materializes it. The
                // AuswahlClass mapping, with its modulo and enum name, then runs in memory.
                Gruppen = db.Teilnehmerfilter.WhereNotDeleted()
                    .Select(g => new
                    {
                        g.ID,
                        g.Bezeichnung,
                        g.KategorieArt,
                        MIDs = g.Filterzuordnung.Where(x => x.MandantID != null).Select(x => (int)x.MandantID).ToList(),
                        MIDS2 = g.Filterzuordnung.Where(x => x.StandortID != null).Select(x => x.Standort.FirmaId).ToList(),
                    })
                    .ToArray()
                    .Select(g => new AuswahlClass
                    {
                        ID = g.ID,
                        InternID = (g.KategorieArt + 3) % 4,
                        Art = ((GruppenArt)g.KategorieArt).ToString(),
                        Bezeichnung = g.Bezeichnung,
                        MandantIDs = g.MIDs.Concat(g.MIDS2)
                    })
                    .OrderBy(x => x.InternID)
                    .ToArray();

                Person = (ObjectDataProvider)FindResource("Person");
            }

            // Runs even when db was already set, so every Loaded event resets the override cursor
            // to the default.
            Mouse.OverrideCursor = null;


        }


    }

    /// <summary>
    /// The ranges of Zustaendigkeiten.InternArt (as ChangePageRightsWizard marks them): below 50 person,
    /// 50-99 medical, 100-149 order, 150-199 group responsibilities.
    /// </summary>
    public enum IntZustaendigkeitsTyp
    {
        Medizinisch = 50,
        Personal = 100,
        IntZustaendigkeitDef = 150,
        /// <summary>
        /// Shares the value 150 with IntZustaendigkeitDef, so the group range begins exactly where
        /// the order range stops. Because of that, a filter "&lt; IntZustaendigkeitDef" excludes
        /// every group value.
        /// </summary>
        InternGruppe = 150,
        /// <summary>
        /// Exclusive upper bound of the group range: an InternArt of 200 or more matches none of
        /// the named ranges.
        /// </summary>
        InternGruppeDef = 200,
    }
}
