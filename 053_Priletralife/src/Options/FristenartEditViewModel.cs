/*
 * Wraps a FristenartViewModel and a list of Mandanten for an edit dialog and reports validity
 * through INotifyDataErrorInfo. Only HasErrors carries a result; GetErrors returns an empty list
 * for every property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

namespace Priletra.life.Options
{
    public class FristenartEditViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        public FristenartEditViewModel(FristenartViewModel Data, List<Mandanten> Mandanten)
        {
            this.Data = Data;
            this.Mandanten = Mandanten;
        }

        public FristenartViewModel Data { get; private set; }

        public List<Mandanten> Mandanten { get; private set; }

        public bool IsGlobalAdmin
        {
            get { return MainModule.GetRightsManager().User.IsGlobalAdmin; }
        }

        protected override bool ChangeTrackingEnabled => false;

        public IEnumerable GetErrors(string propertyName)
        {
            return Array.Empty<string>();
        }

        /// <summary>
        /// Recomputed on every read: a visible Vorfrist1 or Vorfrist2 needs a non-null, non-zero
        /// Wert, and Bezeichnung must not be null. Example: Vorfrist2Sichtbar true with
        /// AbstandVorfrist2.Wert 0 gives true, while an empty Bezeichnung passes.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                if (Data.Vorfrist1Sichtbar && (Data.AbstandVorfrist1.Wert == null || Data.AbstandVorfrist1.Wert == 0))
                {
                    return true;
                }

                if (Data.Vorfrist2Sichtbar && (Data.AbstandVorfrist2.Wert == null || Data.AbstandVorfrist2.Wert == 0))
                {
                    return true;
                }

                return Data.Bezeichnung == null;
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
    }
}
