/*
 * Plain news item holding a title, body text and link, all strings.
 */
namespace Priletra.sdk.DataAccess.Models.BRARIBEX
{
    public class NewsModel
    {
        public string Titel { get; set; }

        public string NewsText { get; set; }
        public string Link { get; set; }
    }
}
