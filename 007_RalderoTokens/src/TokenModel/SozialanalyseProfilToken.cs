/*
 * Wraps a Sozialanalyseprofile passed to the constructor and exposes its name and description. It
 * hands each area on as a SozialanalyseProfilBereichToken, which in turn lists its indicators, so
 * one profile token reaches the whole profile, area and indicator tree. No data is loaded here.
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
	[DataType("Sozialanalyseprofil", "Sozialanalyseprofile")]
	[Description("Hiermit können Daten zum Sozialanalyseprofil abgerufen werden.")]
	public class SozialanalyseProfilToken : EntityTokenBase<Sozialanalyseprofile>
	{
		public SozialanalyseProfilToken() : base() { }
		public SozialanalyseProfilToken(Tokenizer Tokenizer) : base(Tokenizer, null) { }
		public SozialanalyseProfilToken(Tokenizer tokenizer, Sozialanalyseprofile Data) : base(tokenizer, Data) { }

		[DontShowInReport]
		public override string PrimaryTokenname => "SozialanalyseProfil";
		[DontShowInReport]
		public override ReferenceType PrimaryKeyType { get; set; }
		[DontShowInReport]
		public override bool SupportsLoadData => false;
		[DontShowInReport]
		public override bool IsRootToken => false;

		/// <summary>
		/// Id and DsInfo dereference Entry without a null check, so they need a token built with an
		/// entity.
		/// </summary>
		public override ZahlToken<int> Id => new ZahlToken<int>(Entry.ID);
		public override TechDatenToken DsInfo => new TechDatenToken(Entry.TechDaten);

		[Description("Beinhaltet den Namen des Profiles.")]
		public TextToken Bezeichnung
		{
			get { return new TextToken(Entry?.Bezeichnung); }
		}
		
		[Description("Beinhaltet eine Beschreibung des Profiles.")]
		public TextToken Beschreibung
		{
			get { return new TextToken(Entry?.Beschreibung); }
		}

		[Description("Enthält die Bereiche in diesem Profil.")]
		public ListToken<SozialanalyseProfilBereichToken> Bereiche
		{
			// Areas are ordered by Reihenfolge and each one gets the same tokenizer. Without an
			// entry the list receives a null array.
			get { return new ListToken<SozialanalyseProfilBereichToken>(Tokenizer, Entry?.Bereiche.OrderBy(x => x.Reihenfolge).Select(x => new SozialanalyseProfilBereichToken(Tokenizer, x)).ToArray()); }
		}

		/// <summary>
		/// This is a no-op because SupportsLoadData is false and the profile comes through the
		/// constructor.
		/// </summary>
		public override Task LoadData(object PrimaryKey)
		{
			return Task.CompletedTask;
		}

		/// <summary>
		/// A profile must be extended, e.g. with .Bezeichnung. Rendered directly it returns null
		/// under SuppressExceptions and throws otherwise.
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
