/*
 * Turns one BeendigungTypUserFriendly value into a display model. The constructor stores the
 * value, then EvaluateType fills the label, short name, note and obsolete state from the enum's
 * metadata through EnumHelper, and resolves the matching BeendigungTyp.
 */
using System;
using Priletra.emaw.Core.emaw218;

namespace Priletra.emaw.Core
{
	public class BeendigungsgrundModel
	{
		public BeendigungsgrundModel(BeendigungTypUserFriendly Type)
		{
			this.Type = Type;
			EvaluateType();
		}

		private void EvaluateType()
		{
			this.Bezeichnung = Raldero.Infrastructure.EnumHelper<BeendigungTypUserFriendly>.GetDisplayName(this.Type);
			this.Kürzel = Raldero.Infrastructure.EnumHelper<BeendigungTypUserFriendly>.GetShortName(this.Type);
			this.Note = Raldero.Infrastructure.EnumHelper<BeendigungTypUserFriendly>.GetDescription(this.Type);
			// Validity is checked against DateTime.Now once, at construction. A model built before
			// a validity period ends keeps its old IsObsolete value.
			this.IsObsolete = !Raldero.Infrastructure.EnumHelper<BeendigungTypUserFriendly>.GetIsValidInPeriod(DateTime.Now, this.Type, false);
			if (this.IsObsolete)
			{
				// A fixed German message is used when the attribute has no error text. For valid
				// values ObsoleteNote stays null.
				this.ObsoleteNote = Raldero.Infrastructure.Attributes.ValidityPeriodAttribute.GetErrorText(this.Type) ?? "Dieser Grund darf nicht (mehr) verwendet werden.";
			}

			// TypeText and OriginalType both come from the member name. The Enum.Parse below
			// throws ArgumentException if BeendigungTyp has no member of that name.
			this.TypeText = this.Type.ToString();
			// Mapped by member name: the two enums list their members in different orders.
			this.OriginalType = Enum.Parse<BeendigungTyp>(this.Type.ToString());
		}

		public string Bezeichnung { get; set; }

		public string Kürzel { get; set; }

		public bool IsObsolete { get; set; }

		public string ObsoleteNote { get; set; }

        public bool HasNote => !string.IsNullOrEmpty(Note);
        public string Note { get; set; }

		public string TypeText { get; set; }

		public BeendigungTypUserFriendly Type { get; set; }

		public BeendigungTyp OriginalType { get; set; }
	}
}
