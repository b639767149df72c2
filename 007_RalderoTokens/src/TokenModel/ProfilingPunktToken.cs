using Raldero.Types;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using System;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
	/// <summary>
	/// Wraps one rating point of a profile's scale, created by the profile token in Reihenfolge
	/// order.
	/// </summary>
	[TokenDatatype("SSA-Profil-Punkt", "SSA-Profil-Punkte")]
	[TokenDescription("Hiermit können Angaben zu einem Bewertungspunkt innerhalb der SSA abgerufen werden.")]
	public class ProfilingPunktToken : EntityTokenBase<ProfilingVorlagenPunkte>
	{
		public ProfilingPunktToken()
			: base()
		{ }

		public ProfilingPunktToken(Tokenizer Tokenizer)
			: base(Tokenizer, null)
		{ }

		public ProfilingPunktToken(Tokenizer tokenizer, ProfilingVorlagenPunkte Data)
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
				return "ProfilingProfilPunkt";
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
				// Reads Entry without a null check, unlike the text properties, so an empty token
				// throws here.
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
		/// Beinhaltet den Namen des Bewertungseintrags.
		/// </summary>
		[TokenDescription("Beinhaltet den Namen des Bewertungseintrags.")]
		public TextToken Bezeichnung
		{
			get
			{
                return new TextToken(Entry?.Bezeichnung);
			}
		}

		/// <summary>
		/// Beinhaltet das Akronym zum Bewertungseintrag.
		/// </summary>
		[TokenDescription("Beinhaltet das Akronym zum Bewertungseintrag.")]
		public TextToken Kürzel
		{
			get
			{
                // The template property is spelled Kürzel while the entity field is Kuerzel;
                // renaming either breaks templates or the build.
                return new TextToken(Entry?.Kuerzel);
			}
		}

		/// <summary>
		/// Beinhaltet einen Wert für die Sortierreihenfolge der Bewertungspunkte.
		/// </summary>
		[TokenDescription("Beinhaltet einen Wert für die Sortierreihenfolge der Bewertungspunkte.")]
		public ZahlToken<int> Reihenfolge
		{
			get
			{
                // The value the profile token sorts its scale by, exposed so templates can use it
                // too.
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
			// The point arrives through the constructor from the profile token, so nothing is
			// loaded by key.
			return Task.CompletedTask;
		}

		public override string ToString()
		{
			// Only sub-properties render text; with exceptions suppressed the bare placeholder
			// yields null.
			if (Tokenizer?.SuppressExceptions == true)
				return null;

			throw new ArgumentException("Der Indikator-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
		}
	}
}
