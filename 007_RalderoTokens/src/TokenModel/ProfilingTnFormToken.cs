/*
 * Exposes one participant's strengths-weaknesses analysis form to templates, with its own name and
 * the name of the profile form it is based on. Its entries are built from the participant
 * profile's template by walking competencies, then indicators, and keeping those linked to this
 * form. Each entry token receives the indicator, its competency and the participant profile.
 * Instances are built with the data already present, since loading by key is not supported. Using
 * the bare token without a sub-property throws, or yields null when exceptions are suppressed.
 */
using Raldero.Types;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using System;
using System.Data;
using System.Linq;

namespace Raldero.Tokens.TokenModel
{
	[TokenDatatype("St./Schw.-Analyse", "St./Schw.-Analysen")]
	[TokenDescription("Hiermit können Daten zu Stärken-Schwächen-Analysen abgerufen werden.")]
	public class ProfilingTnFormToken : EntryTokenBase<ProfilingTnFormulare>
	{
		/// <summary>
		/// Set only by the three-argument constructor; the other constructors leave it null.
		/// </summary>
		private readonly ProfilingTn ParentEntry;
		public ProfilingTnFormToken()
			: base()
		{ }

		public ProfilingTnFormToken(Tokenizer tokenizer)
			: base(tokenizer, null)
		{ }

		public ProfilingTnFormToken(Tokenizer tokenizer, ProfilingTnFormulare Data, ProfilingTn parentData)
			: base(tokenizer, Data)
		{
			ParentEntry = parentData;
		}

		/// <summary>
		/// Der Name des Platzhalters an dem durchsuchbar ist.
		/// </summary>
		[DontShowInReport]
		public override string PrimaryTokenname
		{
			get
			{
				return "ProfilingTnForm";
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
		/// Beinhaltet den Namen des Formulars im Profil.
		/// </summary>
		[TokenDescription("Beinhaltet den Namen des Formulars im Profil.")]
		public TextToken FormularBezeichnung
		{
			get
			{
				// Reads the linked template form's name, whereas Bezeichnung reads this record's
				// own name.
				return new TextToken(Entry?.ProfilvorlageFormular.Bezeichnung);
			}
		}

		/// <summary>
		/// Beinhaltet die Bewertungseinträge zum Formular.
		/// </summary>
		[TokenDescription("Beinhaltet die Bewertungseinträge zum Formular.")]
		public ListToken<ProfilingEintragToken> Einträge
		{
			get
			{
				// Skips competencies flagged as deleted, sorts by the base competency's
				// Reihenfolge, then by the competency's own. For example, if A has base 1 and
				// order 2 and B has base 1 and order 1, B's indicators come before A's. The
				// indicator lists are then flattened in that order.
				return new ListToken<ProfilingEintragToken>(
					Entry?.ProfilTn.Profilvorlage.Kompetenzen.Where(x => !x.TechDaten.Geloescht).OrderBy(x => x.Basiskompetenz.Reihenfolge).ThenBy(x => x.Reihenfolge).SelectMany(k =>
					{
						// Keeps an indicator only if it is not deleted and at least one of its
						// form links has a FormularID equal to this record's
						// ProfilvorlageFormularID. Survivors are sorted by Reihenfolge, and
						// Entry.ProfilTn, not ParentEntry, is passed as the participant profile.
						return k.Indikatoren.Where(x =>
							x.ProfilingVorlagenFormulareIndikatoren.Any(f => f.FormularID == Entry.ProfilvorlageFormularID) &&
                            !x.TechDaten.Geloescht
                        ).OrderBy(i => i.Reihenfolge).Select(x => new ProfilingEintragToken(Tokenizer, x, k, Entry.ProfilTn));
					}).ToArray()
				);
			}
		}

		#endregion

		public override string ToString()
		{
			// A null Tokenizer counts as not suppressing, so the exception is thrown.
			if (Tokenizer?.SuppressExceptions == true)
				return null;

			throw new ArgumentException("Der ProfilingTnForm-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
		}
	}
}
