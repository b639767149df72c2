/*
 * Two passive token types for the tasks of a Zielvereinbarung: ZvAufgabeZustToken groups tasks
 * under one responsibility and holds them as a ListToken of ZvAufgabeToken. Neither loads anything
 * itself. Their properties are filled by whoever creates them, and LoadData throws
 * NotSupportedException, matching SupportsLoadData being false.
 */
using System;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Tokens.Interfaces;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel
{
	#region ZvAufgabeToken
	/// <summary>
	/// The <see cref="ZvAufgabeToken"/>
	/// </summary>
	[DataType("Aufgabe", "Aufgaben")]
	[Category("Dokumentation")]
	[Description("Hiermit können Aufgaben der Beteiligten zu Zielvereinbarungen aus Ziele und Kompetenzen abgerufen werden.")]
	public class ZvAufgabeToken : TokenBase, ISupportsListToken
	{
		public ZvAufgabeToken(Tokenizer tokenizer)
			: base(tokenizer)
		{
		}

		public override string PrimaryTokenname => "ZvAufgabe";

		/// <summary>
		/// Stays at the enum's default value unless the creator sets it.
		/// </summary>
		public override ReferenceType PrimaryKeyType { get; set; }

		public override bool SupportsLoadData => false;

		public override bool IsRootToken => false;

		[Description("Eine Beschreibung der Aufgabenstellung.")]
		public TextToken Aufgabe { get; set; }

		[Description("Dr Status der Aufgabe.")]
		public EnumToken<AufgabenStatus> Status { get; set; }

		[Description("Die Art der Zuständigkeit.")]
		public EnumToken<AufgabenArten> Art { get; set; }

		[Description("Die Zuständigkeit.")]
		public TextToken Zuständigkeit { get; set; }

		public override Task LoadData(object PrimaryKey) => throw new NotSupportedException();

		/// <summary>
		/// Null when Aufgabe is unset, so the list display text is null too.
		/// </summary>
		public override string ToString() => this.Aufgabe?.ToString();

		public string GetListItemDisplayText() => this.ToString();
	}
	#endregion

	#region ZvAufgabe
	/// <summary>
	/// The <see cref="ZvAufgabeZustToken"/>
	/// </summary>
	[DataType("Aufgabe", "Aufgaben")]
	[Category("Dokumentation")]
	[Description("Hiermit können Aufgaben der Beteiligten zu Zielvereinbarungen aus Ziele und Kompetenzen abgerufen werden.")]
	public class ZvAufgabeZustToken : TokenBase, ISupportsListToken
	{
		public ZvAufgabeZustToken(Tokenizer tokenizer)
			: base(tokenizer)
		{
		}

		public override string PrimaryTokenname => "ZvAufgabeZust";

		public override ReferenceType PrimaryKeyType { get; set; }

		public override bool SupportsLoadData => false;

		public override bool IsRootToken => false;

		[Description("Die Art der Zuständigkeit.")]
		public EnumToken<AufgabenArten> Art { get; set; }

		[Description("Die Zuständigkeit.")]
		public TextToken Zuständigkeit { get; set; }

		[Description("Die einzelnen Aufgaben.")]
		public ListToken<ZvAufgabeToken> Aufgaben { get; set; }


		public override Task LoadData(object PrimaryKey) => throw new NotSupportedException();

		/// <summary>
		/// Labels the group by its responsibility; null when Zuständigkeit is unset.
		/// </summary>
		public override string ToString() => this.Zuständigkeit?.ToString();

		public string GetListItemDisplayText() => this.ToString();
	}
	#endregion
}
