/*
 * Shows one stored version of a transaction file as a row. The constructor takes the participant
 * name, the Maßnahme and the status from the tokens of the file name. The form content is read
 * only when LoadData deserializes the version's stream into LbrMessage. The LbrMessage setter
 * raises change notices for every property derived from the form. The carrier, result and
 * execution labels come from XmlEnumAttribute names, with a fallback text for values that have no
 * such name.
 */
using DevExpress.Data.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Raldero.Types.Enums;
using System;
using System.Xml.Serialization;
using Priletra.life.Content.Doku.Leistungserfassung;
using Ql.XRepo.Extra.extra13.LBR;

namespace Priletra.life
{
    public class LbrTransaktionViewModel : Raldero.Components.UI.ViewModelBase
    {
        #region Felder
        private readonly OnlineDirectoryEntryFile File;
        /// <summary>
        /// Supplies the technical data for creator, date and a status already recorded there.
        /// </summary>
        private readonly DokumenteMeta Version;
        private static System.Xml.Serialization.XmlSerializer XmlSerializer;
        #endregion // Felder

        public LbrTransaktionViewModel(OnlineDirectoryEntryFile File, DokumenteMeta Version)
        {
            this.File = File;
            this.Version = Version;
            this.ParseFilename();
        }

        public void Open()
        {
            File.Open(Version);
        }

        private void ParseFilename()
        {
            // The name needs at least four '~' tokens. For "A~B~C~7.xml", TnName is "A, B",
            // Maßnahme is "C" and the status token is "7". Fewer tokens throw.
            var s = File.Bezeichnung.Split('~');
            var na = s[3].Split('.')[0];

            this.TnName = s[0] + ", " + s[1];
            this.Maßnahme = s[2];
            // The status stored in TechDaten takes precedence over anything in the file name.
            if (Version.TechDaten.V5ID != null)
            {
                // Der Status ist bereits in einem vorhergehendem Statuswechsel in den Technischen Daten aktualisiert worden
                Status = (LbrStatus)Version.TechDaten.V5ID.Value;
            }
            else if (!int.TryParse(na, out var ID))
            {
                // Bei einem neuen Dokument, noch keinem Transfer zum MVC, den Status noch nicht gesetzt, es wird der Filename
                // im Token-Part 4 für das Statusmapping herangezogen.
                Status = (LbrStatus)Enum.Parse(typeof(LbrStatus), na);
            }
            else
            {
                // A numeric token is cast straight to LbrStatus, so "7" gives the status with
                // value 7.
                Status = (LbrStatus)ID;
            }
        }

        #region Eigenschaften

        private string _TnName;
        public string TnName { get => _TnName; set => _TnName = value; }

        public string Maßnahme { get; set; }

        public string BenutzerKürzel => Version.TechDaten.ErstelltUser;

        public DateTime Datum => Version.TechDaten.ErstelltDatum;

        public LbrStatus Status { get; set; }


        private LBRFORM _LbrMessage;

        public LBRFORM LbrMessage
        {
            get => _LbrMessage;
            set
            {
                _LbrMessage = value;
                // All derived properties read LbrMessage, so each one is notified whenever the
                // form is replaced.
                Changed(nameof(LbrMessage));
                Changed(nameof(IsDRVBund));
                Changed(nameof(EWBezeichnung));
                Changed(nameof(RVBezeichnung));
                Changed(nameof(DFBezeichnung));
                Changed(nameof(Zeitraum));
            }
        }

        public ZeitraumType Zeitraum
        {
            get
            {
                if (LbrMessage != null)
                {
                    // Both dates have to be in dd.MM.yyyy format, otherwise ParseExact throws.
                    return new ZeitraumType(
                        DateTime.ParseExact(LbrMessage.Msvn, "dd.MM.yyyy", null), 
                        DateTime.ParseExact(LbrMessage.Msbs, "dd.MM.yyyy", null));
                }

                return null;
            }
        }

        /// <summary>
        /// True when there is no form, or when the carrier number is not a defined RV_Träger value.
        /// Otherwise the result depends on IsTrägerDRVBund.
        /// </summary>
        public bool IsDRVBund => LbrMessage == null || !Enum.IsDefined(typeof(LbrSendViewModel.RV_Träger), BRNRADNummer) || LbrSendViewModel.IsTrägerDRVBund((LbrSendViewModel.RV_Träger)BRNRADNummer);

        /// <summary>The carrier's area number, as the schema code (Item02 is 2) and the RV_Träger values give it.</summary>
        private int BRNRADNummer => int.Parse(LbrMessage.BRNRAD.ToString().Substring("Item".Length));

        /// <summary>
        /// An enum value without an XmlEnumAttribute shows its raw value in an "ungültig" text.
        /// With no form loaded the label is empty.
        /// </summary>
        public string EWBezeichnung => LbrMessage != null ? LbrMessage.Ew.GetEnumAttribute<System.Xml.Serialization.XmlEnumAttribute>()?.Name ?? $"Ergebnis ungültig ({LbrMessage.Ew})": string.Empty;

        public string RVBezeichnung => LbrMessage != null ? LbrMessage.BRNRAD.GetEnumAttribute<System.Xml.Serialization.XmlEnumAttribute>()?.Name ?? $"Träger ungültig ({LbrMessage.BRNRAD})" : string.Empty;

        public string DFBezeichnung => LbrMessage != null ? LbrMessage.Df.GetEnumAttribute<System.Xml.Serialization.XmlEnumAttribute>()?.Name ?? $"Leistungsdurchführung ungültig ({LbrMessage.Df})" : string.Empty;        
        
        public TechDatenType TechDaten => Version.TechDaten;

        #endregion // Eigenschaften

        #region Methoden

        internal void LoadData()
        {
            // The serializer is created once and shared by all instances, with LBRFORM as the root
            // element name.
            if (XmlSerializer == null)
            {
                XmlSerializer = new XmlSerializer(typeof(LBRFORM), new XmlRootAttribute("LBRFORM"));
            }

            // Going through the property setter raises the change notices for the derived labels.
            LbrMessage = (LBRFORM)XmlSerializer.Deserialize(File.GetStream(Version));
        }

        private void UpdateMessageDataFromFile()
        {
        }

        /// <summary>
        /// Change tracking is turned off because this row is read-only.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;

        #endregion // Methoden
    }

}
