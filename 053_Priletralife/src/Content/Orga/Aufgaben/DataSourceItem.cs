/*
 * Plain data item pairing a DataSourceType and id with display text.
 */
namespace Priletra.life.Content.Orga.Aufgaben
{
    public class DataSourceItem
    {
        public DataSourceType Type { get; set; }
        public int Id { get; set; }
        public string DisplayText { get; set; }
    }
}
