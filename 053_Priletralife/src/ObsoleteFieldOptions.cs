/*
 * Settings object with a single ShowOptions flag.
 */
namespace Priletra.life
{
    public class ObsoleteFieldOptions
    {
        public bool ShowOptions { get; set; }
    }
}
