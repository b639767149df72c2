/*
 * Print model for a time span. A non-null ZeitraumType supplies Von, Bis and its ToString text;
 * null leaves all three null. The two-date constructor always passes a new object.
 */
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes
{
	public class ZeitraumTypePrintModel : PrintModelBase
	{
		public ZeitraumTypePrintModel(ZeitraumType item)
		{
			if (item != null)
			{
				Von = item.Von;
				Bis = item.Bis;
				Text = item.ToString();
			}
		}

		public ZeitraumTypePrintModel(DateTime? start, DateTime? end) : this(new ZeitraumType(start, end))
		{
		}

		public DateTime? Von { get; }

		public DateTime? Bis { get; }

		public string Text { get; }
	}
}
