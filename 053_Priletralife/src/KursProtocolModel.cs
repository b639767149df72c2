/*
 * Records the outcome of one data transfer together with the course orders it covered. The full
 * constructor stores the raw values and then derives the XmlIgnore display properties from them.
 * Those properties are left out of XML serialization, so an instance built through the
 * parameterless constructor keeps them unset until the internal methods are called.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Raldero.Components.UI;

namespace Priletra.life
{
    public class KursProtocolModel : ViewModelBase
	{
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

        public KursProtocolModel()
        {
            
        }

        public KursProtocolModel(bool Success, DateTime Datum, string Details, string BenutzerKürzel, int CatalogFileID, KursModel[] Aufträge
            ) : this()
        {
            this.Success = Success;
            this.Datum = Datum;
            this.Details = Details;
            this.BenutzerKürzel = BenutzerKürzel;
            this.CatalogFileID = CatalogFileID;
            this.Aufträge = Aufträge;

            // Both derivations read only the values assigned just above, so they must come after
            // those assignments; their order between themselves does not matter.
            GenerateAufträgeDisplayText();
            ApplyDisplayStatus();
        }

        #region Properties
        
        public bool Success { get; set; }
        public DateTime Datum { get; set; }
        public string Details { get; set; }
        public string BenutzerKürzel { get; set; }
        public int CatalogFileID { get; set; }
        public KursModel[] Aufträge { get; set; }
        #endregion
        #region Konvertierte Properties
        [XmlIgnore] public string StatusIconKey { get; set; }
		[XmlIgnore] public string StatusText { get; set; }
		[XmlIgnore] public OnlineDirectoryEntryFile CatalogFile { get; set; }
		[XmlIgnore] public string AufträgeDisplayText { get; set; }
		#endregion

		#region Methodes
		internal void GenerateAufträgeDisplayText()
		{
			if (Aufträge != null)
			{
				string[] Inhalt = Aufträge.Select(d => d.AuftragAnzeigename).ToArray();
				for (int Index = 0; Index < Inhalt.Length; Index++)
				{
					// Appends to the current text, which is null on first use and concatenates as
					// empty. Orders A, B, C give A, newline, B, newline, C with no trailing break;
					// an empty array leaves the text null.
					AufträgeDisplayText += Inhalt[Index] + (Index < Inhalt.Length - 1 ? Environment.NewLine : string.Empty);
				}
			}
		}

		internal void ApplyDisplayStatus()
		{
			if (Success)
			{
				StatusIconKey = "button-ok-small";
				StatusText = "Datenübertragung erfolgreich";
			}
			else
			{
				StatusIconKey = "button-cancel-small";
				StatusText = "Datenübertragung fehlgeschlagen";
			}
		}
		#endregion
	}
}
