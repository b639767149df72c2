/*
 * Describes one address offered as a letter recipient, labelled by its source. The Source setter
 * stores the display attribute of the chosen RecipientSourceTypes member, and the SourceName,
 * SourceGroup, SourceOrder and Name getters read from it. RecipientName instead formats the
 * address and falls back to the name passed in.
 */
using Raldero.Components.Editors;
using Raldero.Tokens;
using Raldero.Tokens.DataModel;
using Raldero.Tokens.TokenModel;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Documents
{
	public class RecipientSourceViewModel : SelectEditBaseModel
	{
		private DisplayAttribute? SourceAttribute;
		private readonly string NameOverride;
		private readonly string _RecipientName;

		/// <summary>
		/// Address must not be null, and setting Source here throws when the enum member has no
		/// display attribute.
		/// </summary>
		public RecipientSourceViewModel(ReferenceType RecipientReferenceType, string RecipientName, RecipientSourceTypes Source, AdressenBase Address, int PrimaryId, string? NameOverride = null)
		{
			if (Address == null) throw new ArgumentNullException(nameof(Address));

			this.Source = Source;
			this.Address = Address;
			this._RecipientName = RecipientName;
			this.NameOverride = NameOverride;
			this.PrimaryId = PrimaryId;
			this.RecipientReferenceType = RecipientReferenceType;
		}
		public RecipientSourceViewModel()
		{ }

		public int PrimaryId { get; private set; }

		public ReferenceType RecipientReferenceType { get; set; }

		/// <summary>
		/// The setter does not keep the value itself, only its display attribute.
		/// </summary>
		public RecipientSourceTypes Source
		{
			set
			{
				SourceAttribute = value.GetEnumDisplayAttribute();
				if (SourceAttribute == null) throw new ArgumentNullException("DisplayAttribute", "Das Attribut in der Enum RecipientSourceTypes fehlt beim Typen " + value.ToString());
			}
		}
		public string SourceName => SourceAttribute.Name;
		public string SourceGroup => SourceAttribute.GroupName;
		public int SourceOrder => SourceAttribute.Order;

		public string Name
		{
			get
			{
				// Display-Name for this address
				if (!string.IsNullOrEmpty(NameOverride)) return NameOverride;
				// With no override, the display name "NAME" stands for the address's own
				// Anzeigename; any other display name is shown as it is.
				if (SourceAttribute.Name == "NAME") return Address.Anzeigename;
				return SourceAttribute.Name;
			}
		}

		/// <summary>
		/// This is the name of the letter-recipient - derived from the address
		/// </summary>
		public string RecipientName
		{
			get
			{
				// 'real' name of the recipient of the letter
				string name = Address.ToName(NameType.NameFormat.NachnameVorname);

				// The RecipientName given to the constructor is used only when the address yields
				// a null or empty surname-first name.
				if (!string.IsNullOrEmpty(name)) return name;

				return _RecipientName;
			}
		}

		public AdressenBase Address { get; set; }

		// CompanyAddress, PersonAdress
		public bool IsCompanyAddress => Address is FirmenAdressen;
		public bool IsPersonAddress => Address is PersonenAdressen;

		private FirmenAdressen GetCompanyAddress()
		{
			return (FirmenAdressen)Address;
		}
		private PersonenAdressen GetPersonAddress()
		{
			return (PersonenAdressen)Address;
		}
	}
}
