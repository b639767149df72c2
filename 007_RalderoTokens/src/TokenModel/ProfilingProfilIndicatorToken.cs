using Raldero.Types;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using System;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
	/// <summary>
	/// Wraps one indicator of a profile template; instances are built by the form token from its
	/// linked indicators.
	/// </summary>
	[TokenDatatype("SSA-Profil-Indikator", "SSA-Profil-Indikatoren")]
	[TokenDescription("Hiermit können Angaben zu einem Indikator innerhalb der SSA abgerufen werden.")]
	public class ProfilingProfilIndicatorToken : EntityTokenBase<ProfilingVorlagenIndikatoren>
	{
		public ProfilingProfilIndicatorToken()
			: base()
		{ }

		public ProfilingProfilIndicatorToken(Tokenizer Tokenizer)
			: base(Tokenizer, null)
		{ }

		public ProfilingProfilIndicatorToken(Tokenizer tokenizer, ProfilingVorlagenIndikatoren Data)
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
				return "ProfilingProfilIndicator";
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
				// Reads Entry without a null check, so an empty token throws here while the text
				// and number properties pass null through.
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
		/// Beinhaltet den Namen des Indikators.
		/// </summary>
		[TokenDescription("Beinhaltet den Namen des Indikators.")]
		public TextToken Bezeichnung
		{
			get
			{
				return new TextToken(Entry?.Bezeichnung);
			}
		}

		/// <summary>
		/// Beinhaltet eine Beschreibung zum Indikator.
		/// </summary>
		[TokenDescription("Beinhaltet eine Beschreibung zum Indikator.")]
		public TextToken Beschreibung
		{
			get
			{
                return new TextToken(Entry?.Beschreibung);
			}
		}

		/// <summary>
		/// Beinhaltet einen Wert für die Sortierreihenfolge der Indikatoren.
		/// </summary>
		[TokenDescription("Beinhaltet einen Wert für die Sortierreihenfolge der Indikatoren.")]
		public ZahlToken<int> Reihenfolge
		{
			get
			{
                // Exposes the same value the form token sorts its indicator list by, so templates
                // can show or reorder by it.
                return new ZahlToken<int>(Entry?.Reihenfolge);
			}
		}

		#endregion

		/// <summary>
		/// Lädt die Daten anhand des primären Schlüssels.
		/// </summary>
		/// <param name="PrimaryKey">Primärschlüssel der Daten.</param>
		public override Task LoadData(int PrimaryKey)
		{
			// No lookup by key is possible; the entity is handed in by the parent token, in line
			// with SupportsLoadData being false.
			return Task.CompletedTask;
		}

		public override string ToString()
		{
			// Only a sub-property renders text; with exceptions suppressed the bare placeholder
			// yields null instead of throwing.
			if (Tokenizer?.SuppressExceptions == true)
				return null;

			throw new ArgumentException("Der Indikator-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
		}
	}
}
