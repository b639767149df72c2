/*
 * Carries a custom page together with the kind of change made to it, as a plain message with
 * settable properties.
 */
namespace Priletra.life.Configurator
{
	public class PageConfigMessage
	{
		public PageConfigMessageType MessageType { get; set; }
		public CustomPageModel Page { get; set; }

		public PageConfigMessage(PageConfigMessageType Type, CustomPageModel Page)
		{
			this.MessageType = Type;
			this.Page = Page;
		}
	}
}
