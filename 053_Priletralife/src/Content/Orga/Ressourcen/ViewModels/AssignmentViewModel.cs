/*
 * Wraps one resource assignment entity row for a WPF view. ReadValues copies the entity's columns
 * into change-notifying properties and then derives a status text, a status brush and a
 * server-info caption; WriteValues copies them back and assigns each scalar column only when it
 * differs. Whether the row can be edited follows from three stored states (State, ServerState,
 * StatusState) plus Id, and their setters raise notifications for the derived IsReadOnly,
 * IsEnabled and CombinedState. When the resource counts in days, times are cut to midnight, and
 * every WriteValues call also moves the assignment into a working, read-only server state. The
 * owning resource is either passed to a constructor or loaded from the database by
 * UpdateAssociatedDataAsync.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using Raldero.Enums;
using Raldero.Infrastructure;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Media = System.Windows.Media;
using System.Windows.Media.Animation;
using Brush = System.Windows.Media.Brush;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels
{
    public class AssignmentViewModel : SingleDbDataItemViewModel<RessourcenZuweisung>
    {
        #region Constructor and Initialization
        /// <summary>
        /// Creates the view model without an owning resource, so ReadValues skips the day
        /// truncation because Resource is null.
        /// </summary>
        public AssignmentViewModel(RessourcenZuweisung OriginalItem)
            : this(OriginalItem, null)
        {
            // Empty
        }

        /// <summary>
        /// Order matters: Initialize must create TechDaten and Resource must be assigned before
        /// ReadValues, because ReadValues hands TechDaten to WriteTechDaten and reads the
        /// resource's time unit. A null OriginalItem leaves every value at its default except
        /// State, which becomes InputMask.
        /// </summary>
        public AssignmentViewModel(RessourcenZuweisung OriginalItem, ResourceViewModel Resource)
        {
            Initialize();
            this.OriginalItem = OriginalItem;
            this.Resource = Resource;
            ReadValues(OriginalItem);
        }

        /// <summary>
        /// Used to create an assignment before a resource exists
        /// (hence no ResourceId can be set yet)
        /// </summary>
        public AssignmentViewModel(int virtualBookingNo, ResourceViewModel resource)
            : this((RessourcenZuweisung)null, resource)
        {
            // The chained constructor has already run ReadValues with null, so at this point State
            // is InputMask, Id is 0 and ResourceId is 0.
            this.VirtualBookingNo = virtualBookingNo;
            if (resource?.Type != null)
            {
                // Without a resource or resource type, SourceType keeps its enum default.
                this.SourceType = resource.Type.DefaultSourceType;
            }
        }

        private void Initialize()
        {
            this.TechDaten = new TechDatenType();
        }
        #endregion

        #region Properties

        public ResourceViewModel Resource
        {
            get { return GetValue<ResourceViewModel>(); }
            private set { SetValue<ResourceViewModel>(value); }
        }

        public bool IsBackgroundRefreshing
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public int? VirtualBookingNo
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public int Id
        {
            get { return GetValue<int>(); }
            set
            {
                SetValue(value, () =>
                {
                    // Id is part of GetIsServerStateReadOnly, so changing it can flip IsReadOnly;
                    // for example, a row in Working state is editable with Id 0 and turns
                    // read-only once it receives a real Id.
                    RaisePropertiesChanged(nameof(IsReadOnly), nameof(IsEnabled));
                });
            }
        }

        public int ResourceId
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public ResourceAssignmentSourceType SourceType
        {
            get { return GetValue<ResourceAssignmentSourceType>(); }
            set { SetValue(value); }
        }

        public int SourceId
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string SourceDisplayText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Source
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public decimal Amount
        {
            get { return GetValue<decimal>(); }
            set { SetValue(value); }
        }

        public decimal? AmountDisplayValue
        {
            // Zero is mapped to null so a bound field shows empty instead of 0; Amount 0 gives
            // null, and 2.5 gives 2.5.
            get { return Amount != 0 ? Amount : null; }
        }

        public string Notes
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string ServerInfo
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string ServerInfoCaption
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        private void DetermineServerInfoCaption()
        {
            // Only called from ApplyStateInfo, so the caption follows ServerState only as of the
            // last ReadValues.
            ServerInfoCaption = EnumHelper<ResourceServerState>.GetDisplayName(ServerState);
        }

        /// <summary>
        /// base state as stored in database
        /// </summary>
        public ResourceServerState ServerState
        {
            get { return GetValue<ResourceServerState>(); }
            set
            {
                SetValue(value, () =>
                {
                    // Dependent properties are notified because IsReadOnly, IsServerStateReadOnly
                    // and CombinedState all read ServerState.
                    RaisePropertiesChanged(nameof(IsReadOnly), nameof(IsEnabled), nameof(CombinedState));
                });
            }
        }

        public DateTime? ServerStateTime
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }

        public int StateId
        {
            get { return (int)State; }
        }

        /// <summary>
        /// base state as stored in database
        /// </summary>
        public ResourceAssignmentState State
        {
            get { return GetValue<ResourceAssignmentState>(); }
            set
            {
                SetValue(value, () =>
                {
                    RaisePropertiesChanged(nameof(IsReadOnly), nameof(IsEnabled), nameof(CombinedState));
                });
            }
        }

        /// <summary>
        /// combined -> put together from ServerState and State; not persisted
        /// </summary>
        public ResourceCombinedState CombinedState
        {
            get
            {
                // Worked example: State with value 3 and ServerState with value 2 give 32. If 32
                // is not a member of ResourceCombinedState, the getter returns the enum's zero
                // value. The two parts stay distinguishable only while ServerState values are
                // below 10.
                var num = (int)State * 10 + (int)ServerState;
                return (Enum.IsDefined(typeof(ResourceCombinedState), num)) ? (ResourceCombinedState)num : 0;
            }
        }

        /// <summary>
        /// combined -> put together from ServerState and State; not persisted
        /// </summary>
        public string StateDisplayText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// combined -> put together from ServerState and State; not persisted
        /// </summary>
        public Brush StateBrush
        {
            get { return GetValue<Brush>(); }
            set { SetValue(value); }
        }

        private void ApplyStateInfo()
        {
            // The three results are not recomputed by the State or ServerState setters, so they
            // keep their values until the next ReadValues, which calls this after both states are
            // set.
            DetermineStateDisplay();
            DetermineStateBrush();
            DetermineServerInfoCaption();
        }

        private void DetermineStateDisplay()
        {
            // None and Ok show the plain State display name, while Working and Error pick a fixed
            // text per State. Any other State, such as InputMask, throws here when ServerState is
            // Working or Error.
            switch (ServerState)
            {
                case ResourceServerState.None:
                case ResourceServerState.Ok:
                    StateDisplayText = EnumHelper<ResourceAssignmentState>.GetDisplayName(State);
                    break;
                case ResourceServerState.Working:
                    switch (State)
                    {
                        case ResourceAssignmentState.Reserved:
                            StateDisplayText = "Reservierung wird durchgeführt";
                            break;
                        case ResourceAssignmentState.Booked:
                            StateDisplayText = "Buchung wird durchgeführt";
                            break;
                        case ResourceAssignmentState.Canceled:
                            StateDisplayText = "Stornierung wird durchgeführt";
                            break;
                        case ResourceAssignmentState.Charged:
                            StateDisplayText = "Abrechnung wird durchgeführt";
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(State));
                    }
                    break;
                case ResourceServerState.Error:
                    switch (State)
                    {
                        case ResourceAssignmentState.Reserved:
                            StateDisplayText = "Reservierung fehlgeschlagen";
                            break;
                        case ResourceAssignmentState.Booked:
                            StateDisplayText = "Buchung fehlgeschlagen";
                            break;
                        case ResourceAssignmentState.Canceled:
                            StateDisplayText = "Stornierung fehlgeschlagen";
                            break;
                        case ResourceAssignmentState.Charged:
                            StateDisplayText = "Abrechnung fehlgeschlagen";
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(State));
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ServerState));
            }
        }

        public bool IsReadOnly
        {
            get { return GetIsReadOnly(); }
        }

        public bool IsServerStateReadOnly
        {
            get { return GetIsServerStateReadOnly(); }
        }

        private bool GetIsReadOnly()
        {
            // Locked alone does not block editing; it only counts when State is Booked or Charged.
            // For example, Locked plus Reserved stays editable unless the server-state rule below
            // applies.
            var isReadOnly = StatusState == ResourceStatusState.Locked;
            if (isReadOnly)
            {
                isReadOnly = State == ResourceAssignmentState.Booked || State == ResourceAssignmentState.Charged;
            }

            return isReadOnly || GetIsServerStateReadOnly();
        }

        private bool GetIsServerStateReadOnly()
        {
            // Only persisted rows (Id not 0) can be server-locked, and only when the server is
            // Working or StatusState is ReadOnly; a new row in Working state stays editable.
            return Id != 0 && (ServerState == ResourceServerState.Working || StatusState == ResourceStatusState.ReadOnly);
        }

        public bool IsEnabled
        {
            get { return !IsReadOnly; }
        }

        public ResourceStatusState StatusState
        {
            get { return GetValue<ResourceStatusState>(); }
            set
            {
                SetValue(value, () =>
                {
                    RaisePropertiesChanged(nameof(IsReadOnly), nameof(IsEnabled));
                });
            }
        }

        public DateTime StateTime
        {
            get { return GetValue<DateTime>(); }
            set { SetValue(value); }
        }

        public string DisplayText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// used to display only; only set when fetching
        /// </summary>
        public string RecurrenceInfo
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public ZeitraumType TimespanPlanned
        {
            get { return GetValue<ZeitraumType>(); }
            set { SetValue(value); }
        }

        public ZeitraumType Timespan
        {
            get { return GetValue<ZeitraumType>(); }
            set { SetValue(value); }
        }

        public RessourcenZuweisungEnhancedProperties Properties
        {
            get { return GetValue<RessourcenZuweisungEnhancedProperties>(); }
            private set { SetValue(value); }
        }

        public TechDatenType TechDaten
        {
            get { return GetValue<TechDatenType>(); }
            set { SetValue(value); }
        }

        public override bool SupportsTechDaten
        {
            get { return true; }
        }
        #endregion

        #region Implementation of BaseSingleItemViewModel
        /// <summary>
        /// Static, so every instance shares the brushes resolved per resource key and repeated
        /// lookups of a key reuse the first brush.
        /// </summary>
        private static readonly Dictionary<string, System.Windows.Media.SolidColorBrush> BrushCache = new Dictionary<string, System.Windows.Media.SolidColorBrush>();
        #endregion

        #region Implementation of DbDataItemViewModel
        public sealed override void ReadValues(RessourcenZuweisung Item)
        {
            // A null entity only marks the view model as an input mask. ApplyStateInfo is skipped,
            // so StateDisplayText, StateBrush and ServerInfoCaption stay unset.
            if (Item == null)
            {
                State = ResourceAssignmentState.InputMask;
                return;
            }

            Id = Item.ID;
            // A null RessourceID leaves ResourceId at its previous value, which is 0 for a fresh
            // instance.
            if (Item.RessourceID.HasValue)
            {
                ResourceId = Item.RessourceID.Value;
            }

            SourceType = (ResourceAssignmentSourceType)Item.QuelleArt;
            SourceId = Item.QuelleID;
            // The entity stores a double; the explicit conversion to decimal throws
            // OverflowException for NaN, infinity or values beyond decimal's range.
            Amount = (decimal)Item.Anzahl;
            Notes = Item.Bemerkungen;
            TimespanPlanned = new ZeitraumType(Item.ZeitraumGeplant);
            Timespan = new ZeitraumType(Item.ZeitraumReal);
            ServerInfo = Item.ServerHinweis;
            ServerState = (ResourceServerState)Item.ServerStatus;
            ServerStateTime = Item.ServerStatusZeit;
            State = (ResourceAssignmentState)Item.Status;
            StatusState = (ResourceStatusState)Item.StatusState;
            StateTime = Item.StatusZeit;
            RecurrenceInfo = Item.WiederholungsInfo;
            Properties = Item.EnhancedProps;
            // For day-based resources only the end (Bis) of each period is cut to its date here;
            // for example, an end at 14:30 becomes 00:00 of the same day, while Von keeps its
            // time. The comparison skips the assignment when the value is already a date or null.
            if (Resource?.Type.TimeUnit == ResourceTimeUnit.Days)
            {
                if (Timespan.Bis != Timespan.Bis?.Date)
                {
                    Timespan.Bis = Timespan.Bis?.Date;
                }

                if (TimespanPlanned.Bis != TimespanPlanned.Bis?.Date)
                {
                    TimespanPlanned.Bis = TimespanPlanned.Bis?.Date;
                }
            }
            // The view model's TechDaten is passed first and the entity's second; WriteValues
            // passes them the other way round.
            WriteTechDaten(TechDaten, Item.TechDaten);
            ApplyStateInfo();
        }

        public override void WriteValues(RessourcenZuweisung Item)
        {
            // Requires Resource and its Type to be non-null, unlike ReadValues, which tolerates a
            // missing Resource. For day-based resources both ends of both periods are cut to
            // midnight, so the entity never receives a time of day.
            if (Resource.Type.TimeUnit == ResourceTimeUnit.Days)
            {
                if (Timespan.Von != Timespan.Von?.Date)
                {
                    Timespan.Von = Timespan.Von?.Date;
                }

                if (TimespanPlanned.Von != TimespanPlanned.Von?.Date)
                {
                    TimespanPlanned.Von = TimespanPlanned.Von?.Date;
                }

                if (Timespan.Bis != Timespan.Bis?.Date)
                {
                    Timespan.Bis = Timespan.Bis?.Date;
                }

                if (TimespanPlanned.Bis != TimespanPlanned.Bis?.Date)
                {
                    TimespanPlanned.Bis = TimespanPlanned.Bis?.Date;
                }
            }

            // object.Equals compares the boxed values: a RessourceID equal to ResourceId is left
            // alone, while a null RessourceID is replaced by ResourceId, which is 0 when none was
            // read.
            if (!Equals(ResourceId, Item.RessourceID))
            {
                Item.RessourceID = ResourceId;
            }

            if (!Equals((int)SourceType, Item.QuelleArt))
            {
                Item.QuelleArt = (int)SourceType;
            }

            if (!Equals(SourceId, Item.QuelleID))
            {
                Item.QuelleID = SourceId;
            }

            // The comparison converts the stored double to decimal, and the write converts Amount
            // back to double.
            if (!Equals(Amount, (decimal)Item.Anzahl))
            {
                Item.Anzahl = (double)Amount;
            }

            if (!Equals(Notes, Item.Bemerkungen))
            {
                Item.Bemerkungen = Notes;
            }

            // The periods are updated field by field inside the entity's existing ZeitraumGeplant
            // and ZeitraumReal objects, so both must be non-null.
            if (!Equals(TimespanPlanned.Von, Item.ZeitraumGeplant.Von))
            {
                Item.ZeitraumGeplant.Von = TimespanPlanned.Von;
            }

            if (!Equals(TimespanPlanned.Bis, Item.ZeitraumGeplant.Bis))
            {
                Item.ZeitraumGeplant.Bis = TimespanPlanned.Bis;
            }

            if (!Equals(Timespan.Von, Item.ZeitraumReal.Von))
            {
                Item.ZeitraumReal.Von = Timespan.Von;
            }

            if (!Equals(Timespan.Bis, Item.ZeitraumReal.Bis))
            {
                Item.ZeitraumReal.Bis = Timespan.Bis;
            }

            if (!Equals((int)State, Item.Status))
            {
                Item.Status = (int)State;
            }

            // Runs after Status and before the server columns, so the working state, read-only
            // status and fixed message it sets are what the next three checks write to the entity.
            // Every save therefore stores ServerStatus Working and StatusState ReadOnly, and a row
            // with an Id turns read-only in the view model at once.
            ApplyWorkingState();

            if (!Equals(ServerInfo, Item.ServerHinweis))
            {
                Item.ServerHinweis = ServerInfo;
            }

            if (!Equals((int)ServerState, Item.ServerStatus))
            {
                Item.ServerStatus = (int)ServerState;
            }

            if (!Equals((int)StatusState, Item.StatusState))
            {
                Item.StatusState = (int)StatusState;
            }

            // StateTime holds either the time read from the entity or the time set by SetNewState.
            if (!Equals(StateTime, Item.StatusZeit))
            {
                Item.StatusZeit = StateTime;
            }

            // Properties and tech data are written on every call without a difference check.
            PropertyManager.SetPropertyString(Item, Properties);
            WriteTechDaten(Item.TechDaten, TechDaten);
        }
        #endregion

        #region Implementation of ISetNewStateItemViewModel
        public void SetNewState(ResourceAssignmentState newValue)
        {
            // Only State and StateTime change here, and StateTime uses local time.
            // StateDisplayText and StateBrush keep their old values until ReadValues runs
            // ApplyStateInfo again.
            State = newValue;
            StateTime = DateTime.Now;
        }
        #endregion

        private void ApplyWorkingState()
        {
            // Going through the setters raises notifications for IsReadOnly, IsEnabled and
            // CombinedState.
            StatusState = ResourceStatusState.ReadOnly;
            ServerState = ResourceServerState.Working;
            ServerInfo = "Die Integritätsprüfung wird gerade durchgeführt und die Buchung ist vollständig schreibgeschützt. Dieser Vorgang kann mehrere Minuten in Anspruch nehmen.";
        }

        internal void ApplyDisplayText(string sourceDisplayText)
        {
            SourceDisplayText = sourceDisplayText;
            // Uses SourceType as it is at call time. For example, a type display name "A" and text
            // "B" give DisplayText "A: B", while Source and SourceDisplayText both become "B".
            var type = EnumHelper<ResourceAssignmentSourceType>.GetDisplayName(SourceType);
            DisplayText = type + ": " + SourceDisplayText;
            Source = SourceDisplayText;
        }

        private void DetermineStateBrush()
        {
            // The default key comes from the EnumIconAttribute on State. Working and Error replace
            // it with fixed keys, so only None and Ok show a colour that depends on State.
            var key = EnumHelper.GetAttribute<EnumIconAttribute>(State).IconBrushRessourceKey;
            switch (ServerState)
            {
                case ResourceServerState.Working:
                    key = "QlYellowLighterNoTheme";
                    StateBrush = GetBrush(key);
                    break;
                case ResourceServerState.Error:
                    key = "QlRedDark";
                    StateBrush = GetBrush(key);
                    break;
                case ResourceServerState.None:
                case ResourceServerState.Ok:
                    StateBrush = GetBrush(key);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ServerState));
            }
        }

        internal System.Windows.Media.SolidColorBrush GetBrush(string key)
        {
            // On first use of a key the brush is fetched from App.GetBrush and cast; a brush that
            // is not a SolidColorBrush makes the cast throw InvalidCastException.
            if (!BrushCache.ContainsKey(key))
            {
                BrushCache[key] = (System.Windows.Media.SolidColorBrush)App.GetBrush(key, true);
            }

            return BrushCache[key];
        }

        private async Task<ResourceViewModel> LoadAssociatedDataAsync()
        {
            await using var db = ConnectionManager.NewDataContext("LoadAssociatedDataAsync");
            // SingleAsync throws when no row or more than one row matches, so ResourceId must name
            // one existing resource. The rows are not tracked, and the context is disposed on
            // return by the await using.
            var loadedResource = await db.Ressourcen.AsNoTracking().SingleAsync(x => x.ID == ResourceId);
            var loadedResourceType = await db.Ressourcenarten.AsNoTracking().SingleAsync(x => x.ID == loadedResource.RessourcenartID);

            // The resource's display values are updated before it is returned.
            var resource = new ResourceViewModel(new ResourceTypeViewModel(loadedResourceType), loadedResource);
            await resource.UpdateDisplayValuesAsync(false);
            return resource;
        }

        internal async Task UpdateAssociatedDataAsync()
        {
            // The setter is private, so this and the constructors are the only ways Resource
            // changes. Later ReadValues and WriteValues calls use the new resource's time unit.
            Resource = await LoadAssociatedDataAsync();
        }
    }
}
