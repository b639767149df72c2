/*
 * Maps one imported column onto an employee record or, for the targets numbered 500 and up, onto
 * the employee's enrolment, a new section of that enrolment, a filter-field entry or a custom
 * page. The import calls GetObject to find or create the entity for the chosen target. SetField
 * then writes the cell text into that entity and reports whether anything changed. Zielart selects
 * the branch in both methods and in ZielInt, Ziele, ZielNr and ZielString, and every other value
 * falls through to the base class. AuftragID decides which enrolment GetTeilnahme picks and which
 * stages a section name can match.
 */
using Raldero.Types.Enums;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Tools;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Reporting;

namespace Priletra.life.Import
{
	/// <summary>
	/// Adds the enrolment, section, filter-field and custom-page targets to the employee field
	/// mapping; the base class still handles every target listed before Auftrag in
	/// FeldZielArtWithAuftrag.
	/// </summary>
	public class TeilnehmerverlaufMaFeldObject : MitarbeiterFeldObject, ISupportsCustomPageImport, ISupportsMerkmalImport
	{
		public override bool IsIgnored
		{
			get { return Zielart == FeldZielArtWithAuftrag.Ignorieren; }
		}

		/// <summary>
		/// Finds the employee's enrolment for AuftragID in three steps: first the in-memory
		/// Registrierungen, then the database with its stages loaded and deleted rows skipped, and
		/// finally a new enrolment. Ordering by Status takes the lowest status when several match.
		/// Because a new enrolment is added to Registrierungen, later calls for the same employee
		/// find it in the first step. The parent must be a Mitarbeiter, or the cast throws.
		/// </summary>
		internal Teilnahmeverlauf GetTeilnahme(QlDataContext db, CommonEntityBase parent)
		{
			var teilnahme = (AuftragID == null
							? ((Mitarbeiter)parent).Registrierungen.Where(t => t.AuftragID == null).OrderBy(t => t.Status).FirstOrDefault()
							: ((Mitarbeiter)parent).Registrierungen.Where(t => t.AuftragID == AuftragID).OrderBy(t => t.Status).FirstOrDefault());

			if (teilnahme == null)
			{
				var MaId = ((Mitarbeiter) parent).ID;
				// An employee not yet saved has no positive ID, so the database lookup is skipped
				// and only the in-memory list counts.
				if (((Mitarbeiter)parent).ID > 0)
					teilnahme = db.Teilnahmeverlauf.Include(x => x.Qualifizierungsstufen).Where(t => t.TeilnehmerID == MaId && t.AuftragID == AuftragID && t.TechDaten.Geloescht == false).OrderBy(t => t.Status).FirstOrDefault();
				if (teilnahme == null)
				{
					// The fallback enrolment starts with status 0 and today's date; its funding
					// period is left empty.
					teilnahme = Managers.TeilnahmeManager.CreateNewTeilnahmeverlauf();
					teilnahme.Status = 0;
					teilnahme.StatusSeit = DateTime.Now;
					teilnahme.Zeitraum = new data.ValueTypeClasses.ZeitraumType {Von = DateTime.Now.Date};
					teilnahme.FoerderZeitraum = new data.ValueTypeClasses.ZeitraumType();

					// Each new enrolment gets one starting stage, located at the active client's
					// first non-deleted address, or none if the client has no such address.
					teilnahme.Qualifizierungsstufen.Add(new TeilnahmeverlaufsStufen
					{
						Status = 0,
						RealerZeitraum = new data.ValueTypeClasses.ZeitraumType { Von = DateTime.Now.Date },
						GrundKeineStufe = "Beschäftigung",
						StandortID = (MainModule.ActMandant.Adressen.Any(x => !x.TechDaten.Geloescht) ? (int?)MainModule.ActMandant.Adressen.Where(x => !x.TechDaten.Geloescht).First().ID : null),
					});

					((Mitarbeiter)parent).Registrierungen.Add(teilnahme);
				}
			}
			return teilnahme;
		}

		/// <summary>
		/// Returns the entity that SetField later receives, chosen by Zielart. Auftrag and Seite
		/// return the enrolment itself. Abschnitt appends a fresh stage on every call, so each
		/// imported row creates a new section that carries the enrolment's current status. Merkmal
		/// returns a new filter-field entry tied to the enrolment.
		/// </summary>
		internal override CommonEntityBase GetObject(QlDataContext db, CommonEntityBase ParentEntity, int? Id = null)
		{
			switch (Zielart)
			{
				case FeldZielArtWithAuftrag.Auftrag:
					return GetTeilnahme(db, ParentEntity);

				case FeldZielArtWithAuftrag.Abschnitt:
				{
					var teilnahme = GetTeilnahme(db, ParentEntity);

					var item = new TeilnahmeverlaufsStufen {Status = teilnahme.Status};

					teilnahme.Qualifizierungsstufen.Add(item);

					return item;
				}
				case FeldZielArtWithAuftrag.Merkmal:
				{
					var teilnahme = GetTeilnahme(db, ParentEntity);
					return new FilterfelderTn { Teilnahmeverlauf = teilnahme };
				}

				case FeldZielArtWithAuftrag.Seite:
				{
					return GetTeilnahme(db, ParentEntity);
				}
			}
			// For base targets the enrolment is still loaded or created when a parent exists, so
			// every imported employee ends up with one before the base class picks its entity.
			if (ParentEntity != null)
				GetTeilnahme(db, ParentEntity);
			return base.GetObject(db, ParentEntity, Id);
		}

		/// <summary>
		/// Gives the selected target in the form the UI binds to: an enum value for Auftrag and
		/// Abschnitt, the filter-field ID for Merkmal, and the page ID string for Seite.
		/// </summary>
		public override object ZielInt
		{
			get
			{
				switch ((FeldZielArtWithAuftrag)_Zielart)
				{
					case FeldZielArtWithAuftrag.Auftrag:
					return (FeldZielAuftrag) Ziel;

					case FeldZielArtWithAuftrag.Abschnitt:
					return (FeldZielAuftragAbschnitt) Ziel;
					
					case FeldZielArtWithAuftrag.Merkmal:
					return FilterFeldID;

					case FeldZielArtWithAuftrag.Seite:
					return CustomPageId;

					default:
					return base.ZielInt;
				}
			}
			set
			{
				switch (Zielart)
				{
					case FeldZielArtWithAuftrag.Auftrag:
						Ziel = (FeldZielAuftrag)value;
						break;
					case FeldZielArtWithAuftrag.Abschnitt:
						Ziel = (FeldZielAuftragAbschnitt)value;
						break;

					case FeldZielArtWithAuftrag.Merkmal:
					// Only the ID of a person filter is accepted. Any other ID leaves FilterFeldID
					// unchanged, while Ziel still switches to the Merkmal kind.
					if (Listings.Filterfelder.Where(f => f.IstPersonenfilter && f.ID == (int)value).Any())
						FilterFeldID = (int) value;
					Ziel = FeldZielArtWithAuftrag.Merkmal;
					break;

					case FeldZielArtWithAuftrag.Seite:
							Ziel = FeldZielArtWithAuftrag.Seite;
						// Setting CustomPageId runs CustomPageIdChanged, which rebuilds
						// CustomTools for the new page.
						CustomPageId = (string)value;
					break;

					default:
						base.ZielInt = value;
						break;
				}
			}
		}

		/// <summary>
		/// A target number is shown only for base targets that are neither ignored nor connectable.
		/// </summary>
		public override bool ZielNrVisible { get { return !IsIgnored && !CanConnect && Zielart != FeldZielArtWithAuftrag.Merkmal && Zielart != FeldZielArtWithAuftrag.Auftrag && Zielart != FeldZielArtWithAuftrag.Seite; } }

		public override int ZielNr
		{
			// For Merkmal the number is the filter-field ID, or 0 while none is chosen. Ignored or
			// connectable fields report 1, and all others report the stored value.
			get { return (Zielart == FeldZielArtWithAuftrag.Merkmal ? (int?)ZielInt ?? 0 : (IsIgnored || CanConnect) ? 1 : _ZielNr); }
			set
			{
				_ZielNr = value;
				Changed("ZielNr");
			}
		}

		public override string ZielArtString
		{
			// For Seite the label is the cached page's internal name, so CustomPageId must already
			// be a key in CustomPagesCache.
			get { return TargetIsCustomPage? FeldObject.CustomPagesCache[CustomPageId].PageInternalName : Zielart.ToString(); }
		}

		public override string ZielString
		{
			get
			{
				switch (Zielart)
				{
					case FeldZielArtWithAuftrag.Merkmal:
						// Shows Feldname, falling back to Bezeichnung, and gives null when no
						// filter field has that ID.
						return Listings.Filterfelder.Where(f => f.ID == FilterFeldID).Select(f => f.Feldname ?? f.Bezeichnung).FirstOrDefault();
					case FeldZielArtWithAuftrag.Seite:
						return ((ToolBase)CustomTool).InternalFieldName;
					default:return Ziel.ToString();
				}
			}
		}

		public FeldZielArtWithAuftrag Zielart
		{
			get { return (FeldZielArtWithAuftrag)_Zielart; }
			// Every property named in TableBoundProperties depends on Zielart, so all of them are
			// refreshed together, and the owning import object re-evaluates its assignment state.
			set { _Zielart = (int)value; RaisePropertiesChanged(TableBoundProperties); Changed("KeyMappingVisibility"); ImportObject?.Changed("Zugeordnet"); }
		}

		/// <summary>
		/// Supplies the choices for the current kind. The enums yield description/value pairs
		/// sorted by text, Merkmal lists only person filters, and Seite lists public pages of the
		/// employee category.
		/// </summary>
		public override IEnumerable Ziele
		{
			get
			{
				switch ((FeldZielArtWithAuftrag)_Zielart)
				{
					case FeldZielArtWithAuftrag.Auftrag:
						return EnumFunctions.GetEnumDiscriptionIntList<FeldZielAuftrag>().OrderBy(x => x.Item1).ToArray();
					case FeldZielArtWithAuftrag.Abschnitt:
						return EnumFunctions.GetEnumDiscriptionIntList<FeldZielAuftragAbschnitt>().OrderBy(x => x.Item1).ToArray();
					case FeldZielArtWithAuftrag.Merkmal:
						return Listings.Filterfelder.Where(f =>f.IstPersonenfilter).Select(f => new WritableTuple<string, int> {Item1 = f.Feldname??f.Bezeichnung, Item2 = f.ID}).OrderBy(x => x.Item1).ToArray();

					case FeldZielArtWithAuftrag.Seite:
					return PageManager.Instance.GetPublicPages(true, DataCategories.Mitarbeiter);

					default:
						return base.Ziele;
				}
			}
		}

		/// <summary>
		/// Property names refreshed when Zielart changes; a new property that depends on Zielart
		/// has to be added here to update in the UI.
		/// </summary>
		internal readonly string[] TableBoundProperties = { "CanConnect", "IsIgnored", "ZielNrVisible",
			"NeedsZiel", "ZielArtString", "ZielArtInt", "Zielart", "Ziele", "TargetIsCustomPage", "TargetIsMerkmal" };

		public int? FilterFeldID { get { return GetValue<int?>(); } set { SetValue(value); } }
		public bool TargetIsMerkmal { get { return Zielart == FeldZielArtWithAuftrag.Merkmal; } }
		public bool TargetIsCustomPage { get { return Zielart == FeldZielArtWithAuftrag.Seite; } }
		public ISupportsImportTool CustomTool { get { return GetValue<ISupportsImportTool>(); } set { SetValue(value); } }
		/// <summary>
		/// Selects the enrolment in GetTeilnahme and limits the stage lookup in SetField; null
		/// means the enrolment with no AuftragID.
		/// </summary>
		public int? AuftragID;

		/// <summary>
		/// Numbering starts at 1 and runs on by one; the descriptions are the texts offered in
		/// Ziele.
		/// </summary>
		public enum FeldZielAuftrag
		{
			[System.ComponentModel.Description("Förderzeitraum (Beginn-Datum)")]FörderZeitraumVon = 1,
			[System.ComponentModel.Description("Förderzeitraum (Ende-Datum)")]FörderZeitraumBis,
			[System.ComponentModel.Description("EMAW aktiv")]emawaktiv,
			[System.ComponentModel.Description("Jobportal aktiv")]jnwaktiv,
			[System.ComponentModel.Description("BAMF aktiv")]bamfaktiv,
			[System.ComponentModel.Description("Status (aktiv/wartend/beendet/abgebrochen/inaktiv)")]Status
		}
		public enum FeldZielAuftragAbschnitt
		{
			/// <summary>
			/// Value 2 is unused, so ZeitraumVon is 3 and the members after it count on from 4 to
			/// 9.
			/// </summary>
			[System.ComponentModel.Description("Status (Aktiv/Inaktiv/Abgebrochen/Beendet/Wartend)")]Status = 1,
			[System.ComponentModel.Description("Zeitraum (Beginn-Datum)")]ZeitraumVon = 3,
			[System.ComponentModel.Description("Zeitraum (Ende-Datum)")]ZeitraumBis,
			[System.ComponentModel.Description("Zeitraum, geplant (Beginn-Datum)")]GeplantZeitraumVon,
			[System.ComponentModel.Description("Zeitraum, geplant (Ende-Datum)")]GeplantZeitraumBis,
			[System.ComponentModel.Description("Abschnitt oder Stufe")]Stufe,
			[System.ComponentModel.Description("Standort")]Standort,
			[System.ComponentModel.Description("Notizen")]Notizen
		}
		/// <summary>
		/// 0 ignores the column, 1 to 12 are the base employee targets (Adresse restarts at 10),
		/// and 500 to 503 are the targets handled in this class.
		/// </summary>
		public enum FeldZielArtWithAuftrag
		{
			[System.ComponentModel.Description("Feld ignorieren")] Ignorieren = 0,
			[System.ComponentModel.Description("Mitarbeiter")] Mitarbeiter=1,
			[System.ComponentModel.Description("Allgemeinbildende Schule")] Schule,
			[System.ComponentModel.Description("Berufliche Schule")] BSchule,
			[System.ComponentModel.Description("Hochschule / Universität")] Uni,
			[System.ComponentModel.Description("Weiterbildung / Qualifikation")] Qualifikation,
			[System.ComponentModel.Description("Ausbildung")] Ausbildung,
			[System.ComponentModel.Description("Beruflicher Werdegang / Tätigkeit")] Tätigkeit,
			[System.ComponentModel.Description("Berufliche Praktika")] Praktika,
			[System.ComponentModel.Description("Adresse")] Adresse = 10,
			[System.ComponentModel.Description("Staatsangehörigkeit")] Staats,
			[System.ComponentModel.Description("Bankverbindung")] Bank,
			[System.ComponentModel.Description("Auftrag")] Auftrag = 500,
			[System.ComponentModel.Description("Neuer Abschnitt")] Abschnitt,
			[System.ComponentModel.Description("Merkmal")] Merkmal,
			[System.ComponentModel.Description("Eigene Seite")] Seite = 503
		}

		public bool CustomPageIsTable { get { return GetValue<bool>(); } set { SetValue(value); } }

		/// <summary>
		/// Tools of the selected custom page, mapped to strings by CreateFlatToolList; null when no
		/// page is selected.
		/// </summary>
		public Dictionary<ISupportsImportTool, string> CustomTools { get { return GetValue<Dictionary<ISupportsImportTool, string>>(); } set { SetValue(value);} }

		public string CustomPageId { get { return GetValue<string>(); } set
		{
			SetValue(value, CustomPageIdChanged);
		} }

		/// <summary>
		/// Clearing the page clears the tool list. Otherwise the page is loaded from PageManager
		/// and its tools are flattened into a new dictionary.
		/// </summary>
		private void CustomPageIdChanged()
		{
			if (CustomPageId == null)
			{
				CustomTools = null;
				return;
			}
			var page = PageManager.Instance.GetCustomPage(CustomPageId);
			var tools = new Dictionary<ISupportsImportTool, string>();
			CreateFlatToolList(tools, page);
			CustomTools = tools;
		}

		/// <summary>
		/// Writes the cell text into the entity returned by GetObject, cast to the type that
		/// matches Zielart, and returns true when the entity changed. Dates, flags and text go
		/// through the shared SetValue(ref, string) helper, and its result becomes the dirty flag.
		/// </summary>
		internal override bool SetField(QlDataContext db, CommonEntityBase Entity, string Value)
		{
			var vc = Value;
			bool isDirty = false;
			switch (Zielart)
			{

				case FeldZielArtWithAuftrag.Auftrag:
				{

					var aufenum = (FeldZielAuftrag)Ziel;
					switch (aufenum)
					{
						case FeldZielAuftrag.FörderZeitraumVon:
							var fvon = (DateTime?)((Teilnahmeverlauf)Entity).FoerderZeitraum.Von;
							isDirty = SetValue(ref fvon, vc);
							((Teilnahmeverlauf)Entity).FoerderZeitraum.Von = fvon;
							break;
						case FeldZielAuftrag.FörderZeitraumBis:
							var fbis = (DateTime?)((Teilnahmeverlauf)Entity).FoerderZeitraum.Bis;
							isDirty = SetValue(ref fbis, vc);
							((Teilnahmeverlauf)Entity).FoerderZeitraum.Bis = fbis;
							break;
						case FeldZielAuftrag.bamfaktiv:
							var bam = ((Teilnahmeverlauf)Entity).BamfAktiv;
							isDirty = SetValue(ref bam, vc);
							((Teilnahmeverlauf)Entity).BamfAktiv = bam;
							break;
						case FeldZielAuftrag.emawaktiv:
							var emaw = ((Teilnahmeverlauf)Entity).EmawAktiv;
							isDirty = SetValue(ref emaw, vc);
							((Teilnahmeverlauf)Entity).EmawAktiv = emaw;
							break;
						case FeldZielAuftrag.jnwaktiv:
							var jnw = ((Teilnahmeverlauf)Entity).JnwAktiv;
							isDirty = SetValue(ref jnw, vc);
							((Teilnahmeverlauf)Entity).JnwAktiv = jnw;
							break;
						// GetObject returns the enrolment itself for this target.
						case FeldZielAuftrag.Status:
							// Every Teilnahmestatus member is scored against the text with
							// likeLev.ComputeDbl, and the member with the lowest score wins, so
							// any text yields some status and none is rejected.
							var best = typeof(Teilnahmestatus).GetEnumValues().OfType<Teilnahmestatus>().OrderBy(s => ImportDataObject.likeLev.ComputeDbl(s.ToString(), vc)).First();
							isDirty = (((Teilnahmeverlauf)Entity).Status != (int)best);
							// The enrolment status is set directly; its start date moves only when
							// the status actually changes.
							if (isDirty)
							{
									((Teilnahmeverlauf)Entity).Status = (int) best;
									((Teilnahmeverlauf)Entity).StatusSeit = DateTime.Now;
							}
						break;
					}
					break;
				}
				case FeldZielArtWithAuftrag.Abschnitt:
				{
					var feabsenum = (FeldZielAuftragAbschnitt)Ziel;
					switch (feabsenum)
					{
						case FeldZielAuftragAbschnitt.Status:
							// Same closest-name choice as for the enrolment, but the section
							// status is assigned whether or not it changed.
							var best = typeof(Teilnahmestatus).GetEnumValues().OfType<Teilnahmestatus>().OrderBy(s => ImportDataObject.likeLev.ComputeDbl(s.ToString(), vc)).First();
							isDirty = (((TeilnahmeverlaufsStufen)Entity).Status != (int)best);
							((TeilnahmeverlaufsStufen)Entity).Status = (int)best;
							// If the section is running at server time (its start is set and
							// already reached, and it has no end or the end is still ahead), its
							// status also becomes the enrolment status, dated from the section
							// start.
							var now = db.ServerTime;
							if (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von != null
							    && ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von <= now
							    && (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis == null
							        || ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis >= now))
							{
									((TeilnahmeverlaufsStufen)Entity).Registrierung.Status = (int)best;
									((TeilnahmeverlaufsStufen)Entity).Registrierung.StatusSeit = ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von ?? DateTime.Now;
							}
							break;
						case FeldZielAuftragAbschnitt.GeplantZeitraumVon:
							var von = (DateTime?)((TeilnahmeverlaufsStufen)Entity).GeplanterZeitraum.Von;
							isDirty = SetValue(ref von, vc);
							((TeilnahmeverlaufsStufen)Entity).GeplanterZeitraum.Von = von;
							break;
						case FeldZielAuftragAbschnitt.GeplantZeitraumBis:
							var bis = (DateTime?)((TeilnahmeverlaufsStufen)Entity).GeplanterZeitraum.Bis;
							isDirty = SetValue(ref bis, vc);
							((TeilnahmeverlaufsStufen)Entity).GeplanterZeitraum.Bis = bis;
							break;
						case FeldZielAuftragAbschnitt.ZeitraumVon:
							var vonr = (DateTime?)((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von;
							isDirty = SetValue(ref vonr, vc);
							((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von = vonr;
							// A section that starts earlier than its enrolment pulls the enrolment
							// start back to match; for example, a section beginning three days
							// before the enrolment moves the enrolment start back those three
							// days. If the enrolment has no start, the lifted comparison is false
							// and nothing moves.
							if (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von < ((TeilnahmeverlaufsStufen)Entity).Registrierung.Zeitraum.Von)
							{
								((TeilnahmeverlaufsStufen)Entity).Registrierung.Zeitraum.Von = ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von;
								isDirty = true;
							}
							// The start just changed, so the running check is repeated, and a
							// running section copies its own existing status to the enrolment.
							var now7 = db.ServerTime;
							if (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von != null
							    && ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von <= now7
							    && (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis == null
							        || ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis >= now7))
							{
									((TeilnahmeverlaufsStufen)Entity).Registrierung.Status = ((TeilnahmeverlaufsStufen)Entity).Status;
									((TeilnahmeverlaufsStufen)Entity).Registrierung.StatusSeit = ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von ?? DateTime.Now;
							}
							break;
						case FeldZielAuftragAbschnitt.ZeitraumBis:
							var bisr = (DateTime?)((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis;
							isDirty = SetValue(ref bisr, vc);
							((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis = bisr;
							// A later section end pushes the enrolment end out to match; an
							// enrolment with no end stays open because the comparison is false.
							if (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis > ((TeilnahmeverlaufsStufen)Entity).Registrierung.Zeitraum.Bis)
							{
								((TeilnahmeverlaufsStufen)Entity).Registrierung.Zeitraum.Bis = ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis;
								isDirty = true;
							}
							// The same running check as above, since a new end can make the
							// section current or stop it being current.
							var now8 = db.ServerTime;
							if (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von != null
							    && ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von <= now8
							    && (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis == null
							        || ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis >= now8))
							{
									((TeilnahmeverlaufsStufen)Entity).Registrierung.Status = ((TeilnahmeverlaufsStufen)Entity).Status;
									((TeilnahmeverlaufsStufen)Entity).Registrierung.StatusSeit = ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von ?? DateTime.Now;
							}
							break;
						case FeldZielAuftragAbschnitt.Stufe:
						{
						// Looks for a non-deleted stage of the same AuftragID whose name or short
						// code equals the text, ignoring case and surrounding spaces.
						var stufe = db.AuftraegeStufen
								.Where(s => s.AuftraegeID == AuftragID && s.TechDaten.Geloescht == false &&
											(s.Bezeichnung.Trim().ToLower() == vc.Trim().ToLower() || s.Kuerzel.Trim().ToLower() == vc.Trim().ToLower()))
								.Select(s => s.ID).Cast<int?>().FirstOrDefault();
						if (stufe != null)
						{
							// A stage counts as changed when none was set or a different one was
							// set.
							isDirty = (((TeilnahmeverlaufsStufen)Entity).AuftraegeStufenID == null || ((TeilnahmeverlaufsStufen)Entity).AuftraegeStufenID != stufe.Value);
							((TeilnahmeverlaufsStufen)Entity).AuftraegeStufenID = stufe;
						}
						else
						{
							// Text that matches no stage is stored as the reason for having no
							// stage.
							var grundka = ((TeilnahmeverlaufsStufen)Entity).GrundKeineStufe;
							isDirty = SetValue(ref grundka, vc);
							((TeilnahmeverlaufsStufen)Entity).GrundKeineStufe = grundka;
						}
						break;
						}
						case FeldZielAuftragAbschnitt.Standort:
						{
							// Blank text clears the location and counts as a change only if one
							// was set.
							if (string.IsNullOrWhiteSpace(vc))
							{
								isDirty = ((TeilnahmeverlaufsStufen)Entity).StandortID != null;
								((TeilnahmeverlaufsStufen)Entity).StandortID = null;
							}
							else
							{
								
								// Searches the current client's non-deleted addresses. An address
								// matches by display name, or when the text contains its city or
								// postcode together with its street or its non-empty post box.
								// Display-name matches are ordered first.
								var standort = db.FirmenAdressen.Where(s => s.FirmaId == IdentityManager.ClientId && s.TechDaten.Geloescht == false &&
																			(s.Anzeigename.Trim().ToLower() == vc.Trim().ToLower() ||
																			((vc.Contains(s.Anschrift.Ort) || vc.Contains(s.Anschrift.Plz))
																			&& (vc.Contains(s.Anschrift.Strasse) || (!string.IsNullOrEmpty(s.Anschrift.Postfach.Trim()) && vc.Contains(s.Anschrift.Postfach)))))
					).OrderBy(s => (s.Anzeigename.Trim().ToLower() == vc.Trim().ToLower()) ? 1 : 2).Select(s => s.ID).Cast<int?>().FirstOrDefault();
								// When no address matches, the existing location stays and no
								// change is reported.
								if (standort != null)
								{
									isDirty = ((TeilnahmeverlaufsStufen)Entity).StandortID == null || ((TeilnahmeverlaufsStufen)Entity).StandortID.Value != standort;
									((TeilnahmeverlaufsStufen)Entity).StandortID = standort;
								}
								else isDirty = false;
							}
							break;
						}
						case FeldZielAuftragAbschnitt.Notizen:
						{
							var bem=((TeilnahmeverlaufsStufen)Entity).Bemerkungen;
							isDirty = SetValue(ref bem, vc);
							((TeilnahmeverlaufsStufen)Entity).Bemerkungen = bem;
							break;
						}
					}
					break;
					}

				case FeldZielArtWithAuftrag.Merkmal:
					
					// Non-blank values are written to the debug log before being stored.
					if (!string.IsNullOrWhiteSpace(vc))
						Raldero.Components.UI.ViewModelBase.Log.Debug(vc);
					((FilterfelderTn) Entity).FilterfeldID = FilterFeldID ?? 0;
					var eintrag=((FilterfelderTn) Entity).Eintrag;
					isDirty = SetValue(ref eintrag, vc);
					((FilterfelderTn) Entity).Eintrag = eintrag;

					break;

				case FeldZielArtWithAuftrag.Seite:
					// Custom-page targets are always reported as changed, and this method writes
					// nothing into the entity for them.
					isDirty = true;
					break;

				default:
					// Base employee targets are handled entirely by the parent class.
					return base.SetField(db, Entity, vc);
			}
			return isDirty;
		}
	}
}
