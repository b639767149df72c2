using Raldero.Types;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
	/// <summary>
	/// Wraps a profile template and exposes its rating scale; not a root token, so it must be
	/// reached from another token.
	/// </summary>
	[TokenDatatype("SSA-Profil", "SSA-Profile")]
	[TokenDescription("Hiermit können Daten zu Stärken-Schwächenanalyse-Profil abgerufen werden.")]
	public class ProfilingProfilToken : EntityTokenBase<ProfilingVorlagen>
	{
		public ProfilingProfilToken()
			: base()
		{ }

		public ProfilingProfilToken(Tokenizer Tokenizer)
			: base(Tokenizer, null)
		{ }

		public ProfilingProfilToken(Tokenizer tokenizer, ProfilingVorlagen Data)
			: base(tokenizer, Data)
		{ }

		/// <summary>
		/// Der Name des Platzhalters an dem durchsuchbar ist.
		/// </summary>
		[DontShowInReport]
		public override string PrimaryTokenname
		{
			get
			{
				return "ProfilingProfil";
			}
		}

		/// <summary>
		/// Der Primäre Schlüssel des Typs.
		/// </summary>
		[DontShowInReport]
		public override ReferenceType PrimaryKeyType
		{
			get
			{
				return ReferenceType.None;
			}
		}

		[DontShowInReport]
		public override bool SupportsLoadData => false;

		[DontShowInReport]
		public override bool IsRootToken => false;

		#region Tokenstruktur

		public override ZahlToken<int> Id
		{
			get
			{
				// Reads Entry without a null check, so an empty token throws here rather than
				// rendering empty.
				return new ZahlToken<int>(Entry.ID);
			}
		}

		public override TechDatenToken DsInfo
		{
			get
			{
				return new TechDatenToken(Entry.TechDaten);
			}
		}

		/// <summary>
		/// Beinhaltet den Namen des Formulars.
		/// </summary>
		[TokenDescription("Beinhaltet den Namen des Formulars.")]
		public TextToken Bezeichnung
		{
			get
			{
				return new TextToken(Entry?.Bezeichnung);
			}
		}

		/// <summary>
		/// Gibt an, ob bei nicht-eindeutigen Werten aufgerundet werden soll.
		/// </summary>
		[TokenDescription("Gibt an, ob bei nicht-eindeutigen Werten aufgerundet werden soll.")]
		public BoolToken Aufrunden
		{
			get
			{
                return new BoolToken(Entry?.Aufrunden);
			}
		}

		/// <summary>
		/// Gibt an, ob bei nicht-eindeutigen Werten abgerundet werden soll.
		/// </summary>
		[TokenDescription("Gibt an, ob bei nicht-eindeutigen Werten abgerundet werden soll.")]
		public BoolToken Abrunden
		{
			get
			{
                // Always the negation of Aufrunden, so exactly one of the two is true; with no
                // Entry both receive null, since lifted negation of null stays null.
                return new BoolToken(!Entry?.Aufrunden);
			}
		}

		/// <summary>
		/// Enthält die Bewertungsskala für dieses Profil.
		/// </summary>
		[TokenDescription("Enthält die Bewertungsskala für dieses Profil.")]
		public ListToken<ProfilingPunktToken> Punkte
		{
			get
			{
				// The rating scale is ordered by Reihenfolge; if Entry is null the list receives
				// null instead of an empty array.
				return new ListToken<ProfilingPunktToken>(
					Tokenizer,
                    Entry?.Punkte.OrderBy(x => x.Reihenfolge).Select(x => new ProfilingPunktToken(Tokenizer, x)).ToArray()
                );
			}
		}


		#endregion

		/// <summary>
		/// Lädt die Daten anhand des primären Schlüssels.
		/// </summary>
		/// <param name="PrimaryKey">Primärschlüssel der Daten.</param>
		public override Task LoadData(int PrimaryKey)
		{
			// Data is always supplied by the parent, so there is nothing to load by key.
			return Task.CompletedTask;
		}

		public override string ToString()
		{
			// A bare profile placeholder has no text value; it yields null only when exceptions
			// are suppressed.
			if (Tokenizer?.SuppressExceptions == true)
				return null;

			throw new ArgumentException("Der Profiling-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
		}
	}
}
