/*
 * Holds the Kursnet profile id of an order configuration for editing, together with an
 * AccountManager.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using System;
using Priletra.life.Kursnet;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class KursnetConfigViewModel : Raldero.Components.UI.ViewModelBase
    {
        public AccountManager AccountManager { get; } = new();

        public KursnetConfigViewModel(ConfigurationViewModel AuftragConfig, AuftraegeKonfig AuftragDbKonfig)
        {
            // The profile id is taken from the stored order configuration; ChangeTrackingEnabled
            // lets the base track later edits.
            ProfileId = AuftragDbKonfig.KursNetProfileId;
        }

        public Guid? ProfileId
        {
            get { return GetValue<Guid?>(); }
            set { SetValue<Guid?>(value); }
        }


        protected override bool ChangeTrackingEnabled => true;
    }
}
