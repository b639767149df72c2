/*
 * View model for a resource booking page. It hosts one booking sub-view model and turns that
 * sub-view model's selected resource assignment into print data. The constructor creates the
 * sub-view model, and StartLoadData must be called afterwards to fill it. Printing uses three
 * members together: GetPrintNavigationParameter describes a tree of named paths, GetPrintVariables
 * supplies scalar values, and GetPrintDataAsync returns an object whose property names match the
 * top-level names of that tree. GetPrintDataAsync reads CurrentViewModel.SelectedItem and the
 * active registration, so both must be available when printing starts.
 */
using evrilix.Reporting.DataProviders;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Microsoft.EntityFrameworkCore;
using Ql;
using Raldero.Components.BaseClasses;
using Priletra.ai.Desktop;
using Priletra.life.Content.People;
using Priletra.life.Content.Ressourcen;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Ql.UI.Controls.Ribbon;
using Ql.UI.Core;
using Priletra.life.Components.BaseClasses.Ribbon;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Printing.Master;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Orga.Ressourcen
{
    public class ResourceBookingPageViewModel : Raldero.Components.UI.ViewModelBase, ISupportPrinting
    {
        #region Printing

        /// <summary>
        /// Default print document and data type this page reports to the printing system.
        /// </summary>
        public PrintDocument PrintDocument { get; set; } = PrintDocument.VRessourcen;
        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Mandant;

        #endregion
        
        /// <summary>
        /// Builds the sub-view model at once, so CurrentViewModel is non-null as soon as
        /// construction finishes.
        /// </summary>
        public ResourceBookingPageViewModel(BookingViewParameter parameter)
        {
            EvaluateCurrentViewModel(parameter);
        }

        private void EvaluateCurrentViewModel(BookingViewParameter parameter)
        {
            // Always creates the person booking variant and passes this page as its owner; the
            // parameter does not influence the choice.
            CurrentViewModel = new PersonBookingViewModel(this);
        }

        public BookingViewModelBase CurrentViewModel { get; private set; }

        public PageRightZuständigkeitart PermissionResponsibilityType { get; internal set; }

        /// <summary>
        /// Triggers the first data load with reason Initial; it goes through CurrentViewModel, so
        /// it relies on the constructor having run.
        /// </summary>
        internal void StartLoadData()
        {
            CurrentViewModel.LoadData(new Raldero.Infrastructure.Messages.LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.Initial));
        }

        /// <summary>
        /// Yields five state models in a fixed order; every enumeration creates new instances.
        /// </summary>
        IEnumerable<ResourceStateModel> InitializeResourceStates()
        {
            yield return new ResourceStateModel(ResourceAssignmentState.Idle);
            yield return new ResourceStateModel(ResourceAssignmentState.Requested);
            yield return new ResourceStateModel(ResourceAssignmentState.InProgress);
            yield return new ResourceStateModel(ResourceAssignmentState.Completed);
            yield return new ResourceStateModel(ResourceAssignmentState.Browsed);
        }
        
        #region ISupportPrinting

        public int? PrintSubId { get; set; }

        public bool OneTimeDefinitionRequest { get; set; }

        public bool IsExport { get; set; } = false;

        /// <summary>
        /// Describes the print data as a tree rooted at "Zuweisungen". Each top-level name here
        /// matches a property of the anonymous object built in GetPrintDataAsync, so a name changed
        /// on one side must also be changed on the other.
        /// </summary>
        public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
        {
            var x = new EntityDataProvider.NavigationProperties("Zuweisungen", "", null);

            x.Add("Teilnehmer", "Teilnehmer", "Teilnehmer.", false);
            x.Add("Auftrag", "Auftrag", "Auftrag.", false);

            // The chained Add calls nest Art and EnumInternID below Ressource, as the prefixes
            // "Ressource." and "Ressource.Art." show; EnumInternID is the only node added with
            // true as the last argument.
            x.Add("Ressource", "Ressource", "Ressource.", false)
                .Add("Ressourcenart", "Art", "Ressource.Art.", false)
                .Add("EnumInternID", "EnumInternID", "Ressource.Art.", true);

            x.Add("RessourcenZuweisung", "RessourcenZuweisung", "RessourcenZuweisung.", false);

            // Each of the six party blocks has the same shape: the entity node with an empty
            // second argument, plus AdresseHA and AdresseKA. This mirrors the projections bf
            // through la in GetPrintDataAsync.
            var bf = x.Add("BedarfsträgerFirma", "BedarfsträgerFirma", "BedarfsträgerFirma.", false);
            bf.Add("Firma", "", "BedarfsträgerFirma.", false);
            bf.Add("AdresseHA", "AdresseHA", "BedarfsträgerFirma.AdresseHA.", false);
            bf.Add("AdresseKA", "AdresseKA", "BedarfsträgerFirma.AdresseKA.", false);

            var bp = x.Add("BedarfsträgerPerson", "BedarfsträgerPerson", "BedarfsträgerPerson.", false);
            bp.Add("Person", "", "BedarfsträgerPerson.", false);
            bp.Add("AdresseHA", "AdresseHA", "BedarfsträgerPerson.AdresseHA.", false);
            bp.Add("AdresseKA", "AdresseKA", "BedarfsträgerPerson.AdresseKA.", false);

            var ba = x.Add("BedarfsträgerAnsprechpartner", "BedarfsträgerAnsprechpartner", "BedarfsträgerAnsprechpartner.", false);
            ba.Add("Person", "", "BedarfsträgerAnsprechpartner.", false);
            ba.Add("AdresseHA", "AdresseHA", "BedarfsträgerAnsprechpartner.AdresseHA.", false);
            ba.Add("AdresseKA", "AdresseKA", "BedarfsträgerAnsprechpartner.AdresseKA.", false);

            var lf = x.Add("LeistungsträgerFirma", "LeistungsträgerFirma", "LeistungsträgerFirma.", false);
            lf.Add("Firma", "", "LeistungsträgerFirma.", false);
            lf.Add("AdresseHA", "AdresseHA", "LeistungsträgerFirma.AdresseHA.", false);
            lf.Add("AdresseKA", "AdresseKA", "LeistungsträgerFirma.AdresseKA.", false);
            
            var lp = x.Add("LeistungsträgerPerson", "LeistungsträgerPerson", "LeistungsträgerPerson.", false);
            lp.Add("Person", "", "LeistungsträgerPerson.", false);
            lp.Add("AdresseHA", "AdresseHA", "LeistungsträgerPerson.AdresseHA.", false);
            lp.Add("AdresseKA", "AdresseKA", "LeistungsträgerPerson.AdresseKA.", false);

            var la = x.Add("LeistungsträgerAnsprechpartner", "LeistungsträgerAnsprechpartner", "LeistungsträgerAnsprechpartner.", false);
            la.Add("Person", "", "LeistungsträgerAnsprechpartner.", false);
            la.Add("AdresseHA", "AdresseHA", "LeistungsträgerAnsprechpartner.AdresseHA.", false);
            la.Add("AdresseKA", "AdresseKA", "LeistungsträgerAnsprechpartner.AdresseKA.", false);

            // Merkmale is the ordered list of filter field and value pairs built from the
            // resource's filter field entries.
            x.Add("Merkmale").Add("Merkmal");

            return x;
        }

        /// <summary>
        /// Supplies scalar report variables. Reading reg.Auftrag dereferences the active
        /// registration directly.
        /// </summary>
        public Dictionary<string, object> GetPrintVariables()
        {
            var param = new Dictionary<string, object>();

            var reg = MainModule.TeilnehmerOperations.GetActiveRegistration();

            // The null-conditional operator yields a null display name when the registration has
            // no Auftrag.
            param.Add("AuftragAnzeigename", reg.Auftrag?.Anzeigename);
            // Both firm flags are set to false here, whatever data GetPrintDataAsync later loads.
            param.Add("IsBedarfsträgerFirma", false);
            param.Add("IsLeistungsträgerFirma", false);

            return param;
        }
        
        public async Task<object> GetPrintDataAsync()
        {
            // The context is disposed when the method returns. Only the Include calls and
            // projections below make related data available on the returned objects.
            await using var db = ConnectionManager.NewDataContext("GetPrintDataAsync");
            
            // SelectedItem must be set, or this line throws a NullReferenceException before any
            // query runs.
            var resourceId = this.CurrentViewModel.SelectedItem.ResourceId;

            // SingleAsync throws if no resource, or more than one, has this ID.
            var res = await db.Ressourcen
                .Include(x => x.Ressourcenart)
                .Include(x => x.FilterfelderEinträge)
                .SingleAsync(x => x.ID == resourceId);
            
            // The Bedarfsträger parties come from the resource's Kreditor IDs. Each projection
            // picks one non-deleted main address and one non-deleted correspondence address; with
            // no OrderBy, the database decides which one when several are flagged.
            // SingleOrDefaultAsync gives null when no row matches.
            var bf = await db.FirmenBase.AsNoTracking()
               .Where(s => s.ID == res.KreditorFirmaID)
               .Select(s => new { Firma = s, AdresseHA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(), AdresseKA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault() })
               .SingleOrDefaultAsync();

            var bp = await db.PersonenBase.AsNoTracking()
                .Where(s => s.ID == res.KreditorPersonID)
                .Select(s => new { Person = s, AdresseHA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(), AdresseKA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault() })
                .SingleOrDefaultAsync();

            // The HasValue check inside the predicate makes the query match nothing when the ID is
            // null, so ba becomes null instead of the query failing.
            var ba = await db.PersonenBase.AsNoTracking()
                .Where(s => res.KreditorAnsprechpartnerID.HasValue && s.ID == res.KreditorAnsprechpartnerID.Value)
                .Select(s => new { Person = s, AdresseHA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(), AdresseKA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault() })
                .SingleOrDefaultAsync();

            // The Leistungsträger parties come from the resource's Debitor IDs and use the same
            // null-guarded pattern.
            var lf = await db.FirmenBase.AsNoTracking()
                .Where(s => res.DebitorFirmaID.HasValue && s.ID == res.DebitorFirmaID.Value)
                .Select(s => new { Firma = s, AdresseHA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(), AdresseKA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault() })
                .SingleOrDefaultAsync();

            var lp = await db.PersonenBase.AsNoTracking()
                .Where(s => res.DebitorPersonID.HasValue && s.ID == res.DebitorPersonID.Value)
                .Select(s => new { Person = s, AdresseHA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(), AdresseKA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault() })
                .SingleOrDefaultAsync();

            var la = await db.PersonenBase.AsNoTracking()
                .Where(s => res.DebitorAnsprechpartnerID.HasValue && s.ID == res.DebitorAnsprechpartnerID.Value)
                .Select(s => new { Person = s, AdresseHA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(), AdresseKA = s.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault() })
                .SingleOrDefaultAsync();

            // Distinct filter field IDs used by this resource. For example, entries with field IDs
            // 3, 3 and 7 give [3, 7].
            var usedFilterIDs = res.FilterfelderEinträge.Select(x => x.RessourcenartEintragFilterfeldID).Distinct().ToArray();
            // Keeps only the listed filter fields whose ID was collected above, sorts them by
            // Gruppierung and then Bezeichnung, and pairs each with the Eintrag of its first
            // matching entry. In the [3, 7] example this yields two rows.
            var filterfields = Enumerations.Listings.Filterfelder
                .Where(x => usedFilterIDs.Contains(x.ID))
                .OrderBy(x => x.Gruppierung)   
                .ThenBy(x=>x.Bezeichnung)
                .Select(x => new { Filterfeld = x, Wert = res.FilterfelderEinträge.Where(y => y.RessourcenartEintragFilterfeldID == x.ID).Select(y => y.Eintrag).FirstOrDefault() })
                .ToList();

            // Auftrag stays null unless the active registration carries an AuftragID.
            Auftraege auftrag = null;

            if(MainModule.TeilnehmerOperations.GetActiveRegistration().AuftragID.HasValue)
            {
                // The registration is fetched again inside the predicate, and its AuftragID is
                // compared there.
                auftrag = await db.Auftraege.AsNoTracking().Where(x => x.ID == MainModule.TeilnehmerOperations.GetActiveRegistration().AuftragID).SingleOrDefaultAsync();
            }

            // Property names must match the navigation tree's top-level names. Teilnehmer and
            // RessourcenZuweisung come from in-memory state rather than from this context.
            var ret = new {
                Auftrag = auftrag,
                Teilnehmer = MainModule.TeilnehmerOperations.Active.TeilnehmerData,
                Ressource = res,
                RessourcenZuweisung = this.CurrentViewModel.SelectedItem.OriginalItem,
                Merkmale = filterfields,
                BedarfsträgerFirma = bf,
                BedarfsträgerPerson = bp,
                BedarfsträgerAnsprechpartner = ba,
                LeistungsträgerFirma = lf,
                LeistungsträgerPerson = lp,
                LeistungsträgerAnsprechpartner = la,
            };

            return ret;
        }

        /// <summary>
        /// Takes no action before the report designer opens.
        /// </summary>
        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
            
        }

        /// <summary>
        /// Returns an already completed task, so printing continues without waiting on anything
        /// here.
        /// </summary>
        public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Takes no action after printing.
        /// </summary>
        public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
            
        }

        #endregion
        
        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Takes no action when printing has finished.
        /// </summary>
        public void PrintFinished(object sender, EventArgs e)
        {
        }
    }
}
