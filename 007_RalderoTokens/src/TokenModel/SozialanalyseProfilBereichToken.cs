/*
 * Wraps one SozialanalyseprofileBereiche entity, handed in through the constructor, as a token
 * with its name and its ordered indicators. SozialanalyseProfilToken.Bereiche builds it this way,
 * and the token never loads data itself.
 */
using Ql.Base;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Tokenizer;
using Raldero.Types.Enums;
using Priletra.life.data.Contracts.DocumentFieldsDataContract;
using Priletra.life.data.EntityClasses;
using System.Runtime;
using System.ComponentModel;

namespace Raldero.Tokens.TokenModel
{
	[DataType("Sozialanalysebereich", "Sozialanalysebereiche")]
	[Description("Hiermit können Daten zum Bereich in einem Sozialanalyseprofil abgerufen werden.")]
	public class SozialanalyseProfilBereichToken : EntityTokenBase<SozialanalyseprofileBereiche>
	{
		public SozialanalyseProfilBereichToken() : base() { }
		public SozialanalyseProfilBereichToken(Tokenizer Tokenizer) : base(Tokenizer, null) { }
		public SozialanalyseProfilBereichToken(Tokenizer tokenizer, SozialanalyseprofileBereiche Data) : base(tokenizer, Data) { }

		[DontShowInReport]
		public override string PrimaryTokenname => "SozialanalyseBereich";
		[DontShowInReport]
		public override ReferenceType PrimaryKeyType { get; set; }
		[DontShowInReport]
		public override bool SupportsLoadData => false;
		[DontShowInReport]
		public override bool IsRootToken => false;

		/// <summary>
		/// Id and DsInfo read Entry without a null check, so they need a token built with an
		/// entity.
		/// </summary>
		public override ZahlToken<int> Id => new ZahlToken<int>(Entry.ID);

		public override TechDatenToken DsInfo => new TechDatenToken(Entry.TechDaten);

		[Description("Beinhaltet den Namen des Profiles.")]
		public TextToken Bezeichnung
		{
			get { return new TextToken(Entry?.Bezeichnung); }
		}

		[Description("Enthält die Indikatoren in diesem Profil.")]
		public ListToken<SozialanalyseProfilIndikatorToken> Indikatoren
		{
			// Indicators are listed in Reihenfolge order, each wrapped in a token that shares this
			// tokenizer. Without an entry the list receives a null array.
			get { return new ListToken<SozialanalyseProfilIndikatorToken>(Tokenizer, Entry?.Indikatoren.OrderBy(x => x.Reihenfolge).Select(x => new SozialanalyseProfilIndikatorToken(Tokenizer, x)).ToArray()); }
		}

		/// <summary>
		/// There is nothing to load: SupportsLoadData is false and the entity comes through the
		/// constructor.
		/// </summary>
		public override Task LoadData(object PrimaryKey)
		{
			return Task.CompletedTask;
		}

		/// <summary>
		/// The area must be extended, e.g. with .Bezeichnung. Rendered directly it gives null under
		/// SuppressExceptions and throws otherwise.
		/// </summary>
		public override string ToString()
		{
			if (Tokenizer?.SuppressExceptions ?? false)
			{
				return null;
			}
			else
			{
				throw new ArgumentException("Der Profiling-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
			}
		}
	}
}
