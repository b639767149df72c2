/*
 * Wraps an already loaded Verbleibsgruende entry and optional free text as a report token. It
 * never queries data: SupportsLoadData is false and LoadData throws. Values come only from the
 * three-argument constructor, so a token made with the one-argument constructor returns null
 * everywhere.
 */
using Raldero.Tokens;
using Raldero.Tokens.Mapping;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel
{
	[DataType("Verbleibsgrund", "Verbleibsgründe")]
	public class VerbleibsgrundToken : TokenBase
	{

		private Verbleibsgruende? Grund;
		/// <summary>
		/// Free text shown instead of the catalogue name when the reason is flagged as unspecified.
		/// </summary>
		private string? UnbestimmterGrund;


		public VerbleibsgrundToken(Tokenizer Tokenizer) : base(Tokenizer)
		{
		}

		public VerbleibsgrundToken(Tokenizer Tokenizer, Verbleibsgruende? Grund, string? UnbestimmterGrund) : this(Tokenizer)
		{
			this.Grund = Grund;
			this.UnbestimmterGrund = UnbestimmterGrund;
		}

		[DontShowInReport]
		public override string PrimaryTokenname => "Verbleibsgrund";

		[DontShowInReport]
		public override ReferenceType PrimaryKeyType { get; set; }


		[DontShowInReport]
		public override bool SupportsLoadData => false;

		[DontShowInReport]
		public override bool IsRootToken => false;

		[Description("Der Grund.")]
		public TextToken Bezeichnung =>
			new(Grund?.IstUnbestimmt == true ? UnbestimmterGrund : Grund?.Bezeichnung);

		[Description("Ein Akronym für diesen Grund.")]
		public TextToken Kürzel => new(Grund?.Kuerzel);

		[Description("Eine Beschreibung des Grunds, soweit vorhanden.")]
		public TextToken Beschreibung => new(Grund?.Beschreibung);

		[Description("Gibt an, ob der Grund allgemeingültig ist oder nur für das Ergebnis gilt (sonstiger Grund).")]
		public BoolToken IstUnbestimmt => new(Grund?.IstUnbestimmt);

		[Description("Gibt an, welcher Ausprägung dieser Grund in der elektronischen Maßnahmeabwicklung der BA hat.")]
		public TextToken TypEmaw => new(Grund?.TypEmaw);




		public override async Task LoadData(object PrimaryKey)
		{
			// The awaited completed task only makes this a real async method; the exception then
			// surfaces through the returned task.
			await Task.CompletedTask;
			throw new NotSupportedException();
		}

		public override string? ToString()
		{
			// Same choice as Bezeichnung, so the bare placeholder renders the reason directly
			// instead of throwing like the other tokens.
			if (Grund?.IstUnbestimmt == true)
				return UnbestimmterGrund;

			return Grund?.Bezeichnung;
		}
	}
}
