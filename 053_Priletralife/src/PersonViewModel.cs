using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;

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
                Changed("Person");
               
            }
        }

        /// <summary>
        /// The derived properties read through Person on every get, and only Person raises a change
        /// notification, so bindings to them refresh only if the view re-reads them when Person is
        /// replaced.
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
        /// Participant-only data; any Person that is not a Teilnehmer, or a null Person, yields
        /// null here rather than throwing.
        /// </summary>
        public TeilnehmerInfos Teilnehmerinfos =>Person is Teilnehmer t ? t.Zusatzinfos:null;
        public Schuldaten Schuldaten => Person is Teilnehmer t ? t.Schuldaten : null;
        public MedDat MedDat => Person is Teilnehmer t ? t.MedizinischeDaten : null;
        public IEnumerable<Teilnahmeverlauf> Registrierungen => Person is Teilnehmer t ? t.Registrierungen : null;

        /// <summary>
        /// The selected entry is kept separately from Person, so replacing Person leaves it
        /// pointing at the previous person's registration.
        /// </summary>
        public Teilnahmeverlauf ActRegistration
        {
            get { return _ActRegistration; }
            set
            {
                _ActRegistration = value;
                Changed("ActRegistration");
            }
        }


        protected override bool ChangeTrackingEnabled => false;

	}
}
