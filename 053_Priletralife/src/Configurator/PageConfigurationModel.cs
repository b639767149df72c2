/*
 * Holds the settings for one page and its ribbon entry as settable properties. They are filled
 * either one by one after the empty constructor or mostly at once through the second constructor.
 */
namespace Priletra.life.Configurator
{
    internal class PageConfigurationModel
    {
        internal string ID { get; set; }
        internal string Icon { get; set; }
        internal string AvailableFormula { get; set; }
        internal int PageLayout { get; set; }
        internal string PageTitle { get; set; }
        internal string RibbonCategory { get; set; }
        internal string RibbonGroup { get; set; }
        internal string RibbonTitle { get; set; }
        internal int State { get; set; }

        /// <summary>
        /// Leaves strings null and integers zero, so callers can set only the properties they need.
        /// </summary>
        public PageConfigurationModel()
        {
        }

        public PageConfigurationModel( string ID, string Icon, string AvailableFormula, 
            string PageTitle, string RibbonCategory, string RibbonGroup, string RibbonTitle, int State)
        {
            this.ID = ID;
            this.Icon = Icon;
            this.AvailableFormula = AvailableFormula;
            this. PageLayout = PageLayout;
            this.PageTitle = PageTitle;
            this.RibbonCategory = RibbonCategory;
            this.RibbonGroup = RibbonGroup;
            this.RibbonTitle = RibbonTitle;
            this.State = State;
        }
    }
}
