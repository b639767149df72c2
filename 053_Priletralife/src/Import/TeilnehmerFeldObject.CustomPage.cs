/*
 * Tracks which custom page a participant field imports into and which tools on that page it can
 * map to. Setting CustomPageId loads the page from a shared cache or the page manager, records
 * whether its layout is a table, rebuilds the tool dictionary, and raises notifications for key
 * mapping, assignment and connect state; setting CustomTool refreshes the first two.
 */
using System.Collections.Generic;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Tools;
using Priletra.Resources;

using Priletra.life.Model;
using Priletra.life.Resources;
using Priletra.life.Types;

namespace Priletra.life.Import
{
    public partial class TeilnehmerFeldObject : FeldObject, ISupportsCustomPageImport, ISupportsMerkmalImport
    {
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true when a
        /// TeilnehmerverlaufFeldObject reports a page target through its own property, or when
        /// Zielart is Seite.
        /// </summary>
        public bool TargetIsCustomPage => this is TeilnehmerverlaufFeldObject tv && tv.TargetIsCustomPage || Zielart == FeldZielArt.Seite;

        public ISupportsImportTool CustomTool
        {
            get { return GetValue<ISupportsImportTool>(); }
            set { SetValue(value, CustomToolChanged); }
        }

        private void CustomToolChanged()
        {
            Changed(nameof(KeyMappingVisibility));
            ImportObject?.Changed(nameof(ImportObject.Zugeordnet));
        }

        public Dictionary<ISupportsImportTool, string> CustomTools
        {
            get { return GetValue<Dictionary<ISupportsImportTool, string>>(); }
            set { SetValue(value, nameof(CustomTools)); }
        }

        public bool CustomPageIsTable
        {
            get { return GetValue<bool>(); }
            set { SetValue(value, nameof(CustomPageIsTable)); }
        }

        public string? CustomPageId
        {
            get { return GetValue<string>(); }
            set { SetValue(value, CustomPageIdChanged); }
        }

        private void CustomPageIdChanged()
        {
            // A null id clears the tool list and returns before any of the change notifications
            // below are raised.
            if (CustomPageId is null)
            {
                CustomTools = null;
                return;
            }

            var page = CustomPagesCache.TryGetValue(CustomPageId, out var storedPage) ? storedPage : PageManager.Instance.GetCustomPage(CustomPageId);
            // TryAdd leaves an existing entry in place, so the first page stored for an id is the
            // one reused.
            CustomPagesCache.TryAdd(CustomPageId, page);
            CustomPageIsTable = page.PageLayout == PageLayouts.Tabelle;
            var tools = new Dictionary<ISupportsImportTool, string>();
            // The tools are collected into this dictionary by CreateFlatToolList rather than
            // returned, and only then assigned to CustomTools.
            CreateFlatToolList(tools, page);
            CustomTools = tools;
            Changed(nameof(KeyMappingVisibility));
            ImportObject?.Changed(nameof(ImportObject.Zugeordnet));
            Changed(nameof(CanConnect));
        }

        public int? FilterFeldID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value, nameof(FilterFeldID)); }
        }

        public bool TargetIsMerkmal => Zielart == FeldZielArt.Merkmal;
    }
}
