/*
 * Turns one VerbleibTypUserFriendly value into a display model. Label, short name, note and
 * obsolete state come from enum metadata via EnumHelper when the model is constructed, together
 * with the matching VerbleibTyp.
 */
using System;
using Priletra.emaw.Core.emaw218;

namespace Priletra.emaw.Core
{
	public class VerbleibsgrundModel
	{
		public VerbleibsgrundModel(VerbleibTypUserFriendly Type)
		{
			this.Type = Type;
			EvaluateType();
		}

		private void EvaluateType()
		{
			this.Bezeichnung = Raldero.Infrastructure.EnumHelper<VerbleibTypUserFriendly>.GetDisplayName(this.Type);
			this.Kürzel = Raldero.Infrastructure.EnumHelper<VerbleibTypUserFriendly>.GetShortName(this.Type);
			this.Note = Raldero.Infrastructure.EnumHelper<VerbleibTypUserFriendly>.GetDescription(this.Type);
			// Evaluated against the current time once, so a model that outlives a validity period
			// still reports its earlier state.
			this.IsObsolete = !Raldero.Infrastructure.EnumHelper<VerbleibTypUserFriendly>.GetIsValidInPeriod(DateTime.Now, this.Type, false);
			if (this.IsObsolete)
			{
				// The German fallback text applies only when the attribute returns no error text.
				this.ObsoleteNote = Raldero.Infrastructure.Attributes.ValidityPeriodAttribute.GetErrorText(this.Type) ?? "Dieser Grund darf nicht (mehr) verwendet werden.";
			}

			// The member name feeds both TypeText and the parse below. Enum.Parse throws
			// ArgumentException when VerbleibTyp lacks that name.
			this.TypeText = this.Type.ToString();
			// Mapped by member name: the two enums list their members in different orders.
			this.OriginalType = Enum.Parse<VerbleibTyp>(this.Type.ToString());
		}

		public string Bezeichnung { get; set; }

		public string Kürzel { get; set; }

		public bool IsObsolete { get; set; }

		public string ObsoleteNote { get; set; }

        public bool HasNote => !string.IsNullOrEmpty(Note);
        public string Note { get; set; }

		public string TypeText { get; set; }

		public VerbleibTypUserFriendly Type { get; set; }

		public VerbleibTyp OriginalType { get; set; }
	}
}
