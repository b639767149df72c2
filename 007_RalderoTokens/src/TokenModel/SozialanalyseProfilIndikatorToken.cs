/*
 * Wraps one SozialanalyseprofileIndikatoren entity, supplied by the constructor, as a token with a
 * name and a description. SozialanalyseProfilBereichToken.Indikatoren and
 * SozialanalyseTnAntwortToken.Indikator create it, and it never loads anything itself.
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
	[DataType("Sozialanalyseprofil-Indikator", "Sozialanalyseprofil-Indikatoren")]
	[Description("Hiermit können Daten zum Sozialanalyseprofil abgerufen werden.")]
	public class SozialanalyseProfilIndikatorToken : EntityTokenBase<SozialanalyseprofileIndikatoren>
	{
		public SozialanalyseProfilIndikatorToken() : base() { }
		public SozialanalyseProfilIndikatorToken(Tokenizer Tokenizer) : base(Tokenizer, null) { }
		public SozialanalyseProfilIndikatorToken(Tokenizer tokenizer, SozialanalyseprofileIndikatoren Data) : base(tokenizer, Data) { }

		[DontShowInReport]
		public override string PrimaryTokenname => "SozialanalyseProfilIndikator";
		[DontShowInReport]
		public override ReferenceType PrimaryKeyType { get; set; }
		[DontShowInReport]
		public override bool SupportsLoadData => false;
		[DontShowInReport]
		public override bool IsRootToken => false;

		/// <summary>
		/// Id and DsInfo dereference Entry directly, so they need a token built with an entity.
		/// </summary>
		public override ZahlToken<int> Id => new ZahlToken<int>(Entry.ID);

		public override TechDatenToken DsInfo => new TechDatenToken(Entry.TechDaten);

		[Description("Beinhaltet den Namen des Indikators.")]
		public TextToken Bezeichnung
		{
			get { return new TextToken(Entry?.Bezeichnung); }
		}
		
		[Description("Beinhaltet eine Beschreibung des Indikators.")]
		public TextToken Beschreibung
		{
			get { return new TextToken(Entry?.Beschreibung); }
		}

		/// <summary>
		/// This is a no-op because SupportsLoadData is false and the entity arrives through the
		/// constructor.
		/// </summary>
		public override Task LoadData(object PrimaryKey)
		{
			return Task.CompletedTask;
		}

		/// <summary>
		/// Unlike the profile, area and answer tokens, this token can be rendered directly. It
		/// prints its Bezeichnung, or null when there is no entry.
		/// </summary>
		public override string ToString()
		{
			return Entry?.Bezeichnung;
		}
	}
}
