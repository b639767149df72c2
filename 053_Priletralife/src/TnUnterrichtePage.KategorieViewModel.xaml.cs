/*
 * Backs one category entry in the lesson overview with a template list that loads lazily in the
 * background. Reading Vorlagen starts the load, which either queries non-deleted, non-archived
 * lessons of the category KatID or copies the parent's planned lessons when only TnvID is set. The
 * completion step, run after the background work, stores the list and raises change notifications
 * so bindings fetch it again. ResetVorlagen clears the list, and the next read of Vorlagen loads
 * it again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Priletra.life.Controls.Zielzuordnung;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public partial class TnUnterrichtePage : BasePage
    {
    }

    #region Übersicht Zuordnungen

    public class TnUnterrichtePageKategorieViewModel : EntryViewModelBase<TnUnterrichtePageKategorieViewModel>
    {
        /// <summary>
        /// Picks category lessons as the source; this takes precedence over TnvID when both are
        /// set.
        /// </summary>
        public int? KatID = null;
        /// <summary>
        /// Used only when KatID is null; selects the parent's planned lessons as the source.
        /// </summary>
        public int? TnvID = null;

        public TnUnterrichteViewModel Parent { get; set; }

        public void SetParent(TnUnterrichteViewModel Parent)
        {
            this.Parent = Parent;
        }

        public TnUnterrichtePageKategorieViewModel(TnUnterrichteViewModel Parent)
        {
            SetParent(Parent);
        }

        public string Bezeichnung { get; set; }

        private ObservableCollection<TnUnterrichtVorlageViewModelBase> _Vorlagen = null;

        public bool IsVorlagenLoaded => (_Vorlagen != null);

        public void LoadVorlagen()
        {
            if (_Vorlagen == null)
            {
                // Runs the object-argument overload in the background, then hands its result to
                // LoadVorlagenComplete on the dispatcher.
                Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(LoadVorlagen, LoadVorlagenComplete, null);
            }
        }

        public ObservableCollection<TnUnterrichtVorlageViewModelBase> Vorlagen
        {
            get
            {
                // The first read returns null; the list only arrives through the later "Vorlagen"
                // change notification.
                LoadVorlagen();
                return _Vorlagen;
            }
        }

        public void ResetVorlagen()
        {
            _Vorlagen = null;
        }

        private object LoadVorlagen(object arg)
        {
            if (KatID != null)
            {
                using (var ctx = ConnectionManager.NewDataContext("LoadVorlagen"))
                {
                    return ctx.Unterrichte.Where(x => x.KategorieID == KatID.Value == true && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false).OrderBy(x => x.Bezeichnung).Select(x => new TnUnterrichteKursVorlageViewModel() { DbEntry = x, Bezeichnung = x.Bezeichnung, Lernziel = x.Lernziel, LehrkraftID = x.LehrkraftID, LehrkraftName = (x.LehrkraftID.HasValue && x.LehrkraftID > 0) == true ? x.Lehrkraft.Name : null, Zeitraum = x.Zeitraum, Bemerkungen = x.Bemerkungen }).ToListSafe();
                }
            }
            if (TnvID != null)
            {
                // A LehrkraftID of null or zero leaves LehrkraftName null, so Lehrkraft is not
                // read.
                return Parent.GeplanteUnterrichte.Select(x => new TnGeplanterUnterrichtVorlageViewModel() { DbEntry = x.DbEntry, Bezeichnung = x.DbEntry.Bezeichnung, LehrkraftID = x.LehrkraftID, LehrkraftName = x.LehrkraftID > 0 == true ? x.DbEntry.Lehrkraft.Name : null, LehrkraftQL5 = x.LehrkraftQL5, Zeitraum = x.DbEntry.Zeitraum, Bemerkungen = x.DbEntry.Bemerkung }).ToList();
            }
            // With neither ID set, the completion step ignores the null and the list stays
            // unloaded.
            return null;
        }

        private void LoadVorlagenComplete(object Result)
        {
            if (Result != null)
            {
                // An Exception handed back as the result is rethrown on the dispatcher side
                // instead of being stored as the list.
                if (Result is Exception)
                {
                    throw (Exception)Result;
                }
                else
                {
                    this._Vorlagen = new ObservableCollection<TnUnterrichtVorlageViewModelBase>(((IEnumerable<TnUnterrichtVorlageViewModelBase>)Result));
                    this.Changed("Vorlagen");
                    this.Changed("IsVorlagenLoaded");
                }
            }
        }

        /// <summary>
        /// True exactly when LoadVorlagen takes the planned-lesson branch.
        /// </summary>
        public bool IsGeplanterUnterrichte => (KatID == null && TnvID != null);

    }

    #endregion
}
