/*
 * Holds the configurator's tree of ribbon categories, their groups and the custom pages in each
 * group, together with icon templates and a static catalogue of the available page tools. Pages
 * are found by flattening this tree. Save walks the same tree and saves only pages that are in
 * edit mode, have tool changes, and are not loading or saving, with a splash screen for each page.
 * The tool catalogue is created once and shared by every instance.
 */
using DevExpress.Utils.Extensions;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Priletra.life.Configurator
{
    public class PageConfigViewModel : Raldero.Components.UI.ViewModelBase
    {




        public ObservableCollection<RibbonCategory> RibbonCategories { get; set; } = new();

        public Dictionary<string, DataTemplate> Icons { get; set; } = new();




        /// <summary>
        /// Backing field, filled on the first read of Tools.
        /// </summary>
        private static IEnumerable<Tools.ToolBase> _Tools;
        public static IEnumerable<Tools.ToolBase> Tools
        {
            get
            {
                // The ??= creates the array only once, so every later read and every
                // PageConfigViewModel gets the same tool instances. The array order is the order
                // in which tools and groups reach GroupedTools.
                return _Tools ??= new Tools.ToolBase[]
                {
                    new Tools.TextTool(),
                    new Tools.RichTextTool(),
                    new Tools.NumericInputTool(),
                    new Tools.BoolTool(),
                    new Tools.DateTool(),
                    new Tools.TimeTool(),
                    new Tools.DateTimeTool(),
                    new Tools.TimespanTool(),
                    new Tools.ComboBoxTool(),
                    new Tools.LinkTool(),
                    new Tools.FilesTool(),
                    new Tools.FachverbändeComboBoxTool(),
                    new Tools.LänderComboBoxTool(),
                    new Tools.NationalitätenComboBoxTool(),
                    new Tools.SportartenComboBoxTool(),
                    new Tools.SprachenComboBoxTool(),
                    new Tools.KontaktTool(),
                    new Tools.TeilnehmerTool(),
                    new Tools.MitarbeiterTool(),
                    new Tools.BenutzerTool(),
                    new Tools.AuftragTool(),
                    new Tools.ProduktTool(),
                    new Tools.KompetenzTool(),
                    new Tools.WirtschaftszweigTool(),
                    new Tools.BerufsfeldTool(),
                    new Tools.TätigkeitTool(),
                    new Tools.ExpanderTool(),
                    new Tools.TableTool(),
                    new Tools.PersonTableTool(),
                    new Tools.StaticTextTool(),
                    new Tools.ImageTool(),
                    new Tools.RatingTool(),
                    new Tools.OptionsTool(),
                    new Tools.ProfilingSelectionTool(),
                    new Tools.SozialanalyseSelectionTool(),
                    new Tools.PraktiumSelectionTool(),
                    new Tools.SeparatorTool()


                }.ToArray();
            }
        }

        public static IEnumerable<object> GroupedTools
        {
            get
            {
                // Recomputed on each read as anonymous objects with Key and Lista. GroupBy keeps
                // the order of first appearance, so tools that share a ToolboxGroupName end up in
                // one entry, in array order.
                return Tools.GroupBy(x => x.ToolboxGroupName).Select(Group => new { Key = Group.Key, Lista = Group }).ToArray();

            }
        }
        /// <summary>
        /// Returns a snapshot array: pages added to or removed from the tree afterwards are not
        /// reflected in it.
        /// </summary>
        public IEnumerable<CustomPageModel> GetAllCustomPages()
        {
            return (from x in RibbonCategories
                    from y in x.RibbonGroups
                    from z in y.CustomPages
                    select z).ToArray();
        }

        /// <summary>
        /// SingleOrDefault returns null when no page has this TableID and throws
        /// InvalidOperationException if two pages share it.
        /// </summary>
        public CustomPageModel? GetPage(string PageId)
        {
            return GetAllCustomPages().SingleOrDefault(x => x.TableID == PageId);
        }




        internal void Save()
        {
            // Pages that are currently loading or saving are left out, as are pages without tool
            // changes or not in edit mode.
            var changedPageModels = (from x in RibbonCategories
                                     from y in x.RibbonGroups
                                     from z in y.CustomPages
                                     where z.IsInEditMode && z.HasToolChanges && !z.IsLoading && !z.IsSaving
                                     select z).ToArray();
            foreach(var changedPageModel in changedPageModels)
            {
                // The splash text is replaced for each page before its save.
                MainModule.ActivateSplashScreen($"Seite '{changedPageModel.PageTitle}' wird gespeichert...", true, true, SplashScreenPosition.CenterPage);
                // Each page is saved with its own current State.
                changedPageModel.Save(changedPageModel.State, false);
            }
            // Runs once after the loop, also when no page was selected for saving.
            MainModule.DeactivateSplashScreen();
        }


		protected override bool ChangeTrackingEnabled => false;
	}
}
