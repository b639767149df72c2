/*
 * Plain settable data for one CleverReach recipient, implementing ICleverReachReceiver: name,
 * salutation, title, postal code, city, company, Kundennummer, VNr and email address.
 */
using Priletra.cleverReach;

namespace Priletra.life.Pages.Verträge_und_Support.Vertragsverwaltung
{
	public class CrRecieverModel : ICleverReachReceiver
	{
		public string Firstname { get; set; }
		public string Lastname { get; set; }
		public string Salutation { get; set; }
		public string Title { get; set; }
		public string Zip { get; set; }
		public string City { get; set; }
		public string Company { get; set; }
		public string Kundennummer { get; set; }
		public string VNr { get; set; }
		public string EmailAddress { get; set; }
	}
}
