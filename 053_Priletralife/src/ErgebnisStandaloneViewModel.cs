/*
 * Shows one measure result on its own by driving an embedded ErgebnisGesamtViewModel. Setting
 * AuftragID or BoundErgebnis runs Initialize. Initialize loads the order's configuration from the
 * database, fills the embedded item's lists, then copies the bound result's values into it and
 * hides its title. Nothing loads unless DataItem and AuftragID are both set. DataItem has no
 * change handler, so it has to be assigned before the other two properties to take effect.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.Linq;
using Raldero.Components.UI;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using System.Windows;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using Raldero.Types.Enums;
using System.Security;
using Microsoft.EntityFrameworkCore;
namespace Priletra.life
{
    public class ErgebnisStandaloneViewModel : ViewModelBase
    {
        public ErgebnisGesamtViewModel DataItem
        {
            get { return GetValue<ErgebnisGesamtViewModel>(); }
            set { SetValue(value); }
        }

        public Massnahmeergebnisse BoundErgebnis
        {
            get { return GetValue<Massnahmeergebnisse>(); }
            set { SetValue(value, OnBoundErgebnisChanged); }
        }

        /// <summary>
        /// Assigning null leaves the embedded item as it was; it is not cleared.
        /// </summary>
        private void OnBoundErgebnisChanged()
        {
            if (BoundErgebnis != null)
            {
                Initialize();
                InitDataItem();
            }
        }

        private void InitDataItem()
        {
            if (DataItem != null && BoundErgebnis != null)
            {
                DataItem.ReadValues(BoundErgebnis);
                DataItem.TitleVisibility = Visibility.Collapsed;
            }
        }

        public int? AuftragID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value, OnAuftragIDChanged); }
        }

        private void OnAuftragIDChanged()
        {
            Initialize();
        }

        private void Initialize()
        {
            if (AuftragID != null && DataItem != null)
            {
                using (QlDataContext dc = ConnectionManager.NewDataContext("Initialize"))
                {
                    // SingleOrDefault gives null when the order has no configuration row, and
                    // throws if it has more than one.
                    var auftragKonfig = dc.AuftraegeKonfig.Where(d => d.AuftragID == AuftragID.Value)
                        .Select(d => new
                        {
                            TypID = d.Auftrag.TypID,
                            BeendigungsgründeType = d.BeendigungsgründeType,
                            VerbleibsgründeType = d.VerbleibsgründeType,
                        }).AsNoTracking().SingleOrDefault();
                    // Without a configuration row, TypID is passed as null and both reason types
                    // fall back to 2 before the cast to GründeTypen.
                    DataItem.InitializeLists(auftragKonfig?.TypID, AuftragID.Value, null,
                        (GründeTypen)(auftragKonfig?.BeendigungsgründeType ?? 2),
                        (GründeTypen)(auftragKonfig?.VerbleibsgründeType ?? 2),
                        BoundErgebnis);
                }
                InitDataItem();
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
