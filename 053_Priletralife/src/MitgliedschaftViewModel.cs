/*
 * Wraps one membership record (a Mitgliedschaften entity), together with the member's person or
 * company and filter-field entries, as a row in a list owned by a MitgliedschaftenViewModel
 * parent. Most properties are read-only projections (name, address, age, payment, bank account),
 * and the few setters write straight into the entity and raise Changed for the dependent
 * properties. The parent supplies Stichtag, BestandslisteVisibility, Zahlungsbedingungen and the
 * edit mode, and FrühereMitgliedschaften must be assigned from outside. The payer (Kostenträger)
 * is either a person or a company, tracked by two flags that the setters keep mutually exclusive.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.cleverReach;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Priletra.life
{
	public class MitgliedschaftViewModel : ViewModelBase, ICleverReachReceiver
	{
		private MitgliedschaftenViewModel _Parent;
		private Mitgliedschaften _DbEntryMitgliedschaft;
		/// <summary>
		/// Name fields are read from this separately assigned person, while the address and bank
		/// properties go through the entity's own MitgliedPerson/MitgliedFirma navigations.
		/// </summary>
		private PersonenBase _DbEntryMitgliedPerson;
		private FirmenBase _DbEntryMitgliedFirma;
		/// <summary>
		/// Searched by Ausweisnummer for the card-ID entry.
		/// </summary>
		private List<FilterfelderMitgliedschaften> _DbEntryFilterfelderMitgliedschaften;

		/// <summary>
		/// Backing flags that remember the chosen payer kind even before a payer ID is set; the
		/// getters below recompute them from the entity's IDs.
		/// </summary>
		private bool _KostenträgerIsMitglied;
		private bool _KostenträgerIsKontakt;

		#region changes
		/// <summary>
		/// Change flags are only stored and notified here; no other member of this class reads
		/// them.
		/// </summary>
		private bool _ChangedIstAktiv;
		private bool _ChangedMitgliedschaftsart;
		private bool _ChangedZeitraumVon;
		private bool _ChangedZeitraumBis;
		private bool _ChangedBeitragsmerkmal;
		private bool _ChangedZusatzbeitrag;
		private bool _ChangedZahlungsbedingungen;
		private bool _ChangedKostenträger;
		private bool _ChangedBemerkungen;
		#endregion

		public MitgliedschaftViewModel() : base() { }

		/// <summary>
		/// With CreateVirtualDbValues false, DbEntryMitgliedschaft stays null: getters then return
		/// null, "", false or Undefiniert, and setters that write into the entity need it to be set
		/// first.
		/// </summary>
		public MitgliedschaftViewModel(MitgliedschaftenViewModel Parent, bool CreateVirtualDbValues)
			: this(Parent)
		{
			if (CreateVirtualDbValues)
			{
				// Neuer Datensatz wird hier bereits im ViewModel angelegt; er kommt dann gleich in der Liste, muss aber noch gespeichert werden, wenn der EditWindow gespeichert wird
				DbEntryMitgliedschaft = new Mitgliedschaften();
			}
		}

		public MitgliedschaftViewModel(MitgliedschaftenViewModel Parent)
			: this()
		{
			this.Parent = Parent;
		}

		public MitgliedschaftenViewModel Parent
		{
			get { return _Parent; }
			set { _Parent = value; Changed(nameof(Parent)); }
		}

		/// <summary>
		/// TechDaten is derived from the entity, so it is notified together with it.
		/// </summary>
		public Mitgliedschaften DbEntryMitgliedschaft
		{
			get => _DbEntryMitgliedschaft;
			set
			{
				_DbEntryMitgliedschaft = value;
				Changed(nameof(DbEntryMitgliedschaft));
				Changed(nameof(TechDaten));
			}
		}

		public PersonenBase DbEntryMitgliedPerson
		{
			get => _DbEntryMitgliedPerson;
			set
			{
				_DbEntryMitgliedPerson = value;
				Changed(nameof(DbEntryMitgliedPerson));
			}
		}

		public FirmenBase DbEntryMitgliedFirma
		{
			get => _DbEntryMitgliedFirma;
			set
			{
				_DbEntryMitgliedFirma = value;
				Changed(nameof(DbEntryMitgliedFirma));
			}
		}

		public List<FilterfelderMitgliedschaften> DbEntryFilterfelderMitgliedschaften
		{
			get => _DbEntryFilterfelderMitgliedschaften;
			set
			{
				_DbEntryFilterfelderMitgliedschaften = value;
				Changed(nameof(DbEntryFilterfelderMitgliedschaften));
			}
		}

		/// <summary>
		/// Yields the visibility for true only when the parent page's edit window is in Edit mode;
		/// a missing parent or page compares as false.
		/// </summary>
		public Visibility EditModeVisibility => (Parent?._ParentPage?.EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Edit).ToVisibility();

		public int? Id => DbEntryMitgliedschaft?.ID;

		/// <summary>
		/// A person takes precedence over a company; the person's name is formatted as first name
		/// followed by last name.
		/// </summary>
		public string Name
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return null;
				if (DbEntryMitgliedPerson != null)
					return DbEntryMitgliedPerson.Name.ToString(NameType.NameFormat.VornameNachname);
				if (DbEntryMitgliedFirma != null) return DbEntryMitgliedFirma.Anzeigename;
				else return null;
			}
		}

		public string Firmenname
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return null;
				// Name1 and Name2 are joined with a line break by ConcatString.
				if (DbEntryMitgliedFirma != null) return DbEntryMitgliedFirma.Firmenname.Name1.ConcatString(DbEntryMitgliedFirma.Firmenname.Name2, Environment.NewLine);
				else return null;
			}
		}

		public string Nachname
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return null;
				if (DbEntryMitgliedPerson != null) return DbEntryMitgliedPerson.Name.Nachname;
				else return null;
			}
		}

		public string Vorname
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return null;
				if (DbEntryMitgliedPerson != null) return DbEntryMitgliedPerson.Name.Vorname;
				else return null;
			}
		}

		public string Anrede
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return null;
				if (DbEntryMitgliedPerson != null) return DbEntryMitgliedPerson.Name.Anrede;
				else return null;
			}
		}

		public string Titel
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return null;
				if (DbEntryMitgliedPerson != null) return DbEntryMitgliedPerson.Name.Titel;
				else return null;
			}
		}

		public DateTime? Geburtsdatum
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return null;
				if (DbEntryMitgliedPerson != null) return DbEntryMitgliedPerson.Geburtsdatum;
				else return null;
			}
		}

		public int? Geburtsjahr
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return null;
				if (DbEntryMitgliedPerson != null)
					if (DbEntryMitgliedPerson.Geburtsdatum.HasValue)
						return DbEntryMitgliedPerson.Geburtsdatum.Value.Year;
				return null;
			}
		}

		/// <summary>
		/// With the inventory list visible, the age is computed at the parent's Stichtag; otherwise
		/// the parameterless Alter overload is used.
		/// </summary>
		public int? Alter
		{
			get
			{
				if (DbEntryMitgliedschaft == null || Parent == null) return null;
				if (DbEntryMitgliedPerson != null && Parent.BestandslisteVisibility == Visibility.Visible)
					return DbEntryMitgliedPerson.Alter(Parent.Stichtag);
				else if (DbEntryMitgliedPerson != null)
					return DbEntryMitgliedPerson.Alter();
				else return null;
			}
		}

		/// <summary>
		/// Sums the membership durations of the current period and all valid earlier periods; an
		/// open Bis counts up to Stichtag or today. Example: if PersonenBase.Alter yields whole
		/// years, an open current period begun 10 years before the end date plus an earlier closed
		/// period of 3 years gives 13.
		/// </summary>
		public int? Vereinsalter
		{
			get
			{
				if (DbEntryMitgliedschaft?.Zeitraum?.Von == null || Parent == null) return null;

				// Stichtag / Heute
				DateTime endDate;
				if (Parent.BestandslisteVisibility == Visibility.Visible)
					endDate = Parent.Stichtag;
				else
					endDate = DateTime.Now.Date;

				//// Zeiträume sammeln: alle früheren Mitgliedschaften + aktuelle Mitgliedschaft
				var zeitraeume = FrühereMitgliedschaften?
					.Where(p => p.Zeitraum.IsValidTimespan)
					.Select(x => x.Zeitraum)
					.ToArray();

				//// Wenn es keine Zeiträume gibt, gibt es kein Alter
				int? GesamtAlter = null;
				// A null FrühereMitgliedschaften yields null even when the current period has a
				// start; an empty array still returns the current period's duration.
				if (zeitraeume != null)
				{
					// Anfang: Alter aus aktuellem DB-Eintrag
					GesamtAlter = PersonenBase.Alter(DbEntryMitgliedschaft.Zeitraum.Bis ?? endDate, DbEntryMitgliedschaft.Zeitraum.Von.Value);

					// Und dann die Gesamt-Alters-Summe aller früheren Zeiträume
					foreach (var zr in zeitraeume)
					{
						GesamtAlter = GesamtAlter + PersonenBase.Alter(zr.Bis ?? endDate, zr.Von.Value);
					}
				}
				return GesamtAlter;
			}
		}

		/// <summary>
		/// Maps the stored int to 'X', 'M' or 'F'; any other value, or no person, gives null.
		/// </summary>
		public char? Geschlecht
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return null;
				if (DbEntryMitgliedPerson != null)
					switch (DbEntryMitgliedPerson.Geschlecht)
					{
						case (int)Raldero.Types.Enums.Geschlecht.Divers:
							return 'X';
						case (int)Raldero.Types.Enums.Geschlecht.Männlich:
							return 'M';
						case (int)Raldero.Types.Enums.Geschlecht.Weiblich:
							return 'F';
					}
				return null;
			}
		}

		public Mitgliedschaftsarten Mitgliedschaftsart
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return Mitgliedschaftsarten.Undefiniert;
				return (Mitgliedschaftsarten)DbEntryMitgliedschaft.Mitgliedschaftsart;
			}
			set
			{
				// Requires a non-null entity; the display text is notified as well because it
				// derives from the same value.
				DbEntryMitgliedschaft.Mitgliedschaftsart = (int)value;
				Changed(nameof(Mitgliedschaftsart));
				Changed(nameof(MitgliedschaftsartText));
			}
		}

		public string MitgliedschaftsartText
		{
			get
			{
				// "???" marks a missing entity; otherwise the ShortName of the enum member's
				// Display2Attribute is shown.
				return DbEntryMitgliedschaft == null
					? "???"
					: EnumHelper.GetAttribute<Display2Attribute>((Mitgliedschaftsarten)DbEntryMitgliedschaft.Mitgliedschaftsart).ShortName;
			}
		}

		public string Zahlweise
		{
			get
			{
				// Distinguishes a missing entity (null) from an entity without a payment condition
				// ("keine hinterlegt").
				if (DbEntryMitgliedschaft == null)
					return null;
				else
					if (DbEntryMitgliedschaft.Zahlungsbedingung == null)
					return "keine hinterlegt";
				else
					return DbEntryMitgliedschaft.Zahlungsbedingung.Bezeichnung;
			}
		}

		/// <summary>
		/// Uses the entity's navigation objects, person before company, and takes only the first
		/// address; every address property calls this again.
		/// </summary>
		private AdressenBase GetAdresse()
		{
			if (DbEntryMitgliedschaft == null) return null;
			if (DbEntryMitgliedschaft.MitgliedPerson != null) return DbEntryMitgliedschaft.MitgliedPerson.Adressen.FirstOrDefault();
			if (DbEntryMitgliedschaft.MitgliedFirma != null) return DbEntryMitgliedschaft.MitgliedFirma.Adressen.FirstOrDefault();
			return null;
		}

		public int? AdresseId => GetAdresse()?.ID;

		public string Straße
		{
			get
			{
				var A = GetAdresse();
				// Address-derived properties return "" rather than null when there is no address,
				// unlike the name properties.
				return (A == null ? "" : A.Anschrift.Strasse);
			}
		}

		public string Plz
		{
			get
			{
				var A = GetAdresse();
				return (A == null ? "" : A.Anschrift.Plz);
			}
		}

		public string Ort
		{
			get
			{
				var A = GetAdresse();
				return (A == null ? "" : A.Anschrift.Ort);
			}
		}

		public string Telefon
		{
			get
			{
				var A = GetAdresse();
				return (A == null ? "" : A.Kommunikation.Telefon1);
			}
		}

		public string Mobiltelefon
		{
			get
			{
				var A = GetAdresse();
				return (A == null ? "" : A.Kommunikation.Mobil1);
			}
		}

		public string EMail
		{
			get
			{
				var A = GetAdresse();
				return (A == null ? "" : A.Kommunikation.EMail1);
			}
		}

		public RechnungenZahlungsbedingungen Zahlungsbedingung
		{
			get
			{
				if (DbEntryMitgliedschaft == null || Parent == null) return null;
				// Resolved by ID against the parent's list, so an ID missing from that list shows
				// as null; the setter stores only the ID, and null clears it.
				return Parent.Zahlungsbedingungen.Where(y => y.ID == DbEntryMitgliedschaft.ZahlungsbedingungID).FirstOrDefault();
			}
			set
			{
				DbEntryMitgliedschaft.ZahlungsbedingungID = value?.ID;
				Changed(nameof(Zahlungsbedingung));
			}
		}

		public bool Zusatzbeitrag
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return false;
				return DbEntryMitgliedschaft.Zusatzbeitrag;
			}
		}

		public double? ZusatzbeitragFaktor
		{
			get
			{
				// Factor and reason are hidden (null) whenever Zusatzbeitrag is false, even if the
				// entity still holds values.
				if (!Zusatzbeitrag) return null;
				return DbEntryMitgliedschaft.ZusatzbeitragFaktor;
			}
		}

		public string ZusatzbeitragGrund
		{
			get
			{
				if (!Zusatzbeitrag) return null;
				return DbEntryMitgliedschaft.ZusatzbeitragBemerkung;
			}
		}

		public int? Mitgliedschaftnummer => DbEntryMitgliedschaft?.ID;

		public int? Kostenträger
		{
			get
			{
				// The same int is read as a person ID or a company ID depending on
				// KostenträgerIsMitglied.
				if (KostenträgerIsMitglied)
					return DbEntryMitgliedschaft?.KostenträgerPersonID;
				else
					return DbEntryMitgliedschaft?.KostenträgerFirmaID;
			}
			set
			{
				// Writing one ID clears the other, so at most one payer ID is set at a time.
				if (KostenträgerIsMitglied)
				{
					DbEntryMitgliedschaft.KostenträgerPersonID = value;
					DbEntryMitgliedschaft.KostenträgerFirmaID = null;
				}
				else
				{
					DbEntryMitgliedschaft.KostenträgerFirmaID = value;
					DbEntryMitgliedschaft.KostenträgerPersonID = null;
				}
				Changed(nameof(Kostenträger));
				Changed(nameof(HasKostenträger));
				Changed(nameof(HasNoKostenträger));
				Changed(nameof(KostenträgerName));
			}
		}

		public bool HasKostenträger => Kostenträger != null;

		public bool HasNoKostenträger => !HasKostenträger;

		public string KostenträgerName
		{
			get
			{
				if (HasKostenträger)
				{
					if (!KostenträgerIsMitglied)
						return DbEntryMitgliedschaft.KostenträgerFirma?.ToName(NameType.NameFormat.FirmaName) + " (Kt)";
					else
						return DbEntryMitgliedschaft.KostenträgerPerson?.ToName(NameType.NameFormat.VornameNachname) + " (Mg)";
				}
				else return null;
			}
		}

		/// <summary>
		/// Wird so berechnet: Ist die Person gesetzt, können wir auf Tabindex = 0 rechnen
		/// </summary>
		public bool KostenträgerIsMitglied
		{
			get
			{
				// Sticky: once true, the flag stays true until the setter turns it off; without an
				// entity it is reset to false.
				_KostenträgerIsMitglied = DbEntryMitgliedschaft != null && (DbEntryMitgliedschaft.KostenträgerPersonID != null || _KostenträgerIsMitglied);
				return _KostenträgerIsMitglied;
			}
			set
			{
				_KostenträgerIsMitglied = value;
				// false clears the person payer; true clears the company payer and forces the
				// Kontakt flag off, which needs a non-null entity. Setting false does not turn the
				// other flag on.
				if (!value && DbEntryMitgliedschaft != null)
				{
					DbEntryMitgliedschaft.KostenträgerPersonID = null;
					DbEntryMitgliedschaft.KostenträgerPerson = null;
				}
				else
				{
					if (value)
					{
						DbEntryMitgliedschaft.KostenträgerFirmaID = null;
						DbEntryMitgliedschaft.KostenträgerFirma = null;
						_KostenträgerIsMitglied = true;
						_KostenträgerIsKontakt = false;
					}
				}
				Changed(nameof(KostenträgerIsMitglied));
				Changed(nameof(KostenträgerIsKontakt));
				Changed(nameof(KostenträgerContentMode));
			}
		}

		public bool KostenträgerIsKontakt
		{
			get
			{
				// Mirror of KostenträgerIsMitglied for a company payer, with the same sticky
				// behaviour.
				_KostenträgerIsKontakt = DbEntryMitgliedschaft != null && (DbEntryMitgliedschaft.KostenträgerFirmaID != null || _KostenträgerIsKontakt);
				return _KostenträgerIsKontakt;
			}
			set
			{
				_KostenträgerIsKontakt = value;
				// false clears the company payer; true clears the person payer and forces the
				// Mitglied flag off, again needing an entity.
				if (!value && DbEntryMitgliedschaft != null)
				{
					DbEntryMitgliedschaft.KostenträgerFirmaID = null;
					DbEntryMitgliedschaft.KostenträgerFirma = null;
				}
				else
				{
					if (value)
					{
						DbEntryMitgliedschaft.KostenträgerPersonID = null;
						DbEntryMitgliedschaft.KostenträgerPerson = null;
						_KostenträgerIsKontakt = true;
						_KostenträgerIsMitglied = false;
					}
				}
				Changed(nameof(KostenträgerIsKontakt));
				Changed(nameof(KostenträgerIsMitglied));
				Changed(nameof(KostenträgerContentMode));
			}
		}

		public TextboxWithChoosing.ContentModes KostenträgerContentMode
		{
			get
			{
				// Anything other than a person payer, including no choice at all, selects contact
				// mode.
				if (!KostenträgerIsMitglied)
					return TextboxWithChoosing.ContentModes.Kontakt;
				else
					return TextboxWithChoosing.ContentModes.Mitglieder;
			}
		}

		public Bankverbindungen Bankverbindung
		{
			get
			{
				if (DbEntryMitgliedschaft == null) return null;

				IEnumerable<Bankverbindungen> Bv;
				// Source order: the payer (person or company per flag), else the member person,
				// else the member company.
				if (HasKostenträger)
					if (KostenträgerIsMitglied)
						Bv = DbEntryMitgliedschaft.KostenträgerPerson.Bankverbindungen;
					else
						Bv = DbEntryMitgliedschaft.KostenträgerFirma.Bankverbindungen;
				else
					if (DbEntryMitgliedschaft.MitgliedPerson != null)
					Bv = DbEntryMitgliedschaft.MitgliedPerson.Bankverbindungen;
				else
					if (DbEntryMitgliedschaft.MitgliedFirma != null)
					Bv = DbEntryMitgliedschaft.MitgliedFirma.Bankverbindungen;
				else
					return null;

				if (Bv == null) return null;
				// Picks the first account whose NutzungsartID, read as flags, includes Einzug;
				// e.g. a value combining Einzug with another flag still matches.
				return Bv.FirstOrDefault(x => x.NutzungsartID != null && ((BankverbindungNutzungsart)x.NutzungsartID).HasFlag(BankverbindungNutzungsart.Einzug));
			}
		}

		public string Ausweisnummer
		{
			get
			{
				// Matches entries whose filter field, looked up by ID in the global listing, is
				// named "KartenID"; SingleOrDefault throws if two listing entries share an ID.
				return DbEntryFilterfelderMitgliedschaften?.FirstOrDefault(x => Enumerations.Listings.Filterfelder.SingleOrDefault(y => y.ID == x.FilterfeldID)?.Feldname == "KartenID")?.Eintrag;
			}
		}

		public TechDatenType TechDaten => DbEntryMitgliedschaft?.TechDaten;

		#region changes
		public bool ChangedIstAktiv
		{
			get { return _ChangedIstAktiv; }
			set { _ChangedIstAktiv = value; Changed(nameof(ChangedIstAktiv)); }
		}

		public bool ChangedMitgliedschaftsart
		{
			get { return _ChangedMitgliedschaftsart; }
			set { _ChangedMitgliedschaftsart = value; Changed(nameof(ChangedMitgliedschaftsart)); }
		}

		public bool ChangedZeitraumVon
		{
			get { return _ChangedZeitraumVon; }
			set { _ChangedZeitraumVon = value; Changed(nameof(ChangedZeitraumVon)); }
		}

		public bool ChangedZeitraumBis
		{
			get { return _ChangedZeitraumBis; }
			set { _ChangedZeitraumBis = value; Changed(nameof(ChangedZeitraumBis)); }
		}

		public bool ChangedBeitragsmerkmal
		{
			get { return _ChangedBeitragsmerkmal; }
			set { _ChangedBeitragsmerkmal = value; Changed(nameof(ChangedBeitragsmerkmal)); }
		}

		public bool ChangedZusatzbeitrag
		{
			get { return _ChangedZusatzbeitrag; }
			set { _ChangedZusatzbeitrag = value; Changed(nameof(ChangedZusatzbeitrag)); }
		}

		public bool ChangedZahlungsbedingungen
		{
			get { return _ChangedZahlungsbedingungen; }
			set { _ChangedZahlungsbedingungen = value; Changed(nameof(ChangedZahlungsbedingungen)); }
		}

		public bool ChangedKostenträger
		{
			get { return _ChangedKostenträger; }
			set { _ChangedKostenträger = value; Changed(nameof(ChangedKostenträger)); }
		}

		public bool ChangedBemerkungen
		{
			get { return _ChangedBemerkungen; }
			set { _ChangedBemerkungen = value; Changed(nameof(ChangedBemerkungen)); }
		}
		#endregion

		#region cleverReach
		/// <summary>
		/// Maps this row onto the cleverReach receiver fields; customer number and VNr are both the
		/// membership ID, and a null ID becomes "".
		/// </summary>
		public string Firstname => Vorname;
		public string Lastname => Nachname;
		public string Salutation => Anrede;
		public string Title => Titel;
		public string Zip => Plz;
		public string City => Ort;
		public string Company => Firmenname;
		public string Kundennummer => Mitgliedschaftnummer.ToString();
		public string VNr => Mitgliedschaftnummer.ToString();

		/// <summary>
		/// EMail returns "" without an address, so this yields "" and not null.
		/// </summary>
		public string EmailAddress => EMail?.Trim()?.ToLower();
		#endregion


		/// <summary>
		/// Enthält: ToString() der Mitgliedschaftsart, Zeitraum
		/// </summary>
		public Mitgliedschaften[] FrühereMitgliedschaften { get; set; }

		/// <summary>
		/// One line per earlier membership as "ShortName: Zeitraum"; a null array gives an empty
		/// string.
		/// </summary>
		public string FrühereMitgliedschaftenText
		{
			get
			{
				return string.Join(Environment.NewLine, FrühereMitgliedschaften?.Select(x => EnumHelper.GetAttribute<Display2Attribute>((Mitgliedschaftsarten)x.Mitgliedschaftsart).ShortName + ": " + x.Zeitraum.ToString()) ?? Enumerable.Empty<string>());
			}
		}

		/// <summary>
		/// Earliest start among earlier memberships and the current one; a current period without a
		/// start counts as today. Needs FrühereMitgliedschaften and the entity to be non-null.
		/// </summary>
		public DateTime Vereinseintritt =>
			new[] { FrühereMitgliedschaften.Where(y => y.Zeitraum.Von != null).Select(d => d.Zeitraum.Von.Value), new[] { DbEntryMitgliedschaft.Zeitraum.Von ?? DateTime.Now.Date } }.SelectMany(k => k).Min();

		/// <summary>
		/// Overridden to return false for this view model.
		/// </summary>
		protected override bool ChangeTrackingEnabled { get => false; }
	}
}
