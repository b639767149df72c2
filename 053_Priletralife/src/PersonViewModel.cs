/*
 * Presents a PersonenBase and the registration being viewed for binding, and loads that person
 * from a QlDataContext. The pass-through properties read Person's navigations on each access, and
 * participant-only data comes through a Teilnehmer type test. Load fills one tracked person step
 * by step, handing each stage to a BackgroundWorker through ReportProgress and stopping on
 * cancellation. LoadInfoSheet fetches a detached person with everything the info sheets need in
 * one query.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Priletra.life
{
    public class PersonViewModel : ViewModelBase
    {
        private PersonenBase _Person;
        private Teilnahmeverlauf _ActRegistration;

        public PersonenBase Person
        {
            get { return _Person; }
            set
            {
                _Person = value;
                // Only "Person" is raised here; the derived properties below are not named, so
                // bindings to them get no notification from this setter.
                Changed("Person");
               
            }
        }

        /// <summary>
        /// Each of these returns null, not an empty sequence, while Person is null.
        /// </summary>
        public IEnumerable<PersonenAdressen> Adressen => Person?.Adressen;
        public IEnumerable<PersonenFirmenadressenReg> Standorte => Person?.PersonenFirmenadressenReg;
        public IEnumerable<Referenznummern> Referenznummern => Person?.Referenznummern;
        public IEnumerable<Bankverbindungen> Bankverbindungen => Person?.Bankverbindungen;
        public PersonenInfos PersonenInfos => Person?.Infos;
       
        public Positionen Position => Person?.Position;
        public IEnumerable<Staatsangehörigkeiten> Staatsangehörigkeiten => Person?.Staatsangehörigkeiten;
        public IEnumerable<Sprachkenntnisse> Sprachkenntnisse => Person?.Sprachkenntnisse;
        public Berufsdaten Berufsdaten => Person?.Berufsdaten;
        
        
        /// <summary>
        /// The type pattern also fails for null, so these yield null both for a missing person and
        /// for one that is not a Teilnehmer.
        /// </summary>
        public TeilnehmerInfos Teilnehmerinfos =>Person is Teilnehmer t ? t.Zusatzinfos:null;
        public Schuldaten Schuldaten => Person is Teilnehmer t ? t.Schuldaten : null;
        public MedDat MedDat => Person is Teilnehmer t ? t.MedizinischeDaten : null;
        public IEnumerable<Teilnahmeverlauf> Registrierungen => Person is Teilnehmer t ? t.Registrierungen : null;

        public Teilnahmeverlauf ActRegistration
        {
            get { return _ActRegistration; }
            set
            {
                // The value is stored as given, with no check that it belongs to Person's
                // Registrierungen.
                _ActRegistration = value;
                Changed("ActRegistration");
            }
        }


        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// The overview's load in the steps PersonÜbersicht's LoadDataAsyncPartial numbers: the
        /// person with its one-to-one data (0); each of its lists, none deleted, followed by the name
        /// of the property that shows it (1); the registration with its order, payer and
        /// responsibilities (2). Returns the person, null when there is none or the worker is cancelled.
        /// </summary>
        internal static PersonenBase Load(QlDataContext db, BackgroundWorker worker, int PersonID, int? RegistrationID)
        {
            // The cast include for Zusatzinfos applies only to Teilnehmer rows; SingleOrDefault
            // gives null for an unknown ID and throws if more than one row matches.
            var Person = db.PersonenBase.Include(x => x.Position).Include(x => x.Infos).Include(x => x.Berufsdaten).Include(x => x.Schuldaten)
                .Include(x => x.MedizinischeDaten).Include(x => ((Teilnehmer)x).Zusatzinfos).SingleOrDefault(x => x.ID == PersonID);
            // Cancellation is checked before step 0, so a cancelled worker receives no progress at
            // all.
            if (Person == null || worker.CancellationPending) return null;
            worker.ReportProgress(0, Person);

            // Explicit loading through this tracked entry fills Person's own collections, and the
            // Where clauses keep rows flagged Geloescht out of them.
            var Entry = db.Entry(Person);
            // The names come from nameof on this class's properties, so the receiver learns which
            // property now has data; the steps run in array order.
            foreach (var (Name, LoadList) in new (string, Action)[]
            {
                (nameof(Adressen), () => Entry.Collection(x => x.Adressen).Query().Where(x => x.TechDaten.Geloescht == false).Load()),
                (nameof(Standorte), () => Entry.Collection(x => x.PersonenFirmenadressenReg).Query().Include(x => x.Firmenadresse).Where(x => x.TechDaten.Geloescht == false).Load()),
                (nameof(Referenznummern), () => Entry.Collection(x => x.Referenznummern).Query().Where(x => x.TechDaten.Geloescht == false).Load()),
                (nameof(Bankverbindungen), () => Entry.Collection(x => x.Bankverbindungen).Query().Where(x => x.TechDaten.Geloescht == false).Load()),
                (nameof(Staatsangehörigkeiten), () => Entry.Collection(x => x.Staatsangehörigkeiten).Query().Include(x => x.Land).Where(x => x.TechDaten.Geloescht == false).Load()),
                (nameof(Sprachkenntnisse), () => Entry.Collection(x => x.Sprachkenntnisse).Query().Where(x => x.TechDaten.Geloescht == false).Load()),
                (nameof(Berufsdaten), () =>
                {
                    // A person without Berufsdaten skips this work, yet its name is still reported
                    // as step 1.
                    if (Person.Berufsdaten == null) return;
                    var Berufsdaten = db.Entry(Person.Berufsdaten);
                    Berufsdaten.Collection(x => x.Ausbildungen).Query().Include(x => x.AkademischerAbschluss).Include(x => x.AnsprechpartnerBetrieb).Where(x => x.TechDaten.Geloescht == false).Load();
                    Berufsdaten.Collection(x => x.Praktika).Query().Where(x => x.TechDaten.Geloescht == false).Load();
                    Berufsdaten.Collection(x => x.Qualifikationen).Query().Where(x => x.TechDaten.Geloescht == false).Load();
                    Berufsdaten.Collection(x => x.Werdegang).Query().Where(x => x.TechDaten.Geloescht == false).Load();
                }),
                (nameof(Schuldaten), () =>
                {
                    if (Person.Schuldaten == null) return;
                    var Schuldaten = db.Entry(Person.Schuldaten);
                    // These three collections are loaded whole, without a Geloescht filter.
                    Schuldaten.Collection(x => x.Akademisch).Load();
                    Schuldaten.Collection(x => x.Allgemein).Load();
                    Schuldaten.Collection(x => x.Beruflich).Load();
                }),
                (nameof(Registrierungen), () => Entry.Collection(x => x.Registrierungen).Query().Include(x => x.Auftrag).Where(x => x.TechDaten.Geloescht == false).Load()),
            })
            {
                // Cancellation is checked before each step, so a cancel takes effect after the
                // running step finishes and returns null, even though earlier names were already
                // reported.
                if (worker.CancellationPending) return null;
                LoadList();
                worker.ReportProgress(1, Name);
            }

            // The registration goes out only as the userState of step 2 and is not returned; it is
            // null when no row has that ID. The filter on the first Zustaendigkeiten include also
            // covers the later unfiltered includes of that navigation, which only add Kontakt and
            // Zustaendigkeit.
            if (RegistrationID.HasValue && !worker.CancellationPending)
                worker.ReportProgress(2, db.Teilnahmeverlauf.Include(x => x.Auftrag).Include(x => x.Debitor).ThenInclude(x => x.Debitor).Include(x => x.DebitorAnsprechpartner)
                    .Include(x => x.Zustaendigkeiten.Where(z => z.TechDaten.Geloescht == false)).ThenInclude(x => x.Mitarbeiter)
                    .Include(x => x.Zustaendigkeiten).ThenInclude(x => x.Kontakt).Include(x => x.Zustaendigkeiten).ThenInclude(x => x.Zustaendigkeit)
                    .SingleOrDefault(x => x.ID == RegistrationID.Value));
            // Person is returned even when the registration step was skipped by cancellation or
            // found nothing.
            return Person;
        }

        /// <summary>
        /// The person that InfoPage's emergency information and personnel sheet print: with addresses,
        /// details, nationalities with their country, the health insurance and pension fund, and for a
        /// participant the infos with carer, contact person, court, custody, cost bearers and
        /// accommodation, which Teilnehmer hands on under the names the sheets read.
        /// </summary>
        internal static PersonenBase LoadInfoSheet(QlDataContext db, int PersonID) =>
            db.PersonenBase.AsNoTracking().Include(p => p.Adressen).Include(p => p.Infos.Krankenkasse).Include(p => p.Infos.Rentenanstalt)
                .Include(p => p.Staatsangehörigkeiten).ThenInclude(s => s.Land)
                .Include(p => ((Teilnehmer)p).Zusatzinfos.ZivilrechtlicherBetreuer).Include(p => ((Teilnehmer)p).Zusatzinfos.Bezugsperson)
                .Include(p => ((Teilnehmer)p).Zusatzinfos.Amtsgericht).Include(p => ((Teilnehmer)p).Zusatzinfos.Sorgerecht)
                .Include(p => ((Teilnehmer)p).Zusatzinfos.Unterbringungseinrichtung)
                .Include(p => ((Teilnehmer)p).Zusatzinfos.KostenträgerWerkstatt).Include(p => ((Teilnehmer)p).Zusatzinfos.KostenträgerWohnheim)
                .Single(p => p.ID == PersonID);
	}
}
