/*
 * Exposes one profile form record to templates, wrapping its name and its ordered indicators in
 * text and list tokens. Each instance gets an already-loaded entity through its constructor, since
 * SupportsLoadData is false and LoadData does nothing. The indicators are reached through the
 * form's link rows, and each one becomes a ProfilingProfilIndicatorToken that shares this token's
 * Tokenizer. Using the bare token without a sub-property throws, or yields null when the tokenizer
 * suppresses exceptions.
 */
using Raldero.Types;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
	[TokenDatatype("SSA-Profil-Formular", "SSA-Profil-Formulare")]
	[TokenDescription("Hiermit können Daten zu Stärken-Schwächenanalyse-Profil abgerufen werden.")]
	public class ProfilingProfilFormToken : EntityTokenBase<ProfilingVorlagenFormulare>
	{
		public ProfilingProfilFormToken()
			: base()
		{ }

		/// <summary>
		/// Leaves Entry null, so the properties that read through ?. wrap null instead of a value.
		/// </summary>
		public ProfilingProfilFormToken(Tokenizer Tokenizer)
			: base(Tokenizer, null)
		{ }

		public ProfilingProfilFormToken(Tokenizer tokenizer, ProfilingVorlagenFormulare Data)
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
				return "ProfilingProfilForm";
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
				// No key type is reported, which matches LoadData being a no-op: a key cannot
				// fetch this token.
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
		/// Eine Liste der Indikatoren.
		/// </summary>
		[TokenDescription("Eine Liste der Indikatoren.")]
		public ListToken<ProfilingProfilIndicatorToken> Indikatoren
		{
			get
			{
				// Maps each link row to its indicator, then sorts ascending by Reihenfolge;
				// indicators with 3, 1, 2 come out as 1, 2, 3. If Entry is null, the whole chain
				// short-circuits and the array argument is null.
				return new ListToken<ProfilingProfilIndicatorToken>(
					Tokenizer,
                    Entry?.Indikatoren.Select(x => x.Indikator).OrderBy(x => x.Reihenfolge).Select(x => new ProfilingProfilIndicatorToken(Tokenizer, x)).ToArray()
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
			// Completes at once without loading anything, because data arrives only through the
			// constructor.
			return Task.CompletedTask;
		}

		public override string ToString()
		{
			// Comparing with true lets a null Tokenizer fall through to the exception.
			if (Tokenizer?.SuppressExceptions == true)
				return null;

			throw new ArgumentException("Der Profiling-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
		}
	}
}
