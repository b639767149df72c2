/*
 * Edits one bank account record (BankkontoType) in a view model. ReadValues copies every field
 * from the record and resets the change tracker, and WriteValues copies back only the fields whose
 * values differ, then resets it again. The record keeps Ausführungsmodalität, Mandatsart and
 * Kontoklasse as integers while the view model exposes them as enums, so each direction casts
 * between the two.
 */
using System;
using Raldero.Components.BaseClasses;
using Raldero.Types.Enums;
using Priletra.cash.fints;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.ViewModels
{
	public class BankkontoTypeViewModel : SingleDataItemViewModel<BankkontoType> {
		public BankkontoTypeViewModel(BankkontoType item) : base(item) { }

		/// <summary>
		/// Nullable, so a record with no value maps to null rather than to the enum's zero member.
		/// </summary>
		public BankverbindungAusführungsmodalität? Ausführungsmodalität {
			get => GetValue<BankverbindungAusführungsmodalität?>();
			set => SetValue(value);
		}

		public string Bankleitzahl {
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string Bemerkungen {
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string GläubigerID {
			get => GetValue<string>();
			set => SetValue(value);
		}

		public ZeitraumType Gültigkeit {
			get => GetValue<ZeitraumType>();
			set => SetValue(value);
		}

		public string IBAN {
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string Inhaber {
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string Institut {
			get => GetValue<string>();
			set => SetValue(value);
		}

		/// <summary>
		/// Not nullable: the record's integer is cast straight to AccountClasses, so any number,
		/// even one with no named member, is carried through unchanged.
		/// </summary>
		public Priletra.cash.fints.AccountClasses Kontoklasse {
			get => GetValue<Priletra.cash.fints.AccountClasses>();
			set => SetValue(value);
		}

		public BankverbindungMandatsart? Mandatsart {
			get => GetValue<BankverbindungMandatsart?>();
			set => SetValue(value);
		}

		public string Nummer {
			get => GetValue<string>();
			set => SetValue(value);
		}

		public bool SepaLastschriftmandat {
			get => GetValue<bool>();
			set => SetValue(value);
		}

		public DateTime? SepaLastschriftmandatDatum {
			get => GetValue<DateTime?>();
			set => SetValue(value);
		}

		public string SWIFT {
			get => GetValue<string>();
			set => SetValue(value);
		}

		public override void ReadValues(BankkontoType item) {
			// item must not be null here.
			Ausführungsmodalität = (BankverbindungAusführungsmodalität?)item.Ausführungsmodalität;
			Bankleitzahl = item.Bankleitzahl;
			Bemerkungen = item.Bemerkungen;
			GläubigerID = item.GläubigerID;
			Gültigkeit = item.Gültigkeit;
			IBAN = item.IBAN;
			Inhaber = item.Inhaber;
			Institut = item.Institut;
			Kontoklasse = (AccountClasses)item.Kontoklasse;
			Mandatsart = (BankverbindungMandatsart?)item.Mandatsart;
			Nummer = item.Nummer;
			SepaLastschriftmandat = item.SepaLastschriftmandat;
			SepaLastschriftmandatDatum = item.SepaLastschriftmandatDatum;
			SWIFT = item.SWIFT;
			// Resetting last makes the freshly loaded values the baseline, so the setter calls
			// above don't count as edits.
			ResetChangeTracker();
		}

		public override void WriteValues(BankkontoType item) {
            // The enum is cast to int? before comparing because object.Equals on a boxed enum and
            // a boxed int is always false; with the cast, 3 matches a stored 3 and null matches
            // null.
            if (!object.Equals(item.Ausführungsmodalität, (int?)Ausführungsmodalität)) {
                item.Ausführungsmodalität = (int?)Ausführungsmodalität;
            }
            if (!object.Equals(item.Bankleitzahl, Bankleitzahl)) {
                item.Bankleitzahl = Bankleitzahl;
            }
            if (!object.Equals(item.Bemerkungen, Bemerkungen)) {
                item.Bemerkungen = Bemerkungen;
            }
            if (!object.Equals(item.GläubigerID, GläubigerID)) {
                item.GläubigerID = GläubigerID;
            }
            // Gültigkeit is a ZeitraumType object; object.Equals checks reference and null first,
            // then uses ZeitraumType's own Equals.
            if (!object.Equals(item.Gültigkeit, Gültigkeit)) {
                item.Gültigkeit = Gültigkeit;
            }
            if (!object.Equals(item.IBAN, IBAN)) {
                item.IBAN = IBAN;
            }
            if (!object.Equals(item.Inhaber, Inhaber)) {
                item.Inhaber = Inhaber;
            }
            if (!object.Equals(item.Institut, Institut)) {
                item.Institut = Institut;
            }
            // Same cast rule as for Ausführungsmodalität, without nullability.
            if (!object.Equals(item.Kontoklasse, (int)Kontoklasse)) {
                item.Kontoklasse = (int)Kontoklasse;
            }
            if (!object.Equals(item.Mandatsart, (int?)Mandatsart)) {
                item.Mandatsart = (int?)Mandatsart;
            }
            if (!object.Equals(item.Nummer, Nummer)) {
                item.Nummer = Nummer;
            }
            if (!object.Equals(item.SepaLastschriftmandat, SepaLastschriftmandat)) {
                item.SepaLastschriftmandat = SepaLastschriftmandat;
            }
            if (!object.Equals(item.SepaLastschriftmandatDatum, SepaLastschriftmandatDatum)) {
                item.SepaLastschriftmandatDatum = SepaLastschriftmandatDatum;
            }
            if (!object.Equals(item.SWIFT, SWIFT)) {
                item.SWIFT = SWIFT;
            }
			// Resetting after the write makes the view model count as unchanged against the
			// updated record.
			ResetChangeTracker();
        }
	}
}
