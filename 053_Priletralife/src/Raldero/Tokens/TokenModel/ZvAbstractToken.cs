/*
 * Three concrete LuV tokens that share all behaviour with ZielvereinbarungTokenBase. They differ
 * only in their token name, their display label and the LuvTypen value the base uses to pick which
 * agreement to load for the Teilnahme. The constructors forward unchanged: the parameterless and
 * tokenizer-only forms leave the agreement to be loaded lazily from the context, while the
 * three-argument form supplies an already loaded agreement and its link data.
 */
using System.Collections.Generic;
using Raldero.Tokens.Interfaces;

namespace Raldero.Tokens.TokenModel
{
	#region ZvStartToken
	/// <summary>
	/// The <see cref="ZielvereinbarungStartToken"/>
	/// </summary>
	[DataType("Start-LuV", "Start-LuVen")]
	[Category("Dokumentation")]
	[Description("Gibt die Angaben zu einer Leistungs- und Verhaltensbeurteilung zum Beginn der Teilnahme aus.")]
	public class ZielvereinbarungStartToken : ZielvereinbarungTokenBase
	{
		public ZielvereinbarungStartToken()
			: base()
		{
		}

		public ZielvereinbarungStartToken(Tokenizer tokenizer)
			: base(tokenizer)
		{
		}

		public ZielvereinbarungStartToken(Tokenizer tokenizer, Priletra.life.Ziele.Zielvereinbarung zv, List<Priletra.life.data.TypedViewClasses.EntryLinkData> linkData)
			: base(tokenizer, zv, linkData)
		{
		}

		/// <summary>
		/// Name under which this token is addressed; each of the three subclasses uses a distinct
		/// one.
		/// </summary>
		public override string PrimaryTokenname => "ZvStart";

		public override string ToString() => "Start-LuV";

		/// <summary>
		/// The base passes this to LoadZielvereinbarungenAsync, so only Start agreements are
		/// candidates and the first one returned is used.
		/// </summary>
		internal override Raldero.Types.Enums.LuvTypen InternalLuvTyp => Raldero.Types.Enums.LuvTypen.Start;
	}
	#endregion

	#region ZvVerlaufToken
	/// <summary>
	/// The <see cref="ZielvereinbarungVerlaufToken"/>
	/// </summary>
	[DataType("Verlauf-LuV", "Verlauf-LuVen")]
	[Category("Dokumentation")]
	[Description("Gibt die Angaben zu einer Leistungs- und Verhaltensbeurteilung im Verlauf der Teilnahme aus.")]
	public class ZielvereinbarungVerlaufToken : ZielvereinbarungTokenBase
	{
		public ZielvereinbarungVerlaufToken()
			: base()
		{
		}

		public ZielvereinbarungVerlaufToken(Tokenizer tokenizer)
			: base(tokenizer)
		{
		}

		public ZielvereinbarungVerlaufToken(Tokenizer tokenizer, Priletra.life.Ziele.Zielvereinbarung zv, List<Priletra.life.data.TypedViewClasses.EntryLinkData> linkData)
			: base(tokenizer, zv, linkData)
		{
		}

		public override string PrimaryTokenname => "ZvVerlauf";

		public override string ToString() => "Verlauf-LuV";

		/// <summary>
		/// Same mechanism as the start token, filtering for Verlauf agreements.
		/// </summary>
		internal override Raldero.Types.Enums.LuvTypen InternalLuvTyp => Raldero.Types.Enums.LuvTypen.Verlauf;
	}
	#endregion

	#region ZvAbschlussToken
	/// <summary>
	/// The <see cref="ZielvereinbarungAbschlussToken"/>
	/// </summary>
	[DataType("Abschluss-LuV", "Abschluss-LuVen")]
	[Category("Dokumentation")]
	[Description("Gibt die Angaben zu einer Leistungs- und Verhaltensbeurteilung zum Ende der Teilnahme aus.")]
	public class ZielvereinbarungAbschlussToken : ZielvereinbarungTokenBase
	{
		public ZielvereinbarungAbschlussToken()
			: base()
		{
		}

		public ZielvereinbarungAbschlussToken(Tokenizer tokenizer)
			: base(tokenizer)
		{
		}

		public ZielvereinbarungAbschlussToken(Tokenizer tokenizer, Priletra.life.Ziele.Zielvereinbarung zv, List<Priletra.life.data.TypedViewClasses.EntryLinkData> linkData)
			: base(tokenizer, zv, linkData)
		{
		}

		public override string PrimaryTokenname => "ZvAbschluss";

		public override string ToString() => "Abschluss-LuV";

		/// <summary>
		/// Filters for Abschluss agreements; the base takes the first one returned.
		/// </summary>
		internal override Raldero.Types.Enums.LuvTypen InternalLuvTyp => Raldero.Types.Enums.LuvTypen.Abschluss;
	}
	#endregion
}
