/*
 * Carries a numeric HTTP status code alongside its descriptive text.
 */
namespace Priletra.life
{
    public class HttpStatusCodeResult
    {
        public int StatusCode { get; set; }
        public string StatusDescription { get; set; }
    }
}
