using Priletra.life.data.EntityClasses;
using Priletra.life.Types.Enums;

using System;
using System.Collections.Generic;

namespace Priletra.life.Kursnet
{
    /// <summary>
    /// Abbildung eines Kursnet-Zugangs, bestehend aus Benutzername, Passwort und zugehöriger Angebotskennung
    /// </summary>
    public class Account
        :Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Change tracking is turned off because accounts are stored as a whole via XML in the
        /// settings.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;

        public Guid ID { get; set; }

        /// <summary>
        /// Anmeldename des Benutzers
        /// </summary>
        public string DisplayName { get; set; } = default!;

        public string Username { get; set; } = default!;
        public string Password { get; set; } = default!;

        /// <summary>
        /// Responsibilities and Agreement are serialized with the account, so their types must stay
        /// XML-serializable.
        /// </summary>
        public List<KursnetAccountZuständigkeitViewModel> Responsibilities { get; set; } = default!;

        /// <summary>
        /// Die dem Account zugehörige Kursnet-Vereinbarung
        /// </summary>
        public Priletra.openQcat.Models.KursnetAgreement? Agreement { get; set; } = null!;

        public int CatalogVersion { get; set; } = 0;
        
        /// <summary>
        /// Returns the next number without storing it, e.g. 4 gives 5 while CatalogVersion stays 4
        /// until it is set.
        /// </summary>
        public int GetNewCatalogVersion()
        {
            return CatalogVersion + 1;
        }
    }
}
