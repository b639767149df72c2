/*
 * Copies both company name lines for printing; a null value object gives null for both instead of
 * throwing.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes
{
	public class FirmennameTypePrintModel
	{
		public FirmennameTypePrintModel(FirmennameType dbItem)
		{
			Name1 = dbItem?.Name1;
			Name2 = dbItem?.Name2;
		}
		 
		public string Name1 { get; }
		 
		public string Name2 { get; }
	}
}
