/*
 * Keeps the single active order (Auftraege) in static fields that the whole application shares,
 * and publishes every change to it. Orders are loaded by ID through ActivateAuftragDelayed. Its
 * completion handler activates the result and then runs any callbacks that LoadAuftragThenAction
 * queued for that ID. Activation and closing update all cached fields together. Both refresh the
 * info pane, raise property notifications on the last constructed container and fire the global
 * CurrentAuftragChanged event. Instance properties let WPF bindings read the static state through
 * CurrentContainer.
 */
using Priletra.life.Dal.Entitaeten;
using Priletra.life.data.EntityClasses;
using Priletra.life.Dokumentation.Doku;
using Priletra.life.Managers;
using Raldero.Components.Threading;
using Raldero.Types.Enums;
using Raldero.Components.UI;
using Raldero.Components.Extensions;
using System.Windows;
using DevExpress.Xpf.Core;
using System.Windows.Threading;

namespace Priletra.life
{
    /// <summary>
    /// Hält Daten zum aktuell aktiven Auftrag
    /// </summary>
    /// <remarks>Wird in der MainModule.vb mit dem aktiven Auftrag verknüpft.</remarks>
    public class AuftragContainer : ViewModelBase
    {
        /// <summary>
        /// Shared info pane model; ActivateAuftragInternal and CloseAuftrag push the current order,
        /// or null, into it with ReadValues.
        /// </summary>
        public static CurrentProjectInfoPaneViewModel ProjectInfoPaneViewModel = new CurrentProjectInfoPaneViewModel();
        private static readonly List<Tuple<int, Action>> AfterLoadActions = [];
        /// <summary>
        /// Pending callbacks keyed by order ID, filled by LoadAuftragThenAction and drained by the
        /// load completion handler; several entries for the same ID are all run.
        /// </summary>
        private static readonly List<Tuple<int, Action>> DoAfterLoadActions = [];

        public static DelayedDispatcherTask<int, Auftraege> ActivateAuftragDelayed = new(id => AufträgeManager.GetAuftrag(id),
            (Auftrag, ex) =>
            {
                // A null result changes nothing and the exception argument is not inspected;
                // callbacks queued for that ID stay in the list until a later load of the same ID
                // returns an order.
                if (Auftrag != null)
                {
                    // Activation comes first so the callbacks already see the new AktivAuftrag.
                    ActivateAuftragInternal(Auftrag);
                    // Actions ausführen
                    Tuple<int, Action>[] Actions = DoAfterLoadActions.Where(x => x.Item1 == (Auftrag.ID)).ToArray();
                    // The matches are copied to an array first, because removing from
                    // DoAfterLoadActions while enumerating it directly would throw.
                    foreach (var ActionWithID in Actions)
                    {
                        var action = ActionWithID.Item2;
                        // Removing before invoking means a callback that throws is not left
                        // queued; the rest of this pass is then skipped as the exception
                        // propagates.
                        DoAfterLoadActions.Remove(ActionWithID);
                        action();
                    }
                }
            }, 200);

        public AuftragContainer()
        {
            // The most recently constructed instance receives the notifications raised by the
            // static methods; earlier instances are no longer notified.
            CurrentContainer = this;
        }


        #region  Public Properties

        public static int AktivAuftragID => _AuftragID;
        public static string AktivAuftragTypKürzel => _AuftragTyp;
        /// <summary>
        /// Yields 0 when no order is active or the active one has no type ID.
        /// </summary>
        public static int AktivAuftragTypID => _AuftragTypID ?? 0;
        public static Auftraege AktivAuftrag => _Auftrag;

        public static void LoadAuftragThenAction(int AuftragID, Action Action)
        {
            DoAfterLoadActions.Add(new Tuple<int, Action>(AuftragID, Action));
            // Zero delay starts the load at once; the action is added to DoAfterLoadActions, which
            // the completion handler reads.
            ActivateAuftragDelayed.StartWith(AuftragID, 0);
        }

        public static bool HasAuftrag => _Auftrag != null;

        #endregion

        #region  Public Command Methods

        /// <summary>
        /// Clears every cached value before notifying, so listeners of CurrentAuftragChanged read
        /// HasAuftrag as false and AktivAuftragID as 0.
        /// </summary>
        public static void CloseAuftrag()
        {
            _AktivAuftragName = string.Empty;
            _AuftragTyp = string.Empty;
            _AuftragTypID = null;
            _AuftragID = 0;
            _Auftrag = null;
            ProjectInfoPaneViewModel.ReadValues(null);
            CurrentContainer?.AuftragChanged();
            MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.CurrentAuftragChanged);
        }

        public static void ChooseAuftrag()
        {
            // The local variable shadows the static field; the selected order is not stored here
            // but reloaded by ID through the delayed task, and a null selection does nothing.
            Auftraege _Auftrag = Priletra.life.Dialog
                .ShowSelectDialog<Auftraege>(typeof(AuftraegePage), "Auftrag auswählen" );
            if (_Auftrag != null)
            {
                ActivateAuftragDelayed.StartWith(_Auftrag.ID);
            }
        }

        /// <summary>
        /// Lädt den aktuellen Auftrag erneut aus der Datenbank, sodass z.B. statistische Daten aktualisiert werden. 
        /// </summary>
        public static void ReloadAuftrag()
        {
            if (_Auftrag != null)
            {
                int id = _Auftrag.ID;
                // Clearing the field first is required: ActivateAuftragInternal skips an order
                // whose ID equals the current one, so without it the freshly loaded data would be
                // discarded.
                _Auftrag = null;
                LoadAuftragThenAction(id, new Action(() => MainWindow.Instance.UpdateAuftrag()));
            }
        }

        #endregion

        #region  Persistence Properties

        public Auftraege? Auftrag
        {
            get => _Auftrag;
            // Null assignments are ignored, so a binding cannot close the order; CloseAuftrag does
            // that. Assigning an order with the current ID is also a no-op.
            set
            {
                if (value != null)
                {
                    if ((_Auftrag == null || _Auftrag.ID != value.ID))
                    {
                        ActivateAuftragInternal(value);
                    }
                }
            }
        }

        #endregion

        #region  UI-Properties

        /// <summary>
        /// Visible only when an order is active, has a type, and that type does not map to
        /// Auftragstyp._gs_emaw.
        /// </summary>
        public Visibility AuftragTypVisibility => Raldero.Infrastructure.Extensions.BoolExtensions.ToVisibility((HasAuftrag && Auftrag.Typ != null && !(AufträgeManager.GetAuftragstyp(Auftrag.Typ) == Auftragstyp._gs_emaw)));

        #endregion

        #region  Methods

        /// <summary>
        /// InGe support wins over Emaw support when both flags are set; a null type yields the
        /// default label "Auftrag".
        /// </summary>
        private static void DetermineAuftragsbezeichnung(AuftraegeTypen? typ)
        {
            if (typ?.InGeUnterstuetzung == true)
            {
                _Auftragsbezeichnung = "Kurs";
            }
            else if (typ?.EmawUnterstuetzung == true)
            {
                _Auftragsbezeichnung = "Maßnahme";
            }
            else
            {
                _Auftragsbezeichnung = "Auftrag";
            }
        }

        private static void ActivateAuftragInternal(Auftraege Auftrag)
        {
            // The ID guard keeps a repeated load of the same order from refreshing the pane or
            // firing the global event again.
            if (_Auftrag == null || _Auftrag.ID != Auftrag.ID)
            {
                _Auftrag = Auftrag;

                if (Auftrag.Typ != null)
                    _AuftragTyp = Auftrag.Typ.Kuerzel;
                _AuftragTypID = Auftrag.TypID;
                _AktivAuftragName = Auftrag.Anzeigename;
                _AuftragID = Auftrag.ID;
                ProjectInfoPaneViewModel.ReadValues(Auftrag);
                DetermineAuftragsbezeichnung(Auftrag.Typ);
                CurrentContainer?.AuftragChanged();
                MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.CurrentAuftragChanged);
            }
        }
        /// <summary>
        /// Raises change notifications on this instance, including names of static properties, so
        /// bindings against the container refresh.
        /// </summary>
        public void AuftragChanged()
        {
            Changed(nameof(Auftrag));
            Changed(nameof(AuftragTypVisibility));
            Changed(nameof(AktivAuftragID));
            Changed(nameof(AktivAuftragName));
            Changed(nameof(Auftragsbezeichnung));
        }

        #endregion
        #region Private members
        private static int _AuftragID;
        private static string _AuftragTyp;
        private static int? _AuftragTypID;
        private static AuftragContainer CurrentContainer;
        private static int LadeID;
        private static Auftraege? _Auftrag;
        public static string _AktivAuftragName;
        private static string _Auftragsbezeichnung = "Auftrag";
        #endregion

        public static string AktivAuftragName
        {
            get => _AktivAuftragName;
        }
        public static string Auftragsbezeichnung
        {
            get => _Auftragsbezeichnung;
        }

        public static bool IsAuftragstyp(Auftragstyp AuftragMtValue)
        {
            if (!HasAuftrag)
                return false;
            
            // Matches the enum member's name against the type abbreviation, ignoring case under
            // the current culture; for example Auftragstyp._gs_emaw matches the abbreviation
            // "_GS_EMAW".
            return string.Equals(Enum.GetName(typeof(Auftragstyp), AuftragMtValue), AktivAuftragTypKürzel, StringComparison.CurrentCultureIgnoreCase);
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
