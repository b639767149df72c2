/*
 * Print model for a person's address. It adds the person's name, as a NameTypePrintModel, to what
 * the base class reads from the row.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Content.SdKontakt.Models.Printing
{
	public class PersonenAdressePrintModel : AdressePrintModelBase
	{
		public PersonenAdressePrintModel(PersonenAdressen dbItem) : base(dbItem)
		{
			Name = new(dbItem.Name);
		}

		public NameTypePrintModel Name { get; }
	}
}
