using System;
using System.Linq;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf;

/// <summary>
/// Class TeilnehmerMassnahmedatenPageAbschnitteViewModel.
/// Implements the <see cref="Ql.Components.UI.ViewModelBase" />
/// </summary>
/// <see cref="Ql.Components.UI.ViewModelBase" />
public class TeilnehmerMassnahmedatenPageAbschnitteViewModel : ViewModelBase
{

	/// <summary>Gets or sets the database entry.</summary>
	/// <value>The database entry.</value>
	public TeilnahmeverlaufsStufen DbEntry { get; set; }

	/// <summary>
	/// Initializes a new instance of the <see cref="TeilnehmerMassnahmedatenPageAbschnitteViewModel" /> class.
	/// </summary>
	/// <param name="DbEntry">The database entry.</param>
	public TeilnehmerMassnahmedatenPageAbschnitteViewModel(TeilnahmeverlaufsStufen DbEntry) {
		this.DbEntry = DbEntry;
		Refresh();
	}

	/// <summary>Gets or sets the Auftragsstufe.</summary>
	public AuftraegeStufen Auftragsstufe {
		// Auftragsstufe and Standort raise Changed on every set, even when the value is unchanged,
		// while the other setters skip equal values.
		get { return DbEntry?.Auftragsstufe; }
		set {
			if (DbEntry != null) {
				DbEntry.Auftragsstufe = value;
				Changed();
			}
		}
	}

	/// <summary>Gets or sets the Abschnittsname.</summary>
	public string Abschnittsname {
		get {
			// Without an entry the getter returns a visible message instead of null, but the
			// setter ignores writes.
			if (DbEntry == null) return "Abschnittsname konnte nicht geladen werden!";
			return DbEntry.GrundKeineStufe;
		}
		set {
			if (DbEntry != null) {
				if(DbEntry.GrundKeineStufe == value) return;
				DbEntry.GrundKeineStufe = value;
				Changed();
			}
		}
	}

	/// <summary>Gets or sets the status.</summary>
	/// <value>The Realisierungsstatus.</value>
	public int Status {
		get {
			// A missing entry reports status 0.
			if (DbEntry == null) return 0;

			return DbEntry.Status;
		}
		set {
			if (DbEntry != null) {
				if(DbEntry.Status == value) return;

				DbEntry.Status = value;
				Changed();
			}
		}
	}

	/// <summary>Gets or sets a value indicating whether this instance is extern.</summary>
	public bool IstExtern {
		get {
			return DbEntry?.IstExtern ?? false;
		}
		set {
			if (DbEntry != null) {
				if(DbEntry.IstExtern == value) return;
				DbEntry.IstExtern = value;
				Changed();
			}
		}
	}

	/// <summary>Gets or sets a value indicating whether this instance is aktuell.</summary>
	/// <value><c>true</c> if this instance is aktuell; otherwise, <c>false</c>.</value>
	public bool IstAktuell {
		get {
			// Current means: among non-deleted stages whose real start is unset or not after
			// today, prefer one still running (no end or end today or later), then the latest real
			// start, earliest real end, latest planned start, earliest planned end. If none
			// qualifies, the fallback is the earliest real start. Unlike the other members, this
			// one does not guard against a null DbEntry.
			return DbEntry.Registrierung.Qualifizierungsstufen
				.Where(x => !x.TechDaten.Geloescht && (!x.RealerZeitraum.Von.HasValue || x.RealerZeitraum.Von.Value <= DateTime.Now.Date))
				.OrderByDescending(x => !x.RealerZeitraum.Bis.HasValue || x.RealerZeitraum.Bis.Value >= DateTime.Now.Date)
				.ThenByDescending(x => x.RealerZeitraum.Von)
				.ThenBy(x => x.RealerZeitraum.Bis)
				.ThenByDescending(x => x.GeplanterZeitraum.Von)
				.ThenBy(x => x.GeplanterZeitraum.Bis)
				.Take(1)
				.Concat(DbEntry.Registrierung.Qualifizierungsstufen
				.Where(x => !x.TechDaten.Geloescht)
				.OrderBy(x => x.RealerZeitraum.Von)
				.Take(1))
				.FirstOrDefault() == DbEntry;
		}
		// The setter is intentionally empty because the value is always derived from the course's
		// stages.
		set { }
	}

	/// <summary>Gets or sets the Standort.</summary>
	/// <value>The Standort.</value>
	public FirmenAdressen Standort {
		get {
			return DbEntry?.Standort;
		}
		set {
			if (DbEntry != null) {
				DbEntry.Standort = value;
				Changed();
			}
		}
	}

	/// <summary>Gets or sets the realer Zeitraum.</summary>
	/// <value>The realer Zeitraum.</value>
	public ZeitraumType RealerZeitraum {
		get {
			// Without an entry a fresh empty period is returned, so edits to it are not stored
			// anywhere.
			if (DbEntry == null)
				return new ZeitraumType();
			else
				return DbEntry.RealerZeitraum;
		}
		set {
			// A null entry or an equal period leaves both the entry and the change notification
			// untouched.
			if (DbEntry == null || DbEntry.RealerZeitraum == value) return;

			DbEntry.RealerZeitraum = value;
			Changed();
		}
	}

	/// <summary>Gets or sets the geplanter zeitraum.</summary>
	/// <value>The geplanter Zeitraum.</value>
	public ZeitraumType GeplanterZeitraum {
		get {
			if (DbEntry == null)
				return new ZeitraumType();
			else
				return DbEntry.GeplanterZeitraum;
		}
		set {
			if (DbEntry == null || DbEntry.GeplanterZeitraum == value) return;

			DbEntry.GeplanterZeitraum = value;
			Changed();
		}
	}

	/// <summary>Gets or sets the bemerkungen.</summary>
	/// <value>The bemerkungen.</value>
	public string Bemerkungen {
		get {
			if (DbEntry == null) return "Bemerkungen konnten nicht geladen werden!";
			return DbEntry.Bemerkungen;
		}
		set {
			if (DbEntry != null) {
				if(DbEntry.Bemerkungen == value) return;
				DbEntry.Bemerkungen = value;
				Changed();
			}
		}
	}

	/// <summary>Gets or sets the change tracking enabled.</summary>
	/// <value>The change tracking enabled.</value>
	protected override bool ChangeTrackingEnabled => false;
}
