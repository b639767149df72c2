/*
 * Extends the position view model with text inputs that check account and cost-centre entries
 * against the database before storing them in Konto and Kostenstelle. Both checks use the fiscal
 * year captured when the instance was created. When an entry is missing they ask the user through
 * a modal message, so setting either input can block on a dialog. A subtotal flag is kept as text
 * in Einheit.
 */
using System;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using Priletra.life.ConfigManagement;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Content.Finanzen;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Faktura
{
	public class PositionEditViewModel : PositionViewModel
	{
		/// <summary>
		/// Read once from the BookingManager singleton at construction, so a later change of the
		/// current fiscal year does not reach this instance.
		/// </summary>
		public int WirtschaftsjahrID { get; private set; } = BookingManager.GetInstance().CurrentFiscalYear.ID;

		#region Behaviors

		public System.Windows.Visibility KontextVisibiliy
		{
			get => KontextArt.HasValue.ToVisibility();
		}

		public string KontoInputValue
		{
			set
			{
				// Empty input clears Konto without a check. A rejected or declined entry also sets
				// Konto to null.
				if (!String.IsNullOrEmpty(value)) Konto = ValidateKonto(value);
				else Konto = null;
			}
			get
			{
				// For a null Konto this yields an empty string, as Nullable ToString does.
				return Konto.ToString();
			}
		}

		/// <summary>
		/// Non-numeric text returns null with no message. An undeleted account of the fiscal year
		/// is accepted at once. Otherwise the number must fall into a KontoVon to KontoBis range of
		/// that year's standard chart (4400 passes a 4000 to 4999 range), and then the user decides
		/// whether to keep it. Answering No reaches the final return null.
		/// </summary>
		private int? ValidateKonto(string KontoInput)
		{
			Int32 CurrentKonto;
			if (!Int32.TryParse(KontoInput, out CurrentKonto)) return null;

			WritableTuple<Int32, string> fiscalYearCheck = null;

			using (QlDataContext sdc = ConnectionManager.NewDataContext("ValidateKonto"))
			{
				fiscalYearCheck = sdc.Konten.Where(k => k.WirtschaftsjahrID == WirtschaftsjahrID &&
														k.Konto == CurrentKonto &&
														k.TechDaten.Geloescht == false)
														.OrderBy(k => k.Konto)
														.Take(1)
														.Select(k => new WritableTuple<int, string> { Item1 = k.ID, Item2 = k.Beschriftung })
														.SingleOrDefault();
			}

			if (fiscalYearCheck == null)
			{
				using (QlDataContext sdc = ConnectionManager.NewDataContext("ValidateKonto"))
				{
					var KoRaID = sdc.Wirtschaftsjahre.Where(d => d.ID == WirtschaftsjahrID)
						.Select(d => d.KontenrahmenID)
						.SingleOrDefault();

					var konto = sdc.StandardkontenrahmenKonten.Where(k => k.KontoVon <= CurrentKonto && k.KontoBis >= CurrentKonto && k.KontorahmenID == KoRaID)
								.Select(k => new
								{
									k.Beschriftung,
									k.Kontenzweck,
									k.HFTyp,
									k.FE,
									k.Funktion,
									k.Zusatzfunktion
								})
								.FirstOrDefault();
					if (konto == null)
					{
						Msg.Show("Ungültiges Konto", "Konto ist ungültig", "Das von ihnen gewählte Konto ist im Standardkontenrahmen nicht aufgeführt und somit ungültig.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
						return null;
					}
					else
					{
						if (Msg.Show("Position bearbeiten", "Konto nicht vorhanden", "Das gewählte Konto ist nicht im Kontenrahmen zu finden.<br/><br/>Soll das Konto dennoch beibehalten werden?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.Yes) == MsgResult.Yes)
							return CurrentKonto;
					}
				}
			}
			else
			{
				return CurrentKonto;
			}

			return null;
		}

		public string KostenstelleInputValue
		{
			set
			{
				if (!String.IsNullOrEmpty(value)) Kostenstelle = ValidateKostenstelle(value);
				else Kostenstelle = null;
			}
			get
			{
				return Kostenstelle;
			}
		}

		/// <summary>
		/// Like ValidateKonto, but a missing cost centre only prompts. There is no standard-chart
		/// fallback.
		/// </summary>
		private string ValidateKostenstelle(string Kost)
		{

			string CurrentKostNr = Kost;
			Boolean Exists = false;

			using (QlDataContext sdc = ConnectionManager.NewDataContext("ValidateKostenstelle"))
			{
				Exists = sdc.Kostenstellen.Where(k => k.WirtschaftsjahrID == WirtschaftsjahrID && k.KostNr == CurrentKostNr && k.TechDaten.Geloescht == false)
										  .Any();
			}

			if (!Exists)
			{
				if (Msg.Show("Position bearbeiten", "Kostenstelle nicht vorhanden", "Die gewählte Kostenstelle ist nicht unter den konfigurierten Kostenstellen zu finden.<br/><br/>Soll die Kostenstelle dennoch beibehalten werden?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.Yes) == MsgResult.Yes)
				{
					return CurrentKostNr;
				}
			}
			else
			{
				return CurrentKostNr;
			}

			return null;
		}

		public bool ZwischensummeÜbertragen
		{
			set
			{
				// Writes "True" or "False" into Einheit, replacing any unit text.
				Einheit = value.ToString();
				RaisePropertyChanged("ZwischensummeÜbertragen");
			}
			get
			{
				// Only subtotal rows can report true. Empty or unparsable text gives false.
				if (Art == RechnungspositionArten.Zwischensumme)
				{
					if (String.IsNullOrEmpty(Einheit)) return false;

					Boolean value = false;

					Boolean.TryParse(Einheit, out value);

					return value;
				}
				else
				{
					return false;
				}
			}
		}

		#endregion

		internal void RaiseProductChanged()
		{
			// Refreshes bindings of both text inputs, whose shown values derive from Konto and
			// Kostenstelle.
			RaisePropertiesChanged(nameof(KontoInputValue), nameof(KostenstelleInputValue));
		}
	}
}
