/*
 * Turns a HandlungsbedarfType and an optional collection of responsibility objects into a
 * HandlungsbedarfViewModel for WPF multi-bindings. The nested view model exposes the entity's
 * status, due date, text and responsibility as bindable properties whose setters write straight
 * through to the entity. It also listens weakly to the entity's PropertyChanged and re-raises
 * notifications for every property derived from the changed one. A responsibility is one integer:
 * negative is a person's user id, positive an internal responsibility kind, and zero or null means
 * none. Editing text, date or responsibility moves an item that is not in status 1 into status 1.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows.Threading;
using Raldero.Types.Enums;

namespace Priletra.life.ValueConverter
{
    public class HandlungsbedarfViewModelConverter : IMultiValueConverter
    {
        private static HandlungsbedarfViewModelConverter _Instance;
        private HandlungsbedarfViewModelConverter() { }

        /// <summary>
        /// Created on first read and reused afterwards; the private constructor keeps this the only
        /// way to get an instance.
        /// </summary>
        public static HandlungsbedarfViewModelConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new HandlungsbedarfViewModelConverter();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Maps an internal responsibility kind to its display group by upper bounds checked in
        /// order, e.g. 55 fails "&lt; 21" and matches "&lt; 60", giving the medical group. Negative
        /// values land in the first group. Values from 200 up return null, and Responsibilities
        /// drops such entries.
        /// </summary>
        public static string InternArtToGroup(int Art)
        {
            switch (Art)
            {
                case < 21:
                    return "Personen-Zuständigkeiten";

                case < 60:
                    return "Medizinische Zuständigkeiten";

                case < 150:
                    return "Auftrag-Zuständigkeiten";

                case < 200:
                    return "Gruppen-Zuständigkeiten";

                default:
                    return null;
            }
        }

        /// <summary>
        /// Expects at least two values: the responsibility collection at index 0 and the entity at
        /// index 1. Without a usable collection the model gets an empty array, which makes
        /// IsReadOnly true. A non-entity at index 1 yields null.
        /// </summary>
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            HandlungsbedarfViewModel res = null;
            if (value[0] != null && value[1] != null && value[0] is IEnumerable<object> && value[1] is HandlungsbedarfType handlungsbedarf)
            {
                var Zustaendigkeiten = (IEnumerable<object>)value[0];
                res = new HandlungsbedarfViewModel(handlungsbedarf, Zustaendigkeiten);
            }
            else if (value[1] != null && value[1] is HandlungsbedarfType)
            {
                res = new HandlungsbedarfViewModel((HandlungsbedarfType)value[1], Array.Empty<object>());
            }
            // A third binding value, if present, becomes the Parent that is told when the popup
            // closes; anything not implementing ISupportsHandlungsbedarf leaves Parent null.
            if (res != null && value.Length == 3)
            {
                res.Parent = value[2] as ISupportsHandlungsbedarf;
            }
            return res;
        }

        /// <summary>
        /// Conversion is one-way; nothing is pushed back to the sources.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public class HandlungsbedarfViewModel : ViewModelBase, IComparable, System.Windows.IWeakEventListener
        {
            internal ISupportsHandlungsbedarf Parent;
            public HandlungsbedarfViewModel(HandlungsbedarfType Handlungsbedarf, IEnumerable<object> Responsibilities)
            {
                // Username writes arrive through this delayed process. A blank name is ignored
                // while the current responsibility is a person (negative ID), so a pending lookup
                // cannot wipe the shown name. An actual change re-raises Responsibilities so the
                // person entry picks up the new label.
                SetUsername = new DelayedProcess<string>(ProcessExecutionMode.DelayStart, (value) => { if (_Username != value && (!string.IsNullOrWhiteSpace(value) || this.ZuständigkeitsID is null || this.ZuständigkeitsID >= 0)) { _Username = value; Changed(nameof(Responsibilities)); } }, 100, 500, false, DispatcherPriority.Normal);
                this.Zustaendigkeiten = Responsibilities ?? (new LinkedList<object>());
                this.Handlungsbedarf = Handlungsbedarf;
                // An empty property name subscribes to every property change of the entity.
                PropertyChangedEventManager.AddListener(Handlungsbedarf, this, string.Empty);
                PopupClosedCommand = new RelayCommand<object>(PopupClosedCommandExecuted);
            }

            public RelayCommand<object> PopupClosedCommand { get; private set; }

            /// <summary>
            /// Skipped while the delete confirmation runs; Löschen calls it once itself afterwards.
            /// </summary>
            private void PopupClosedCommandExecuted()
            {
                if (!this.IsDeleting)
                {
                    this.Parent?.HandlungsbedarfPopupClosed();
                }
            }

            /// <summary>
            /// Translates entity property names into the view model properties that depend on them.
            /// It returns true for any PropertyChangedEventArgs, even unmatched names, and false
            /// for other event types.
            /// </summary>
            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                if (e is PropertyChangedEventArgs)
                {
                    // A date or status change affects colour, done flag and every date shortcut,
                    // so all of them are refreshed together.
                    if (new string[] { nameof(Datum), nameof(Status) }.Contains(((PropertyChangedEventArgs)e).PropertyName))
                    {
                        Changed(nameof(Datum));
                        Changed(nameof(Status));
                        Changed(nameof(Erledigt));
                        Changed(nameof(Color));
                        Changed(nameof(Heute));
                        Changed(nameof(Morgen));
                        Changed(nameof(CW_Fr));
                        Changed(nameof(NW_Fr));
                        Changed(nameof(KeinDatum));
                        Changed(nameof(AnderesDatum));
                    }
                    else if (new string[] { $"{nameof(HandlungsbedarfType.ZustaendigkeitArt)}", $"{nameof(HandlungsbedarfType.ZustaendigkeitUser)}" }.Contains(((PropertyChangedEventArgs)e).PropertyName))
                    {
                        Changed(nameof(ZuständigkeitsID));
                        Changed(nameof(Responsibilities));
                    }
                    else if (((PropertyChangedEventArgs)e).PropertyName == nameof(Bezeichnung))
                    {
                        Changed(nameof(Bezeichnung));
                    }
                    return true;
                }
                return false;

            }

            /// <summary>
            /// Write-only; the value lands in _Username only after the delayed process runs, so a
            /// read right after setting still sees the old name.
            /// </summary>
            public string Username
            {
                set { this.SetUsername.StartWith(value); }
            }
            private string _Username;
            private readonly DelayedProcess<string> SetUsername;

            public int UsernameID;
            /// <summary>
            /// True when no responsibility collection was supplied, since the constructor and
            /// Convert substitute empty collections.
            /// </summary>
            public bool IsReadOnly => (Zustaendigkeiten == null || !Zustaendigkeiten.Any());
            /// <summary>
            /// Builds the picker list fresh on each read, in this order: the assigned other person
            /// (only when a person other than the current user is assigned), the current user, a
            /// "select person" entry with ID 0, then the supplied responsibilities sorted by name.
            /// Person IDs are negated, e.g. user 42 becomes -42, so they match ZuständigkeitsID.
            /// </summary>
            public IEnumerable<object> Responsibilities
            {
                get
                {
                    LinkedList<object> responsibilities = new LinkedList<object>();
                    if (Handlungsbedarf != null && Handlungsbedarf.ZustaendigkeitArt == 0 && Handlungsbedarf.ZustaendigkeitUser > 0 && Handlungsbedarf.ZustaendigkeitUser != Priletra.life.MainModule.ActUser.UserId)
                    {
                        responsibilities.AddLast(new { ID = -Handlungsbedarf.ZustaendigkeitUser.Value, Bezeichnung = _Username });
                    }
                    responsibilities.AddLast(new { ID = -Priletra.life.MainModule.ActUser.UserId, Bezeichnung = "Meine Zuständigkeit", GroupName = string.Empty });
                    responsibilities.AddLast(new { ID = 0, Bezeichnung = "Person auswählen", GroupName = string.Empty });
                    // Each supplied object is read by reflection and must expose Bezeichnung and
                    // an int InternArt. Entries whose InternArt is 200 or more get a null group
                    // and are dropped.
                    foreach (var reason in this.Zustaendigkeiten.Select(x => new { ID = Priletra.life.MainModule.GetIdFromAnonymousType(x), Bezeichnung = x.GetType().GetProperty("Bezeichnung").GetValue(x, null), GroupName = Priletra.life.ValueConverter.HandlungsbedarfViewModelConverter.InternArtToGroup((int)x.GetType().GetProperty("InternArt").GetValue(x, null)) }).Where(x => x.GroupName is not null).OrderBy(x => x.Bezeichnung).ToArray())
                    {
                        responsibilities.AddLast(reason);
                    }

                    return responsibilities;
                }
            }
            public IEnumerable<object> Zustaendigkeiten;
            public HandlungsbedarfType Handlungsbedarf { get; private set; }

            /// <summary>
            /// Returns an ARGB hex string: a grey default, a fixed colour for status 2, and for
            /// status 1 a colour whose opacity depends on how near the due date is. An undated item
            /// in status 1 gets full opacity.
            /// </summary>
            public string Color
            {
                get
                {
                    string CurColor = "#FFB6B6B6";

                    if (Handlungsbedarf is not null)
                    {
                        if ((int)(Handlungsbedarf.Status ?? 0) == 1)
                        {
                            if (Handlungsbedarf.Datum != null)
                            {
                                // Counts today as 1, so d <= 1 means due today or overdue and gets
                                // full opacity.
                                double d = (Handlungsbedarf.Datum.Value.Date - DateTime.Now.Date).Days + 1;
                                if (d <= 1)
                                {
                                    CurColor = "#FFD86344";
                                }
                                else
                                {
                                    // The alpha byte fades as the date gets further away: a date
                                    // two days ahead gives d = 3, 200·e^(−3/e) + 55 − 3^1.3 ≈ 117,
                                    // hex "75", so "#75D86344". The clamp to 20..255 keeps the
                                    // alpha at exactly two hex digits; at d = 30 the formula goes
                                    // negative and clamps to 20 ("14").
                                    CurColor = "#" + ((int)Math.Round(Math.Min(255, Math.Max(20, 200 * Math.Exp(-d / Math.E) + 55 - Math.Pow(d, 1.3))))).ToString("X") + "D86344";
                                }
                            }
                            else
                            {
                                CurColor = "#FFD86344";
                            }
                        }
                        else if ((int)(Handlungsbedarf.Status ?? 0) == 2)
                        {
                            CurColor = "#FF76A797";
                        }
                    }
                    return CurColor;
                }
            }

            /// <summary>
            /// Setting requires a non-null entity and refreshes the flag and colour derived from
            /// the status.
            /// </summary>
            public int? Status
            {
                get { return Handlungsbedarf?.Status; }
                set
                {
                    Handlungsbedarf.Status = value;
                    Changed(nameof(this.Status));
                    Changed(nameof(this.Erledigt));
                    Changed(nameof(this.Color));
                }
            }

            /// <summary>
            /// Status 2 means done. Clearing the flag sets status 1, never back to null or 0.
            /// </summary>
            public bool Erledigt
            {
                get
                {
                    return Status.HasValue && (int)Status.Value == 2;
                }
                set
                {
                    if (value)
                    {
                        Status = 2;
                    }
                    else
                    {
                        Status = 1;
                    }
                }
            }

            public bool IsDeleting;
            /// <summary>
            /// Acts as a button. The getter is always false, so any write triggers the delete
            /// confirmation.
            /// </summary>
            public bool Löschen
            {
                get { return false; }
                set
                {
                    IsDeleting = true;
                    if (Msg.Show("Handlungsbedarf", "Handlungsbedarf löschen", "Handlungsbedarfe sollten normalerweise als \"erledigt\" markiert werden. Löschen Sie nur fehlerhafte Handlungsbedarfe. Möchten sie diesen Handlungsbedarf wirklich entfernen?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
                    {
                        // Clearing responsibility, text and date may each force Status back to 1,
                        // so Status = 0 has to come last to stick.
                        this.ZuständigkeitsID = null;
                        this.Bezeichnung = null;
                        this.Datum = null;
                        this.Status = 0;
                    }
                    IsDeleting = false;
                    PopupClosedCommandExecuted();
                }
            }

            /// <summary>
            /// Whenever the current Status is not 1, setting the text moves the item to status 1
            /// with today's date.
            /// </summary>
            public string Bezeichnung
            {
                get { return Handlungsbedarf?.Bezeichnung; }
                set
                {
                    Handlungsbedarf.Bezeichnung = value;
                    if (value is not null && !this.Status.HasValue || this.Status != 1)
                    {
                        this.Status = 1;
                        this.Datum = DateTime.Now.Date;
                    }
                    Changed(nameof(this.Bezeichnung));
                }
            }

            /// <summary>
            /// Heute, Morgen, CW_Fr, NW_Fr and KeinDatum act as radio-style shortcuts: the written
            /// bool is ignored and any write selects that shortcut's date.
            /// </summary>
            public bool Heute
            {
                get { return Datum.HasValue ? Datum.Value.Date == DateTime.Now.Date : false; }
                set { Datum = DateTime.Now.Date; }
            }

            public bool Morgen
            {
                get { return Datum.HasValue ? Datum.Value.Date == DateTime.Now.Date.AddDays(1) : false; }
                set { Datum = DateTime.Now.Date.AddDays(1); }
            }
            public bool CW
            {
                get
                {
                    // Days since Monday: Monday gives 0 and Sunday ((0 + 6) % 7) gives 6, so the
                    // current week runs from today − d up to but excluding today + 7 − d.
                    int d = ((int)DateTime.Now.Date.DayOfWeek + 6) % 7;
                    return Datum.HasValue ? Datum.Value.Date >= DateTime.Now.Date.AddDays(-d) && Datum.Value.Date < DateTime.Now.Date.AddDays(7 - d) : false;
                }
            }
            public bool CW_Fr
            {
                get { return Datum.HasValue && CW ? Datum.Value.DayOfWeek == DayOfWeek.Friday : false; }
                set
                {
                    int d = ((int)DateTime.Now.Date.DayOfWeek + 6) % 7;
                    // Friday of the current Monday-based week: on a Wednesday d = 2 gives today +
                    // 2; on a Sunday d = 6 gives today − 2.
                    Datum = DateTime.Now.Date.AddDays(4 - d);
                }
            }
            public bool NW
            {
                get
                {
                    int d = ((int)DateTime.Now.Date.DayOfWeek + 6) % 7;
                    return Datum.HasValue ? Datum.Value.Date >= DateTime.Now.Date.AddDays(7 - d) && Datum.Value.Date < DateTime.Now.Date.AddDays(14 - d) : false;
                }
            }
            public bool NW_Fr
            {
                get { return Datum.HasValue && NW ? Datum.Value.DayOfWeek == DayOfWeek.Friday : false; }
                set
                {
                    int d = ((int)DateTime.Now.Date.DayOfWeek + 6) % 7;
                    // Friday of next week: on a Wednesday 11 − 2 gives today + 9.
                    Datum = DateTime.Now.Date.AddDays(11 - d);
                }
            }
            public bool KeinDatum
            {
                get { return Datum is null; }
                set
                {
                    Datum = null;
                }
            }
            /// <summary>
            /// True for dates before this week's Monday or from the Monday after next onward, i.e.
            /// outside both week shortcuts.
            /// </summary>
            public bool AnderesDatum
            {
                get
                {
                    int d = ((int)DateTime.Now.Date.DayOfWeek + 6) % 7;
                    return Datum.HasValue ? Datum.Value.Date < DateTime.Now.Date.AddDays(-d) || Datum.Value.Date >= DateTime.Now.Date.AddDays(14 - d) : false;
                }
            }
            public DateTime? Datum
            {
                get { return Handlungsbedarf?.Datum; }
                set
                {
                    // Re-setting the same non-null date is a no-op, which avoids a cascade of
                    // notifications; setting null over null still goes through and re-raises.
                    if (Handlungsbedarf.Datum is not null && value is not null && value == Handlungsbedarf.Datum)
                    {
                    }
                    else
                    {
                        // Any other date write, including clearing it, first moves an item not in
                        // status 1 into status 1.
                        if (value is not null && this.Status is null || this.Status != 1)
                        {
                            this.Status = 1;
                        }
                        Handlungsbedarf.Datum = value;
                        Changed(nameof(Heute));
                        Changed(nameof(Morgen));
                        Changed(nameof(CW_Fr));
                        Changed(nameof(NW_Fr));
                        Changed(nameof(KeinDatum));
                        Changed(nameof(AnderesDatum));
                        Changed(nameof(Datum));
                        Changed(nameof(Color));
                    }
                }
            }

            /// <summary>
            /// Holds the value being assigned while the ZuständigkeitsID setter runs, so reads
            /// triggered by the entity's change notifications during the set see the new value.
            /// </summary>
            private int? _settingValue = null;
            public int? ZuständigkeitsID
            {
                get
                {
                    int? ZuständigkeitsId = null;
                    if (_settingValue.HasValue)
                    {
                        return _settingValue;
                    }
                    if (Handlungsbedarf is not null)
                    {
                        if (Handlungsbedarf.ZustaendigkeitArt.HasValue)
                        {
                            // Kind 0 means a person: user 42 is reported as -42. Kind 0 without a
                            // user is reset to null on the entity as a side effect of reading.
                            if (Handlungsbedarf.ZustaendigkeitArt.Value == 0)
                            {
                                if (!Handlungsbedarf.ZustaendigkeitUser.HasValue)
                                {
                                    Handlungsbedarf.ZustaendigkeitArt = null;
                                }
                                else
                                {
                                    ZuständigkeitsId = -Handlungsbedarf.ZustaendigkeitUser.Value;
                                }
                            }
                            else
                            {
                                ZuständigkeitsId = Handlungsbedarf.ZustaendigkeitArt.Value;
                            }
                        }
                    }
                    // Every read also refreshes the display name, so the name label follows
                    // whenever the ID is re-read.
                    Changed(nameof(ZuständigkeitsUser));
                    return ZuständigkeitsId;
                }
                // Decodes the combined ID back into the entity: e.g. 55 sets kind 55 with no user,
                // -42 sets kind 0 with user 42, and 0 or null clears both.
                set
                {
                    _settingValue = value;
                    if (value > 0)
                    {
                        Handlungsbedarf.ZustaendigkeitArt = value;
                        Handlungsbedarf.ZustaendigkeitUser = null;
                    }
                    else if (value < 0)
                    {
                        Handlungsbedarf.ZustaendigkeitArt = 0;
                        Handlungsbedarf.ZustaendigkeitUser = value is null ? null : -value.Value;
                    }
                    else
                    {
                        Handlungsbedarf.ZustaendigkeitArt = null;
                        Handlungsbedarf.ZustaendigkeitUser = null;
                    }

                    // When Status is not 1, the item is moved to status 1 and dated today.
                    if (value.HasValue && value != 0 && this.Status is null || this.Status != 1)
                    {
                        this.Status = 1;
                        this.Datum = DateTime.Now.Date;
                    }

                    // Cleared before notifying, so the re-read getter decodes from the entity
                    // again.
                    _settingValue = null;
                    Changed(nameof(Responsibilities));
                    Changed(nameof(ZuständigkeitsID));
                }
            }

            /// <summary>
            /// Produces the label for the current responsibility. A person's name comes from the
            /// cached _Username or, failing that, from a database query formatted "Nachname,
            /// Vorname" with a deleted marker. A kind's name is looked up in the supplied
            /// collection and is null when the kind is not in it.
            /// </summary>
            public string ZuständigkeitsUser
            {
                get
                {
                    if (Handlungsbedarf is not null && Handlungsbedarf.ZustaendigkeitArt.HasValue)
                    {
                        if (Handlungsbedarf.ZustaendigkeitArt == 0)
                        {
                            if (!Handlungsbedarf.ZustaendigkeitUser.HasValue)
                            {
                                return "Keine Zuständigkeit";
                            }
                            else
                            {
                                var username = _Username;
                                if (username == null)
                                {
                                    using (QlDataContext dataContext = ConnectionManager.NewDataContext())
                                    {
                                        username = dataContext.PersonenBase.Where(p => p.ID == Handlungsbedarf.ZustaendigkeitUser).Select(p => p.Name.Nachname + ", " + p.Name.Vorname + (p.TechDaten.Geloescht ? " (gelöscht)" : "")).FirstOrDefaultSafe();
                                    }
                                    // Caches the looked-up name through the delayed setter; the
                                    // freshly queried name is returned right away without waiting
                                    // for it.
                                    if (username is not null)
                                    {
                                        this.Username = username;
                                    }
                                }
                                // A person with no matching record falls through to "Keine
                                // Zuständigkeit".
                                if (username is not null)
                                {
                                    return username;
                                }
                            }
                        }
                        else
                        {
                            return Zustaendigkeiten.Where(Zustandigkeit => MainModule.GetIdFromAnonymousType(Zustandigkeit) == Handlungsbedarf.ZustaendigkeitArt).Select(Zustandigkeit => (String)Zustandigkeit.GetType().GetProperty("Bezeichnung").GetValue(Zustandigkeit, null)).FirstOrDefault();
                        }
                    }
                    return "Keine Zuständigkeit";
                }
            }
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Handlungsbedarf: ");
                // Status 1 shows the short date, the responsible name and, if present, the text on
                // a new line. Any other status shows its HandlungsbedarfStatus name, and a null
                // status is shown as value 0.
                sb.Append(this.Status.HasValue ? (this.Status == 1 ? $"{Handlungsbedarf.Datum:d} {ZuständigkeitsUser}" + (String.IsNullOrWhiteSpace(this.Bezeichnung) ? "" : Environment.NewLine + this.Bezeichnung) : ((HandlungsbedarfStatus)this.Status).ToString()) : ((HandlungsbedarfStatus)0).ToString());
                return sb.ToString();
            }

            /// <summary>
            /// Sort key: done items after the rest, then status 1 after other statuses, then dated
            /// after undated, then by ascending date. A non-view-model or null argument always
            /// compares as smaller.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj == null || !(obj is HandlungsbedarfViewModel)) { return 1; }
                HandlungsbedarfViewModel x = (HandlungsbedarfViewModel)obj;
                if (Erledigt != x.Erledigt)
                {
                    return Erledigt ? 1 : -1;
                }
                if (Status == 1 && x.Status != 1)
                {
                    return 1;
                }
                if (Status != 1 && x.Status == 1)
                {
                    return -1;
                }
                if (Datum.HasValue)
                {
                    if (!x.Datum.HasValue) { return 1; }
                    return Datum.Value.CompareTo(x.Datum);
                }
                if (x.Datum.HasValue)
                {
                    return -1;
                }
                return 0;
            }

            protected override bool ChangeTrackingEnabled => false;
        }
    }
}
