/*
 * Loads the current user's certificate rows and history rows through Entity Framework Core and
 * wraps them in view models for the certificate page. A single shared instance is reached through
 * Instance. The private query builders return queries that have not yet run. The wrappers above
 * them open a data context for each call and materialize the results before that context is
 * disposed. Overloads that take a context let the caller keep tracked entities for saving.
 */
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Sicherheit.Zertifikate.ViewModels;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Priletra.life.data;
using Priletra.life.Identity;

namespace Priletra.life.Content.Sicherheit.Zertifikate.Managers
{
    internal class CertificateManager
    {
        private static CertificateManager _Instance;
        public CertificateManager()
        {
            // The guard only trips after Instance has created and stored an instance; a
            // construction before that succeeds.
            if (_Instance is not null)
                throw new InvalidOperationException("This class is singleton.");
        }
        internal static CertificateManager Instance => _Instance ??= new();

        #region Private Methoden Zertifikat und Abo-Modul

        private async Task<(Certificates certificate, CertificatesHistory[] certificateHistory)> GetCertificateAndHistoryAsync(QlDataContext db, int userId, ZertifikatVerwendungszweck? purpose, bool asNoTracking = false)
        {
            // The two queries run one after the other on the same context, because a DbContext
            // does not allow overlapping operations. FirstOrDefaultAsync yields null when the user
            // has no certificate row.
            var certificate = await GetCertQuery(db, userId, purpose, asNoTracking).FirstOrDefaultAsync();
            var certificateHistory = await GetCertHistoryQuery(db, userId, purpose, asNoTracking).ToArrayAsync();
            return (certificate, certificateHistory);
        }
        private async Task<(Certificates certificate, CertificatesHistory[] certificateHistory)> GetCertificateAndHistoryAsync(int userId, ZertifikatVerwendungszweck? purpose, bool asNoTracking = false)
        {
            // The context is disposed when this method returns, so the inner call must finish
            // materializing its results before that.
            await using var db = ConnectionManager.NewDataContext(nameof(GetCertificateAndHistoryAsync));
            return await GetCertificateAndHistoryAsync(db, userId, purpose, asNoTracking);
        }

        private async Task<CertificatesHistory[]> GetCertificateHistoriesAsync(int certificateUserId, ZertifikatVerwendungszweck? purpose, bool asNoTracking = false)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(GetCertificateHistoriesAsync));
            return await GetCertHistoryQuery(db, certificateUserId, purpose, asNoTracking).ToArrayAsync();
        }

        private async Task<Certificates[]> GetCertificatesAsync(int userId, ZertifikatVerwendungszweck? purpose, bool asNoTracking = false)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(GetCertificatesAsync));
            return await GetCertQuery(db, userId, purpose, asNoTracking).ToArrayAsync();
        }

        private IQueryable<Certificates> GetCertQuery(QlDataContext db, int userId, ZertifikatVerwendungszweck? purpose, bool asNoTracking = false)
        {
            var query = db.Certificates.Where(x => x.UserID == userId);
            // Untracked queries fit read-only view model loading, while tracked ones let changes
            // be saved through the same context.
            if (asNoTracking)
                query = query.AsNoTracking();

            return query;
        }
        private IQueryable<CertificatesHistory> GetCertHistoryQuery(QlDataContext db, int userId, ZertifikatVerwendungszweck? purpose, bool asNoTracking = false)
        {
            // History rows are matched on CertificateID against the passed user id, which is the
            // same value the certificate view model writes into new history entries.
            var query = db.CertificatesHistory.Where(x => x.CertificateID == userId);
            if (asNoTracking)
                query = query.AsNoTracking();

            return query;
        }

        #endregion Private Methoden Zertifikat und Abo-Modul

        #region Internal Methoden Zertifikat und Abo-Modul

        internal async Task<Certificates> GetCertificateAsync(QlDataContext db, int userId, ZertifikatVerwendungszweck? purpose = null)
        {
            // Uses the caller's context without AsNoTracking, so the returned entity stays tracked
            // there; the history part of the tuple is dropped.
            return (await GetCertificateAndHistoryAsync(db, userId, purpose)).certificate;
        }

        private async Task<ZertifikatViewModel> GetZertifikatViewModel(ZertifikatVerwendungszweck? purpose, ZertifikatePageViewModel parent)
        {
            var certModel = await GetCertificateAndHistoryAsync(IdentityManager.User.UserId, purpose, true);
            var offer = certModel.certificate;
            var vm = new ZertifikatViewModel(offer, parent);

            return vm;
        }
        #endregion Internal Methoden Zertifikat und Abo-Modul

        #region Internal Statische Methoden

        /// <summary>
        /// Ruft die ViewModels für die Zertifikat- und Abo-Verwaltung ab.
        /// </summary>
        internal async Task<IEnumerable<ZertifikatViewModel>> GetZertifikatViewModelsAsync(ZertifikatePageViewModel parent)
        {
            // Builds one view model for each certificate row of the current user, or an empty list
            // when there are none; each view model loads its history later.
            var items = await GetCertificatesAsync(IdentityManager.User.UserId, null, true);
            var zertifikatViewModels = new List<ZertifikatViewModel>();

            foreach (var offer in items)
            {
                zertifikatViewModels.Add(new ZertifikatViewModel(offer, parent));
            }
            return zertifikatViewModels;
        }

        internal async Task<IEnumerable<ZertifikatVerlaufViewModel>> GetZertifikatVerlaufViewModelsAsync(int certificateUserId, ZertifikatVerwendungszweck? purpose)
        {
            var histories = await GetCertificateHistoriesAsync(certificateUserId, purpose, true);
            // The Select is deferred over the loaded array, so every enumeration creates new view
            // models; the certificate view model enumerates it once with ToArray.
            return histories.Select(x => new ZertifikatVerlaufViewModel(x));
        }

        #endregion Interal Statische Methoden
    }
}
