/*
 * Backs the page for editing an order's BAMF/InGe course data. ApplyInGeDaten stores the InGe
 * record, builds one teaching-time row per weekday and derives the billing data from the order's
 * single primary debtor. Each row is built with this instance, which implements
 * IStundenzahlChanged, and WochenStundenChanged re-announces the weekly total in Wochenstunden.
 * While the course is admitted by BAMF, InGeIsReadOnly locks the course fields. BamfActionCommand
 * lifts that lock for this instance once the user confirms that the data were corrected manually
 * at BAMF.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Priletra.emaw.Core;
using Priletra.life.Content.Auftrag.Inge;
using Priletra.life.Content.Auftrag.InGe.ViewModels;
using Priletra.life.Content.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.Identity;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security;
using System.Windows;

namespace Priletra.life
{
    public class AuftraegeBearbeitenBamfPageViewModel : ViewModelBase, IStundenzahlChanged
    {
        /// <summary>
        /// Backing field of InGeDaten; assign through the property so the Kursart sync, the
        /// notifications and the InGeData rebuild run.
        /// </summary>
        AuftraegeInGeDaten sbq;

        public LehrmittelViewModel LehrmittelData { get; } = new LehrmittelViewModel();

        public AuftraegeBearbeitenBamfPageViewModel()
        {
            Unterrichtszeiten = new();

            BamfActionCommand = new RelayCommand<Object>(BamfActionCommandExecuted, BamfActionCanExecute);

            // Forwards a chosen course type to LehrmittelData so the teaching-material selection
            // follows it.
            KursartChangedAction = x =>
            {
                LehrmittelData.SelectedKursart = x;
            };

        }

        public Action<int> KursartChangedAction { get; }

        /// <summary>
        /// The setter reads value.Kursart directly, so value must not be null. It syncs Kursart
        /// first, then notifies, then replaces InGeData with a new wrapper around the same record.
        /// </summary>
        public AuftraegeInGeDaten InGeDaten
        {
            get => sbq; set
            {
                sbq = value;
                if (sbq.Kursart.HasValue)
                {
                    LehrmittelData.SelectedKursart = (int)sbq.Kursart;
                }
                Changed(nameof(InGeDaten));
                // Listeners of Unterrichtszeiten are notified here too, although the collection
                // itself is only replaced in ApplyInGeDaten.
                Changed(nameof(Unterrichtszeiten));

                InGeData = new(value);
            }
        }

        public AuftragInGeDatenViewModel InGeData
        {
            get => GetValue<AuftragInGeDatenViewModel>();
            set => SetValue(value);
        }


        public BankverbindungViewModel[] Bankverbindungen
        {
            get
            {
                // Every read opens and disposes its own data context, so each binding read queries
                // the database again; the result is not cached.
                using var db = ConnectionManager.NewDataContext("Bankverbindungen");

                // Only non-deleted accounts of the current client's firm are returned. The first
                // ToArray loads the rows before they are wrapped, so the wrapper constructor runs
                // in memory while the context is still open.
                return db.Bankverbindungen.AsNoTracking().WhereNotDeleted().Where(x => x.FirmaID == IdentityManager.ClientId).ToArray().Select(x =>
                {
                    return new BankverbindungViewModel(x);
                }).ToArray();
            }
        }

        public ObservableCollection<AuftragUnterrichtszeitViewModel<InGeKursform>> Unterrichtszeiten
        {
            get => GetValue<ObservableCollection<AuftragUnterrichtszeitViewModel<InGeKursform>>>();
            set => SetValue(value, WochenStundenChanged);
        }

        /// <summary>
        /// Steps run in order: store the record, build rows, fill missing weekdays, sort, derive
        /// billing data, then refresh the lock properties. Any exception is written to the console
        /// and rethrown unchanged.
        /// </summary>
        public void ApplyInGeDaten(AuftraegeInGeDaten InGeDaten)
        {
            try
            {
                this.InGeDaten = InGeDaten;

                List<AuftragUnterrichtszeitViewModel<InGeKursform>> zeiten = new(InGeDaten.Unterrichtszeiten.Select(x => new AuftragUnterrichtszeitViewModel<InGeKursform>(x, this)));

                // Indices 0 to 6 cover seven weekdays, and any day without a stored row gets an
                // empty placeholder with Form 0. For example, stored rows for days 1 and 3 lead to
                // five placeholders, seven rows in all. Stored duplicates of a day are kept, since
                // only absence is checked.
                for (int tagIndex = 0; tagIndex <= 6; tagIndex++)
                {
                    if (!zeiten.Any(U => U.Wochentag == (WochentagEnum)tagIndex))
                    {
                        zeiten.Add(new AuftragUnterrichtszeitViewModel<InGeKursform>(new AuftraegeInGeDatenUnterrichtszeiten { InGeDaten = InGeDaten, Wochentag = tagIndex, Form = 0 }, this));
                    }
                }

                // Sorting by Wochentag gives day order, and assigning through the setter runs
                // WochenStundenChanged.
                Unterrichtszeiten = new(zeiten.OrderBy(x => x.Wochentag));

                ApplyAbrechnungsrelevanteDaten(InGeDaten.Auftrag);


                // These names are passed as strings and must match the property names exactly.
                Changed("InGeIsReadOnly");
                Changed("LockedHintVisibility");
                Changed("LockedHint");

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        private void ApplyAbrechnungsrelevanteDaten(Auftraege auftrag)
        {
            try
            {
                // Single throws when the order has no primary debtor or more than one.
                int PrimaerDebitorID = auftrag.Debitoren.Single(x => x.IstPrimaer == true).ID;

                AbrechnungsrelevanteDaten = new(auftrag.Stufen, auftrag.Kosten, auftrag.ID, PrimaerDebitorID, this);
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex);
                // Every exception in the try block, not only the one from Single, is replaced by
                // this message; the original exception is only written to the console.
                throw new ArgumentException("Dem Auftrag ist kein oder mehr als ein primärer Debitor zugeordnet. Es wird an dieser Stelle genau einer benötigt. Korrigieren Sie dies in den Auftragsstammdaten.");
            }

        }

        public AbrechnungsrelevanteDatenViewModel AbrechnungsrelevanteDaten
        {
            get => GetValue<AbrechnungsrelevanteDatenViewModel>();
            set => SetValue(value);
        }

        public bool InGeIsReadOnly
        {
            get
            {
                // The user override wins over the status. A null InGeDaten yields false, so
                // nothing is locked before data are applied.
                if (IsReadOnlyOverride) return false;
                return InGeDaten?.BamfZulassungsstatus == (int)BamfZulassungsstatus.Zugelassen;
            }
        }
        public Visibility LockedHintVisibility
        {
            get => InGeIsReadOnly.ToVisibility();
        }

        public string LockedHint
        {
            get
            {
                if (InGeIsReadOnly)
                {
                    return @"Einige Angaben im Bereich ""Angaben zum Kurs"" sind schreibgeschützt, da der Kursbeginn bereits gemeldet wurde. Diese Daten sind über die InGe-Online-Schnittstelle nicht mehr änderbar. Wenden Sie ggfs. an die zuständige Regionalstelle des BAMF. Danach können Sie die ";
                }
                return string.Empty;
            }
        }

        public RelayCommand<Object> BamfActionCommand { get; private set; }

        /// <summary>
        /// Set only by BamfActionCommand and never reset here, so once unlocked the page stays
        /// editable for this instance.
        /// </summary>
        private bool IsReadOnlyOverride;

        /// <summary>
        /// The command is enabled only while the data are locked, because its only effect is to
        /// unlock them.
        /// </summary>
        private bool BamfActionCanExecute(Object Parameter) { return InGeIsReadOnly; }

        private void BamfActionCommandExecuted(Object Parameter)
        {
            // Only a Yes answer sets the override and refreshes the three dependent properties;
            // any other answer leaves the lock unchanged.
            if (Msg.Show("Kursangaben", "Kursangaben korrigieren", @"Die Änderungen der Angaben zum Kurs können nicht über die BAMF-Schnittstelle übertragen werden. Daher ist die Korrektur der Daten nur zulässig, wenn die Daten beim BAMF bereits manuell geändert wurden.<br/><br/>Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {

                IsReadOnlyOverride = true;
                Changed("InGeIsReadOnly");
                Changed("LockedHintVisibility");
                Changed("LockedHint");
            }
        }

        public int Wochenstunden
        {
            get
            {
                // Null Stundenzahl counts as 0. For example, rows with 3, null and 4 hours give 7,
                // and a null collection gives 0.
                var x = Unterrichtszeiten;

                if (x == null) return 0;
                else return x.Sum(x => x.Stundenzahl.GetValueOrDefault());
            }
        }

        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// The Unterrichtszeiten setter also calls this when the collection is replaced.
        /// </summary>
        public void WochenStundenChanged()
        {
            Changed(nameof(Wochenstunden));
        }
    }
}
