/*
 * Row model for a contract in the contract list. Each setter raises a change notification for its
 * own property, and the number-related setters also notify the derived display numbers VertragsNrV
 * and Referenz. The recipient data is resolved lazily from the shared InfoMails collection on
 * first access and then cached. Filter field values are formatted through the column definitions
 * of the parent page model set with SetParent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Interfaces = Priletra.life.Reporting.Interfaces;
using Raldero.Components.UI;
using System.Windows;
using Interfaces2 = Priletra.life.data.Interfaces;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    /// <summary>
    /// Model für ListView-Darstellung der Vertrag-Objekte
    /// </summary>
    public class VertragViewModel : ViewModelBase
    {
        /// <summary>
        /// get_FilterFeld reads the column definitions through this parent; without a parent it
        /// returns the raw stored string.
        /// </summary>
        private VerträgePageViewModel Parent;
        public void SetParent(VerträgePageViewModel Parent) => this.Parent = Parent;

        /// <summary>
        /// The versions start at 1, so VertragsNrV has no amendment suffix until a higher version
        /// is set.
        /// </summary>
        private int _VertragVersion = 1;
        private int _RahmenvertragVersion = 1;

        public VertragViewModel()
        {
            
        }


        /// <summary>
        /// ProduktNr is upper-cased, the contract number is padded to three digits, and from
        /// version 2 on "-Ä" plus version minus one is appended. For example, "ab", "100", 7 and
        /// version 3 give "AB-100-007-Ä2". A null ProduktNr throws here.
        /// </summary>
        public string VertragsNrV => ProduktNr.ToUpper() + "-" + Kundennummer + "-" + VertragsNr.ToString("000")+(VertragVersion>1 ? "-Ä"+(VertragVersion-1).ToString() : "");

        /// <summary>
        /// This is the same text without the version suffix, so every version of a contract shares
        /// one reference.
        /// </summary>
        public string Referenz => ProduktNr.ToUpper() + "-" + Kundennummer + "-" + VertragsNr.ToString("000");


        #region Datenfelder

        public int KundeId { get; set; }

        private string _KundenNr;
        public string Kundennummer
        {
            get => _KundenNr;

            set
            {
                _KundenNr = value;
                Changed("Kundennummer");
            }
        }

        /// <summary>
        /// This must be assigned before InfoMail, InfoName or InfoAdresse is read, because GetInfo
        /// enumerates it.
        /// </summary>
        public IEnumerable<MailData> InfoMails;
        public class MailData
        {
            public int VertragVertragsNr { get; set; }
            public int VertragVersion { get; set; }
            public string Mail { get; set; }

            public NameType Name { get; set; }

            public AdressenType Addresse { get; set; }

            public AdressenType KontaktAdresse { get; set; }
        }

        /// <summary>
        /// This takes the first entry matching both contract number and version, then raises
        /// changes for all three info properties.
        /// </summary>
        private void GetInfo()
        {
            // Because a missing match leaves _InfoMail as an empty string rather than null, the
            // lookup runs only once per row.
            if (_InfoMail == null)
            {
                var InfoData = InfoMails.Where(y => y.VertragVertragsNr == _VertragsNr && y.VertragVersion == _VertragVersion).FirstOrDefault();
                _InfoMail = InfoData?.Mail ?? string.Empty;
                _InfoName = InfoData?.Name;
                // The main address is used only when its postal code is set; otherwise the contact
                // address is used, which may be null.
                _InfoAdresse = !string.IsNullOrEmpty(InfoData?.Addresse?.Plz) ? InfoData?.Addresse : InfoData?.KontaktAdresse;
                Changed("InfoMail");
                Changed("InfoName");
                Changed("InfoAdresse");
            }
        }

        private string _InfoMail;
        public string InfoMail
        {
            get
            {
                GetInfo();
                return _InfoMail;
            }
        }

        private NameType _InfoName;
        public NameType InfoName
        {
            get
            {
                GetInfo();
                return _InfoName;
            }
        }
        private AdressenType _InfoAdresse;
        public AdressenType InfoAdresse
        {
            get
            {
                GetInfo();
                return _InfoAdresse;
            }
        }

        /// <summary>
        /// This maps a filter field ID to the stored raw text for this contract.
        /// </summary>
        public Dictionary<int, string> FilterFelderWerte;
        /// <summary>
        /// The grid reaches this through the page's unbound-column handler. With a matching column
        /// definition, the result is the converted stored value, else the default display text,
        /// else the converted default value. Without a matching definition, the raw text is
        /// returned, which may be null.
        /// </summary>
        public object get_FilterFeld(int FeldId)
        {
            string Wert = null;
            FilterFelderWerte?.TryGetValue(FeldId, out Wert);

            var FF = Parent?.Merkmale?.FirstOrDefault(x => x.ID == FeldId);

            if (FF != null)
                return FF.Convert(Wert) ?? FF.StandardWertDisplayText ?? FF.Convert(FF.StandardWert);

            return Wert;
        }

        private int _VertragsNr;
        public int VertragsNr
        {
            get => _VertragsNr;

            set
            {
                // The number is part of both derived display strings, so their notifications are
                // raised as well.
                _VertragsNr = value;
                Changed("VertragsNr");
                Changed("VertragsNrV");
                Changed("Referenz");
            }
        }

        public int VertragVersion
        {
            get => _VertragVersion;

            set
            {
                // Raising VertragsNrV here is needed because the amendment suffix depends on the
                // version.
                _VertragVersion = value;
                Changed("VertragVersion");
                Changed("VertragsNrV");
                Changed("Referenz");
            }
        }

        private bool _IstRahmenvertrag;
        public bool IstRahmenvertrag
        {
            get => _IstRahmenvertrag;

            set
            {
                _IstRahmenvertrag = value;
                Changed("IstRahmenvertrag");
            }
        }


        private int? _RahmenvertragsNr;
        public int? RahmenvertragsNr
        {
            get => _RahmenvertragsNr;

            set
            {
                _RahmenvertragsNr = value;
                Changed("RahmenvertragsNr");
            }
        }

        public int RahmenvertragVersion
        {
            get => _RahmenvertragVersion;

            set
            {
                _RahmenvertragVersion = value;
                Changed("RahmenvertragVersion");
            }
        }

        private string _ProduktNr;
        public string ProduktNr
        {
            get => _ProduktNr;

            set
            {
                // ProduktNr is the prefix of both derived strings, so they are notified together
                // with it.
                _ProduktNr = value;
                Changed("ProduktNr");
                Changed("VertragsNrV");
                Changed("Referenz");
            }
        }

        private string _ProduktBezeichnung;
        public string ProduktBezeichnung
        {
            get => _ProduktBezeichnung;

            set
            {
                _ProduktBezeichnung = value;
                Changed("ProduktBezeichnung");
            }
        }

        private string _KundeAnzeigename;
        public string KundeAnzeigename
        {
            get => _KundeAnzeigename;

            set
            {
                _KundeAnzeigename = value;
                Changed("KundeAnzeigename");
            }
        }

        private string _Kunde;
        public string Kunde
        {
            get => _Kunde;

            set
            {
                _Kunde = value;
                Changed("Kunde");
            }
        }

        private string _Tarifbezeichnung;
        public string Tarifbezeichnung
        {
            get => _Tarifbezeichnung;

            set
            {
                _Tarifbezeichnung = value;
                Changed("Tarifbezeichnung");
            }
        }

        private ZeitraumType _Vertragszeitraum;
        public ZeitraumType Vertragszeitraum
        {
            get => _Vertragszeitraum;

            set
            {
                _Vertragszeitraum = value;
                Changed("Vertragszeitraum");
            }
        }

        private string _Vertragsart;
        public string Vertragsart
        {
            get => _Vertragsart;

            set
            {
                _Vertragsart = value;
                Changed("Vertragsart");
            }
        }

        private TechDatenType _TechDaten;
        public TechDatenType TechDaten
        {
            get => _TechDaten;

            set
            {
                _TechDaten = value;
                Changed("TechDaten");
            }
        }

        private string _Zahlungsbedingung;
        public string Zahlungsbedingung
        {
            get => _Zahlungsbedingung;

            set
            {
                _Zahlungsbedingung = value;
                Changed("Zahlungsbedingung"); 
            }
        }

        private int? _ZahlungsbedingungId;
        public int? ZahlungsbedingungId
        {
            get => _ZahlungsbedingungId;

            set
            {
                _ZahlungsbedingungId = value;
                Changed("ZahlungsbedingungId");
            }
        }



        /// <summary>
        /// These plain fields raise no change notifications, so bound controls do not see later
        /// changes to them.
        /// </summary>
        internal string KundeSteuerNr;
        internal string KundeUstId;
        internal int? Rechnungsform;
        #endregion

        private int _DbCount;
        public int DbCount
        {
            get => _DbCount;

            set
            {
                _DbCount = value;
                Changed("DbCount");
            }

        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
