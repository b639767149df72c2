/*
 * Supplies the choices for a filter field that is edited by picking from a list. For the link data
 * types, the values come from the matching Listings collection, projected to one display text per
 * item and sorted. For any other data type, the field's own entries are used, sorted by their
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Qualliservices.QLViews;
using Raldero.Infrastructure.BaseClasses;
using Ql.ModelTools.LinqHelper;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class SelectFilterFieldViewModel : FilterFieldEditorViewModel
    {

        public IEnumerable<string> SelectableEntries
        {
            get
            {
                // The data type is cast to FilterfeldDatentypLink; values outside the six listed
                // cases fall through to the default branch.
                switch ((FilterfeldDatentypLink)this.OriginalItem.Datentyp)
                {
                    case FilterfeldDatentypLink.Sprache:
                        // Each read of the property builds a new sorted array from the Listings
                        // collection. OrderBy on strings uses the default comparer, which follows
                        // the current culture.
                        return Listings.Sprachen.Select(x => x.NameGerman).Select(x => x).OrderBy(x => x).ToArray();
                    case FilterfeldDatentypLink.Sportart:
                        return Listings.Sportarten.Select(x => x.Bezeichnung).Select(x => x).OrderBy(x => x).ToArray();
                    case FilterfeldDatentypLink.Fachverband:
                        return Listings.Fachverbände.Select(x => x.Bezeichnung).Select(x => x).OrderBy(x => x).ToArray();
                    case FilterfeldDatentypLink.Staatsangehörigkeit:
                        return Listings.Staatsangehörigkeiten.Select(x => x.Name).Select(x => x).OrderBy(x => x).ToArray();
                    case FilterfeldDatentypLink.Land:
                        return Listings.Länder.Select(x => x.Kurzname).Select(x => x).OrderBy(x => x).ToArray();
                    case FilterfeldDatentypLink.Berufsfeld:
                        return Listings.Berufsfelder.Select(x => x.Bezeichnung).Select(x => x).OrderBy(x => x).ToArray();
                    default:
                        // With zero entries, the getter throws NotImplementedException naming the
                        // data type. With one or more entries, it returns a lazy sequence of entry
                        // texts sorted by that text rather than an array.
                        if (this.OriginalItem.Eintraege.Count >= 1)
                        {
                            return this.OriginalItem.Eintraege.OrderBy(x => x.OriginalItem.Eintrag).Select(x => x.OriginalItem.Eintrag);
                        }

                        throw new NotImplementedException($"Data source '{this.OriginalItem.Datentyp}' is not implemented yet.");
                }
            }
        }


        public SelectFilterFieldViewModel(FilterFieldViewModel item)
            : base(item)
        {
        }

        public SelectFilterFieldViewModel()
        {
        }
    }
}
