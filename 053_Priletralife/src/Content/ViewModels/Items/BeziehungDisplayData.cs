/*
 * Mutable record pairing a display name with a relationship text.
 */
namespace Priletra.life.Content.ViewModels.Items
{
	public record BeziehungDisplayData
    {
        public string Name { get; set; }
        public string Beziehung { get; set; }
    }

}
