/*
 * Wraps one teaching material as a checkable item and writes each toggle of IsChecked straight to
 * the AuftraegeLehrmittel link table for the order ActAuftragID. The caller must assign db,
 * ActAuftragID and Lehrmittel before toggling; while db is null a toggle only changes the flag.
 * The item disposes db in Dispose.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Dispatcher;

namespace Priletra.life
{
    public class ExtendedLehrmittel : IDisposable
    {
        /// <summary>
        /// Every query and save on this context runs inside lock(db), so items that share one
        /// context take turns using it.
        /// </summary>
        internal QlDataContext db = null;
        internal int ActAuftragID = 0;

        private bool _IsChecked = false;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                // The flag is stored before the sync reads it. Setting the same value again is
                // harmless, because a row is only inserted when missing and only removed when
                // present.
                _IsChecked = value;
                AddDelLehrmittel();
            }
        }

        public Lehrmittel Lehrmittel
        {
            get;
            set;
        }

        private void AddDelLehrmittel()
        {
            if (db != null)
            {
                AuftraegeLehrmittel LehrmittelToDelete;

                lock (db)
                {
                    // SingleOrDefault throws if the order links the same material more than once.
                    LehrmittelToDelete = db.AuftraegeLehrmittel.Where(x => x.AuftragID == ActAuftragID && x.LehrmittelID == Lehrmittel.ID).SingleOrDefault();
                }

                // Checked with no link inserts a row with Art 0; unchecked with a link removes it.
                // Each change is saved at once, and the other two cases do nothing.
                if (IsChecked)
                {
                    if (LehrmittelToDelete == null)
                    {
                        lock (db)
                        {
                            db.AuftraegeLehrmittel.Add(new AuftraegeLehrmittel { AuftragID = ActAuftragID, LehrmittelID = Lehrmittel.ID, Art = 0 });
                            db.SaveChanges();
                        }
                    }

                }
                else
                {
                    if (LehrmittelToDelete != null)
                    {
                        lock (db)
                        {
                            db.AuftraegeLehrmittel.Remove(LehrmittelToDelete);
                            db.SaveChanges();
                        }
                    }
                }

            }
        }

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            // The finalizer passes false and skips the context, because that managed object may
            // already have been finalized.
            if (disposing)
            {
                if (db != null) db.Dispose();

                db = null;
            }
        }

       
        ~ExtendedLehrmittel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion


    }

}
