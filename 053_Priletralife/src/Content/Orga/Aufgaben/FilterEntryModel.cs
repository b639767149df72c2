/*
 * Holds one filter option: an icon template key and display text, both settable only through the
 * constructor, plus a predicate that decides which CustomHandlungsbedarfViewModel entries pass the
 * filter.
 */
using System;

namespace Priletra.life.Content.Orga.Aufgaben
{
    public class FilterEntryModel
    {
        public string IconTemplateKey { get; private set; }
        public string DisplayText { get; private set; }
        internal Func<CustomHandlungsbedarfViewModel, bool> Predicate;

        public FilterEntryModel(string IconTemplateKey, string DisplayText, Func<CustomHandlungsbedarfViewModel, bool> Predicate)
        {
            this.IconTemplateKey = IconTemplateKey;
            this.DisplayText = DisplayText;
            this.Predicate = Predicate;
        }
    }
}
