/*
 * Property bag holding the fields of an Ablaufplan for printing. Every value is set through its
 * setter after construction; nothing is computed here.
 */
namespace Priletra.life.Content.Ablaufpläne
{
	public class AblaufplanPrintModel
	{
		public AblaufplanPrintModel()
		{
		}

		public int Lehrplantyp { get; set; }

		public string? Anwendungsbereich { get; set; }

		public string? Kategorie { get; set; }

		public string? Bemerkungen { get; set; }

		public string? Berufsbezeichnung { get; set; }

		public string? Bezeichnung { get; set; }
        
        public string? Lernziel { get; set; }

        public string? StellungGesamtausbildung { get; set; }

        public string? Zeitraum { get; set; }
		
		public int? Ausbildungsjahr { get; set; }
    }
}
