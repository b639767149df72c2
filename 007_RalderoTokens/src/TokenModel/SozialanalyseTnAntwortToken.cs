/*
 * Wraps one SozialanalyseTnProfileAntworten entity, passed in through the constructor, and exposes
 * the answer text and the indicator the answer belongs to. The indicator is handed on as a
 * SozialanalyseProfilIndikatorToken, and no data is loaded here.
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
	[DataType("Sozialanalyse-Antwort", "Sozialanalyse-Antworten")]
	[Description("Hiermit können Antworten des Tn abgerufen werden.")]
	public class SozialanalyseTnAntwortToken : EntryTokenBase<SozialanalyseTnProfileAntworten>
	{
		public SozialanalyseTnAntwortToken() : base() { }
		public SozialanalyseTnAntwortToken(Tokenizer Tokenizer) : base(Tokenizer, null) { }
		public SozialanalyseTnAntwortToken(Tokenizer tokenizer, SozialanalyseTnProfileAntworten Data) : base(tokenizer, Data) { }

		[DontShowInReport]
		public override string PrimaryTokenname => "SozialanalyseAw";

		/// <summary>
		/// Reports the answer's ProfilID as its key. LoadData ignores it because loading is not
		/// supported.
		/// </summary>
		public override long RequestPrimaryKey(SozialanalyseTnProfileAntworten Entry)
		{
			return Entry.ProfilID;
		}
		[DontShowInReport]
		public override ReferenceType PrimaryKeyType { get; set; }
		[DontShowInReport]
		public override bool SupportsLoadData => false;
		[DontShowInReport]
		public override bool IsRootToken => false;

		[Description("Beinhaltet den Namen des Indikators.")]
		public TextToken Antwort
		{
			// A null, empty or whitespace-only answer prints as "--", so an unanswered indicator
			// still shows a placeholder.
			get { return new TextToken(string.IsNullOrWhiteSpace(Entry?.Antwort) ? "--" : Entry?.Antwort); }
		}

		[Description("Beinhaltet den Indikator.")]
		public SozialanalyseProfilIndikatorToken Indikator
		{
			// Always returns an indicator token, which wraps null when there is no entry; its
			// ToString then yields null.
			get { return new SozialanalyseProfilIndikatorToken(Tokenizer, Entry?.Indikator); }
		}

		public override Task LoadData(object PrimaryKey)
		{
			return Task.CompletedTask;
		}

		/// <summary>
		/// An answer must be extended with a property; rendered directly it gives null under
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
				throw new ArgumentException("Der Indikator-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
			}
		}
	}
}
