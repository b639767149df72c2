/*
 * Edits which responsibility types are linked to a deadline item. The constructor preselects the
 * types the item already references. Callers change SelectedZust and then call ApplySelectedZust
 * to write the selection back into the item's reference list. Removal is only a soft delete:
 * deselected references stay in the list with their deleted flag set, and reselecting one clears
 * that flag instead of adding a duplicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Components.UI;
using Priletra.life.Content.Orga.Fristen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Responsibilities;

namespace Priletra.life.Fristen
{
    public class FristEditViewModel : ViewModelBase
    {
        

        public FristEditViewModel(FristViewModel item, ResponsibilityTypeViewModel[] zuständigkeiten)
        {
            Origin = item;
            Zuständigkeiten = zuständigkeiten;
            // Preselects every type already referenced by the deadline, excluding references
            // flagged as deleted.
            SelectedZust = Zuständigkeiten.Where(x => item.ZustReferenzen.Any(z => z.ZustArt.ID == x.ID && !(z.TechDaten?.Geloescht ?? false))).ToList<object>();

        }

        public ResponsibilityTypeViewModel[] Zuständigkeiten { get; set; }
        /// <summary>
        /// Holds plain objects, but ApplySelectedZust reads only the ResponsibilityTypeViewModel
        /// entries through OfType, so any other entries are ignored.
        /// </summary>
        public List<object> SelectedZust { get; set; }
        public FristViewModel Origin { get; set; }

        protected override bool ChangeTrackingEnabled => true;

        public void ApplySelectedZust()
        {
            foreach (var item in SelectedZust.OfType<ResponsibilityTypeViewModel>())
            {
                // A type with no reference yet gets a new reference wrapping its OriginalItem.
                if (!Origin.ZustReferenzen.Any(x => x.ZustArt.ID == item.ID))
                {
                    Origin.ZustReferenzen.Add(new FristZustReferenzenViewModel() {ZustArt = item.OriginalItem});
                }
                else if (Origin.ZustReferenzen.Single(x => x.ZustArt.ID == item.ID).TechDaten?.Geloescht ?? false)
                {
                    Origin.ZustReferenzen.Single(x => x.ZustArt.ID == item.ID).TechDaten.Geloescht = false;
                }
            }
            // Any reference whose type is no longer selected is flagged as deleted rather than
            // removed from the list.
            foreach (var item in Origin.ZustReferenzen.Where(x => !SelectedZust.OfType<ResponsibilityTypeViewModel>().Any(z => x.ZustArt.ID == z.OriginalItem.ID)))
            {
                item.TechDaten.Geloescht = true;
            }
        }
    }
}
