/*
 * Turns one participation record and its order into a view model. The constructor copies the ID,
 * status, periods and audit data, and builds ordered section models. A command restores a deleted
 * participation through the manager after the user confirms.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Priletra.life.Managers;

using Raldero.Components.Commands;
using Raldero.Components.Dialogs;

using System.Linq;

using Teilnahmestatus = Raldero.Types.Enums.Teilnahmestatus;

namespace Priletra.life.Content.Personen.Teilnahme.Models
{
	public class TeilnahmeModel
	{
		public TeilnahmeModel(Teilnahmeverlauf tn, Auftraege auftrag, TeilnahmeverlaufsStufen[] abschnitte)
		{
			this.RestoreCommand = new RelayCommand(this.RestoreExecuted);
			this.Id = tn.ID;
			this.AuftragAnzeigename = auftrag?.Anzeigename;
			this.AuftragTechDaten = auftrag?.TechDaten;
			this.TechDaten = tn.TechDaten;
			this.Status = (Teilnahmestatus) tn.Status;
			this.Förderzeitraum = tn.FoerderZeitraum;
			this.Zeitraum = tn.Zeitraum;

			// Sections are built only when both the sections and the order are given; otherwise
			// Abschnitte stays null. Each section gets the order stage whose ID matches its
			// AuftraegeStufenID, or null when it has none.
			if (abschnitte != null && auftrag != null)
				this.Abschnitte = TeilnahmeManager.OrderAbschnitte(abschnitte).Select(x => new TeilnahmeAbschnittModel(x, auftrag, x.AuftraegeStufenID.HasValue ? auftrag.Stufen.SingleOrDefault(s => x.AuftraegeStufenID == s.ID) : null)).ToArray();
        }

        private void RestoreExecuted(object o)
        {
            // The restore runs only on a Yes answer. The prompt names who deleted the
            // participation and when, taken from TechDaten.
            if (Msg.Show("Tn-Manager", "Wiederherstellung", $"Die Teilnahme '{this.AuftragAnzeigename}' wurde von '{this.TechDaten.GeloeschtUser}' am {this.TechDaten.GeloeschtDatum} gelöscht.<br/>Soll sie jetzt wiederhergestellt werden?<br/><br/>Wenn beim Löschen dieser Teilnahme die EMAW-Nachrichten wieder freigegeben worden sind, müssen diese nach der Wiederherstellung angepasst bzw. neu zugewiesen werden.", MsgButtons.YesNo, MsgIcons.Questionmark) == MsgResult.Yes)
            {
                TeilnahmeManager.RestoreTn(this.Id);
            }
        }

        public RelayCommand RestoreCommand { get; private set; }

        public TeilnahmeAbschnittModel[] Abschnitte { get; set; }

		public ZeitraumType Zeitraum { get; set; }

		public ZeitraumType Förderzeitraum { get; set; }

		public Teilnahmestatus Status { get; set; }

		public TechDatenType TechDaten { get; set; }

		public TechDatenType AuftragTechDaten { get; set; }

		public string AuftragAnzeigename { get; set; }

		public int Id { get; set; }
	}
}
