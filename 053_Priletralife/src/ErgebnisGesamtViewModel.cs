using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life
{
    /// <summary>
    /// Representing a view-model to handle details data for the gesamte data-object.
    /// </summary>
    public class ErgebnisGesamtViewModel : ErgebnisViewModelBase
    {        
        private IRightsguardResolverService PermissionService;

        private readonly ZvErgebnisSyncManager ZvSyncManager = new();

        /// <summary>
        /// Constructor.
        /// </summary>
        public ErgebnisGesamtViewModel() : base()
        {
        }

        /// <summary>
        /// Der Name der Maske
        /// </summary>
        public override string Title
        {
            get
            {
                return "Abschlussergebnis";
            }
        }

        public override string ZielerreichungBeschreibung
        {
            get => "das Ziel wurde erreicht";
        }

        /// <summary>
        /// Laden der Daten beim Anzeigen der Maske
        /// </summary>
        /// <param name="data">Spezifikationen/Nachricht der zu ladenden Eintrage</param>
        public override async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            // LoadData is async void, so an exception thrown after the first await is not returned
            // to the caller.
            var p = (ErgebnisNavigationParameter)NavigationParameter;

            Teilnahmeverlauf = p.AssociatedTeilnahmeverlauf;
            PermissionService = p.PermissionService;
            Auftragstyp = p.AuftragTyp;
            // Cleared before loading so that reopening the mask does not keep reasons from the
            // previous course, even when loading stops early.
            Beendigungsgründe.Clear();
            Verbleibsgründe.Clear();

            await LoadDataAsync();                    
        }

        /// <summary>
        /// Loads the overall result, which is the row for this course with no section ID, plus the
        /// order's reason-type settings, then fills the reason lists and reads the result into the
        /// mask.
        /// </summary>
        private async Task LoadDataAsync()
        {
            await using var Context = ConnectionManager.NewDataContext("LoadDataAsync");
            // SingleOrDefaultAsync yields null when no overall result exists yet and throws when
            // more than one section-less row exists for the course.
            var Ergebnis = await Context.Massnahmeergebnisse.Where(a =>
                a.TeilnahmeverlaufID == Teilnahmeverlauf.ID &&
                !a.TeilnahmeverlaufAbschnittID.HasValue).AsNoTracking().SingleOrDefaultAsync();

            var AuftragsDaten = await Context.AuftraegeKonfig.Where(d => d.AuftragID == Teilnahmeverlauf.Auftrag.ID).Select(d => new {BeendigungsgründeType = d.BeendigungsgründeType, VerbleibsgründeType = d.VerbleibsgründeType}).AsNoTracking().SingleOrDefaultAsync();
            // Without the order configuration the reason types are unknown, so loading stops after
            // the warning and the lists stay empty.
            if (AuftragsDaten == null)
            {
                Msg.Show("Ergebnisse", "Auftragskonfiguration fehlt", $"Der Auftrag \"{Teilnahmeverlauf.Auftrag.Anzeigename}\" verfügt über keine erweiterte Auftragskonfiguration.<br />Öffnen Sie den Programmbereich AUFTRAG{'\u2192'}Weitere Einstellungen, nehmen Sie ggfs. Anpassungen der Einstellungen vor und speichern Sie diese.<br/>Öffnen Sie anschließend diese Seite erneut.<br/><br/>Dieser Fehler kann bei Aufträgen auftreten, die mit früheren Versionen von Priletra.life angelegt wurden.", MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            // Passed by ref so that a null result can be replaced before the lists and values are
            // filled from it.
            CheckOrCreateErgebnis(ref Ergebnis);
            
            // The stored reason types are cast to GründeTypen, so their integer values must match
            // that enum.
            InitializeLists((GründeTypen)AuftragsDaten.BeendigungsgründeType, (GründeTypen)AuftragsDaten.VerbleibsgründeType, Ergebnis);                
            UpdateDaten();
            ReadValues(Ergebnis);

            // Runs last, once the result has been read into this view-model.
            await CheckObsoleteFieldsAsync(Teilnahmeverlauf.ID);
        }
        
        /// <summary>
        /// kapselt den Aufruf zur Initialisierung der Daten der Listen ab
        /// </summary>
        /// <param name="BeendigungsgründeType">der Typ der Begründungen des Modul-Abschlusses</param>
        /// <param name="VerbleibsgründeType">der Typ der Begründungen für den Teilnahmeverbleib</param>
        /// <param name="Ergebnis">das aktuell betrachtete Ergebnis-Objekt</param>
        private void InitializeLists(GründeTypen BeendigungsgründeType, GründeTypen VerbleibsgründeType, Massnahmeergebnisse Ergebnis)
        {
            // The null argument and the order's type and ID select the reason lists for the whole
            // course rather than for a section.
            InitializeLists((int?)Teilnahmeverlauf.Auftrag.TypID, Teilnahmeverlauf.AuftragID, null, BeendigungsgründeType, VerbleibsgründeType, Ergebnis);
        }

        /// <summary>
        /// Triggers synchronization of the obsolete ZV fields on data load.
        /// </summary>
        internal async Task CheckObsoleteFieldsAsync(int TeilnahmeverlaufID)
        {
            await ZvSyncManager.CheckAndSyncFieldsAsync(this, TeilnahmeverlaufID);
        }
    }
}
