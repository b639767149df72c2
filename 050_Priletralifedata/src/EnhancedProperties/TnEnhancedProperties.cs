/*
 * Holds a participant's billing data: a billing mode plus one polymorphic array of billing items,
 * with AvgsItems and BgsItems as type-filtered views over it. Each item carries issue data, a
 * validity range and duration that Gültigkeit turns into display text, and lists of services,
 * conditions and documents whose subclasses report fixed type labels. EnumBedingung keeps an enum
 * type name with an int and a string value and resolves them into a typed enum value through a
 * static lookup table. AvgsItem and BgsItem keep an append-only status history in which each
 * change must name the current status as its predecessor, give a non-blank reason and be stamped
 * with a user acronym that must already be set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Versioning;
using System.Text.Json.Serialization;
using Raldero.Enums;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Json;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EnhancedProperties;

#region Abrechnung der Teilnehmer

/// <summary>
/// Adds a billing mode and a list of billing items to EnhancedPropertiesBase; the typed views below
/// are derived from that single array.
/// </summary>
public class TnEnhancedProperties : EnhancedPropertiesBase
{
    public TnAbrechnungModus Abrechnungsmodus { get; set; }

    /// <summary>
    /// May be null; both typed views treat null as no items.
    /// </summary>
    public AbrechnungItemBase[]? Abrechnungselemente { get; set; }

    /// <summary>
    /// Filters by runtime type and copies into a new array on each read, so a result taken earlier
    /// does not see items added later. JsonIgnore keeps these items from being written a second
    /// time.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<AvgsItem> AvgsItems => (Abrechnungselemente?.OfType<AvgsItem>().ToArray()) ?? [];

    /// <summary>
    /// Same filtering as AvgsItems, for BgsItem entries.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<BgsItem> BgsItems => (Abrechnungselemente?.OfType<BgsItem>().ToArray()) ?? [];

    [JsonConverter(typeof(InheritsTypeAttributeConverter<AbrechnungItemBase>))]
    public abstract class AbrechnungItemBase
    {
        #region Basisfelder Abrechnung

        public string? Bezeichnung { get; set; }

        /// <summary>
        /// Defaults to the local date, with a zero time part, at the moment the item object is
        /// created.
        /// </summary>
        public DateTime Ausstellungsdatum { get; set; } = DateTime.Now.Date;
        public int? AusgestelltKontaktId { get; set; }
        public int? AusgestelltKontaktApId { get; set; }

        public string? Seriennummer { get; set; }

        public string? GesetzlicheGrundlage { get; set; }

        /// <summary>
        /// Builds the validity text from Gültigkeitszeitraum and Gültigkeitsdauer and recomputes it
        /// on every read.
        /// </summary>
        public string Gültigkeit
        {
            get
            {
                string gültigAb;

                var gz = Gültigkeitszeitraum;

                // A null or empty range gives an empty prefix. An infinite range uses
                // ToString(false), a range of exactly one month is shown as "Monat month/year"
                // taken from its start, and any other range uses its default ToString.
                if (gz == null)
                    gültigAb = string.Empty;
                else if (!gz.IsEmpty)
                    if (gz.IsInfinityTimespan)
                        gültigAb = gz.ToString(false);
                    else if (gz.IsExactlyOneMonth)
                        gültigAb = $"Monat {gz.Von.Value.Month}/{gz.Von.Value.Year}";
                    else
                        gültigAb = gz.ToString();
                else
                    gültigAb = string.Empty;

                var gd = Gültigkeitsdauer;
                // Appends the duration only when its Wert has a value, with "; " between the two
                // parts only if the range is non-null and not empty. A range plus a duration gives
                // "range; duration", an empty range plus a duration gives just "duration", and a
                // duration without Wert adds nothing.
                var baumonate = gd != null ? ((gz?.IsEmpty ?? true) || !gd.Wert.HasValue ? "" : "; ") + (gd.Wert.HasValue ? gd.ToString() : "") : string.Empty;

                return gültigAb + baumonate;
            }
        }

        /// <summary>
        /// These four value objects start as empty instances, so a new item holds no null here
        /// unless a caller assigns one; Gültigkeit still guards against null.
        /// </summary>
        public ZeitraumType Gültigkeitszeitraum { get; set; } = new();

        public RelativerZeitraumType Gültigkeitsdauer { get; set; } = new();

        public ZeitraumType DfZeitraum { get; set; } = new();

        public RelativerZeitraumType DfDauer { get; set; } = new();

        public bool Genehmigungspflichtig { get; set; } = false;

        #endregion

        #region Inhalt

        #region Leistung

        /// <summary>
        /// Services of mixed kinds; each subclass reports a fixed label through Leitungstyp.
        /// </summary>
        public List<LeistungBase> Leistungen { get; set; } = new();

        [JsonConverter(typeof(InheritsTypeAttributeConverter<LeistungBase>))]
        public abstract class LeistungBase
        {
            public abstract string Leitungstyp { get; }

            public string? Bezeichnung { get; set; }
        }


        public class FinanzLeistung : LeistungBase
        {
            public override string Leitungstyp => "Finanzleistung";

            public double Betrag { get; set; }

            /// <summary>
            /// Defaults to "EUR" when no currency is set; Betrag is a double and no rounding is
            /// applied here.
            /// </summary>
            public string Währung { get; set; } = "EUR";
        }

        public class ZeitraumLeistung : LeistungBase
        {
            public override string Leitungstyp => "Zeitraum";

            public ZeitraumType Zeitraum { get; set; } = new();

            public RelativerZeitraumType RelativerZeitraum { get; set; } = new();
        }

        public class UnterrichtLeistung : LeistungBase
        {
            public override string Leitungstyp => "Unterricht";

            public AufwandEinheiten Einheit { get; set; }

            public double Anzahl { get; set; }
        }

        public class TextLeistung : LeistungBase
        {
            public override string Leitungstyp => "Text";
            public string? Text { get; set; }
        }

        #endregion

        #region Bedingungen

        /// <summary>
        /// Conditions of mixed kinds; Bedingungstyp is a fixed label per subclass and is marked
        /// JsonIgnore, so it is not written.
        /// </summary>
        public List<BedingungenBase> Bedingungen { get; set; } = new();

        [JsonConverter(typeof(InheritsTypeAttributeConverter<BedingungenBase>))]
        public abstract class BedingungenBase : INotifyPropertyChanged
        {
            [JsonIgnore]
            public abstract string Bedingungstyp { get; }

            public string? Bezeichnung { get; set; }

            #region Implementation of INotifyPropertyChanged

            // INotifyPropertyChanged implementation
            public event PropertyChangedEventHandler? PropertyChanged;

            protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            /// <summary>
            /// Returns false and raises nothing when the default equality comparer finds the old
            /// and new values equal. Otherwise it stores the value and raises PropertyChanged under
            /// the caller's member name, or under an explicit name, as ResolveEnumeration passes
            /// for Value.
            /// </summary>
            protected bool SetField<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
            {
                if (EqualityComparer<T>.Default.Equals(field, value)) return false;
                field = value;
                OnPropertyChanged(propertyName);
                return true;
            }

            #endregion
        }

        public class TextBedingung : BedingungenBase
        {
            public override string Bedingungstyp => "Textbedingung";
            public string? Text { get; set; }
        }

        /// <summary>
        /// Persists only Enumeration (the enum type's simple name), IntWert and StrWert. Value and
        /// SelectedItem are rebuilt by ResolveEnumeration once all three are set, so whichever of
        /// those setters completes the set triggers the resolution.
        /// </summary>
        public class EnumBedingung : BedingungenBase
        {
            public override string Bedingungstyp => "Auswahlbedingung";

            private string? _Enumeration;
            public string? Enumeration
            {
                get => _Enumeration;
                // Raises no event directly; an event follows only if resolution runs and assigns
                // SelectedItem.
                set { _Enumeration = value; ResolveEnumeration(); }
            }

            private string? _EnumerationTitel;
            public string? EnumerationTitel
            {
                // Falls back to the type name when no title was set.
                get => _EnumerationTitel ?? Enumeration;
                set => _EnumerationTitel = value;
            }

            private int? _IntWert;
            public int? IntWert
            {
                get => _IntWert;
                set { _IntWert = value; ResolveEnumeration(); }
            }

            private string? _StrWert;
            public string? StrWert
            {
                get => _StrWert;
                set { _StrWert = value; ResolveEnumeration(); }
            }

            private object? _Value;

            [JsonIgnore]
            public object? Value
            {
                get => _Value;
                set
                {
                    // Null, or a string that is not an integer, stores IntWert -1. Anything else
                    // goes through Convert.ChangeType to int, so an enum member of value 2 gives
                    // 2, the string "7" gives 7, and a value that cannot be converted throws.
                    // StrWert then gets value.ToString(), e.g. the member name. Each of these two
                    // setters calls ResolveEnumeration, and the second call sees both new values.
                    IntWert = value == null || value is string s && !int.TryParse(s, out _) ? -1 : (int?)Convert.ChangeType(value, typeof(int));
                    StrWert = value?.ToString();
                    // Runs after both setters, so the raw value passed in replaces whatever
                    // ResolveEnumeration just stored. PropertyChanged for Value fires here only if
                    // the raw value differs from the resolved one.
                    SetField(ref _Value, value);
                }
            }

            private EnumListEntry? _SelectedItem;

            [JsonIgnore]
            public EnumListEntry? SelectedItem
            {
                get => _SelectedItem;
                set
                {
                    _SelectedItem = value;
                    // Writes the backing field instead of using the Enumeration setter. That
                    // setter calls ResolveEnumeration, which assigns SelectedItem again, so going
                    // through it would recurse. For the same reason, both change events are raised
                    // by hand.
                    _Enumeration = _SelectedItem?.EnumType.Name;
                    // A null entry clears both the type name and the title.
                    EnumerationTitel = _SelectedItem?.Name;
                    OnPropertyChanged(nameof(SelectedItem));
                    OnPropertyChanged(nameof(Enumeration));
                }
            }


            /// <summary>
            /// Does nothing until IntWert, StrWert and Enumeration are all non-null. Single throws
            /// if no entry, or more than one, in EnumList has the stored type name. StrWert is
            /// first parsed as a member name (numeric strings also parse); if that fails, IntWert
            /// goes through Enum.ToObject, which also accepts numbers that match no member.
            /// Example: Value = "Foo" stores IntWert -1 and StrWert "Foo"; if "Foo" names no
            /// member, the resolved value is the enum value -1.
            /// </summary>
            private void ResolveEnumeration()
            {
                if (IntWert.HasValue && StrWert != null && Enumeration != null)
                {
                    SelectedItem = EnumList.Single(x => x.EnumType.Name == Enumeration);

                    if (!Enum.TryParse(SelectedItem.EnumType, (string)StrWert, out object? enumObject))
                    {
                        enumObject = Enum.ToObject(SelectedItem.EnumType, IntWert.Value);
                    }

                    SetField(ref _Value, enumObject, nameof(Value));
                }
            }

            private static EnumListEntry[]? _EnumList;

            [JsonIgnore]
            public static EnumListEntry[] EnumList => _EnumList ??= new EnumListEntry[]
            {
                new() { Name = "Arbeitszeitform",                                      EnumType = typeof(ArbeitszeitForm)             },
                new() { Name = "Ausbildungsform",                                      EnumType = typeof(Ausbildungsform)             },
                new() { Name = "Organisationsform",                                    EnumType = typeof(BildungOrganisationsform)    },
                new() { Name = "Gesellschaftsform",                                    EnumType = typeof(Gesellschaftsform)           },
                new() { Name = "Auftragstyp",                                          EnumType = typeof(Raldero.Types.Enums.Auftragstyp)           },
                new() { Name = "Status der Ausbildung",                                EnumType = typeof(Raldero.Types.Enums.AusbildungenStatus)    },
                new() { Name = "Bildungsstand",                                        EnumType = typeof(Raldero.Types.Enums.ISCEDLevels)           },
                new() { Name = "Durchführungsform",                                    EnumType = typeof(Raldero.Types.Enums.Durchführungsform)     },
                new() { Name = "Geschlecht",                                           EnumType = typeof(Raldero.Types.Enums.Geschlecht)            },
                new() { Name = "Kursform (InGe)",                                      EnumType = typeof(Raldero.Types.Enums.InGeKursform)          },
                new() { Name = "Mitgliedschaftsart",                                   EnumType = typeof(Raldero.Types.Enums.Mitgliedschaftsarten)        },
                new() { Name = "Pflegegrad",                                           EnumType = typeof(Raldero.Types.Enums.Pflegegrad)            },
                new() { Name = "Prüfungsart",                                          EnumType = typeof(Raldero.Types.Enums.Prüfungsarten)         },
                new() { Name = "Prüfungsstatus",                                       EnumType = typeof(Raldero.Types.Enums.Prüfungsstatus)        },
                new() { Name = "Schreibkundigkeit",                                    EnumType = typeof(Raldero.Types.Enums.Schreibkundigkeiten)   },
                new() { Name = "Schulpflicht",                                         EnumType = typeof(Raldero.Types.Enums.SchulpflichtEnum)      },
                new() { Name = "Sprachlevel",                                          EnumType = typeof(Raldero.Types.Enums.Sprachlevels)          },
                new() { Name = "Teilnahmestatus",                                      EnumType = typeof(Raldero.Types.Enums.Teilnahmestatus)       },
                new() { Name = "Unterbringungsform",                                   EnumType = typeof(Raldero.Types.Enums.Unterbringungsform)    },
                new() { Name = "Wochentag",                                            EnumType = typeof(Raldero.Types.Enums.WochentagEnum)         },
                new() { Name = "Zahlart",                                              EnumType = typeof(Raldero.Types.Enums.Zahlarten)             }
            };

            public class EnumListEntry
            {
                public string Name { get; set; }

                public Type EnumType { get; set; }

                /// <summary>
                /// Recomputed on each read; it pairs every value EnumHelper returns for EnumType
                /// with the display name EnumHelper gives that value.
                /// </summary>
                public KeyValuePair<Enum?, string>[] Values =>
                   ((IList<object>)EnumHelper.GetValues(EnumType)).Select(x => new KeyValuePair<Enum?, string>((x as Enum)!, EnumHelper.GetDisplayName(EnumType, (Enum)x))).ToArray();
            }
        }

        public class FinanzBedingung : BedingungenBase
        {
            public override string Bedingungstyp => "Finanzbedingung";
            public double Betrag { get; set; }
            public string Währung { get; set; } = "EUR";
        }

        #endregion

        #region Dokumente

        /// <summary>
        /// Refers to stored documents by DocumentId and Filename. Dokument's auto-properties do not
        /// call SetField, so editing them raises no PropertyChanged.
        /// </summary>
        public List<Dokument> Dokumente { get; set; } = new();

        public class Dokument : INotifyPropertyChanged
        {
            public string? Bezeichnung { get; set; }
            public string? Bemerkungen { get; set; }
            public int DocumentId { get; set; }
            public string? Filename { get; set; }

            #region Implementation of INotifyPropertyChanged

            // INotifyPropertyChanged implementation
            public event PropertyChangedEventHandler? PropertyChanged;

            protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            protected bool SetField<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
            {
                if (EqualityComparer<T>.Default.Equals(field, value)) return false;
                field = value;
                OnPropertyChanged(propertyName);
                return true;
            }

            #endregion
        }

        #endregion

        #endregion

        /// <summary>
        /// Reads the static CommonValueTypeBase.UserAcronym and throws ArgumentNullException when
        /// it is null. The AvgsItem and BgsItem constructors reach this through ChangeStatus, so
        /// the acronym must be set before any such item is created.
        /// </summary>
        internal string GetUserAcronym()
        {
            return CommonValueTypeBase.UserAcronym ?? throw new ArgumentNullException("Acronym not set!");
        }

        /// <summary>
        /// Null, empty and whitespace-only reasons are rejected.
        /// </summary>
        internal bool IsReasonValid(string begründung)
            => !string.IsNullOrWhiteSpace(begründung);
    }

    public class AvgsItem : AbrechnungItemBase
    {
        /// <summary>
        /// Starts the history with one Erfasst entry whose predecessor is null; the list is still
        /// empty here, so the predecessor check is skipped. Assigning StatusÄnderungen afterwards
        /// replaces this entry along with the rest of the list.
        /// </summary>
        public AvgsItem()
        {
            StatusÄnderungen = new();
            ChangeStatus(ItemState.Erfasst, "Initialer Status", DateTime.Now);
        }

        public string? Ziel { get; set; }

        /// <summary>
        /// The current status is the last history entry; it is null only when the list is null or
        /// empty.
        /// </summary>
        public ItemStateChange? Status => StatusÄnderungen?.LastOrDefault();

        public List<ItemStateChange> StatusÄnderungen { get; set; }

        /// <summary>
        /// Takes the predecessor from the last entry, so the chain check always passes, and sets
        /// Kürzel from the user acronym. Datum gets the clock time and DatumManuell the caller's
        /// Date. Example: with Erfasst current, ChangeStatus(Beantragt, reason, d) appends Erfasst
        /// → Beantragt.
        /// </summary>
        public void ChangeStatus(ItemState newStatus, string Reason, DateTime Date)
        {
            ItemStateChange stateChange = new()
            {
                NeuerStatus = newStatus,
                VorherigerStatus = StatusÄnderungen?.LastOrDefault()?.NeuerStatus,
                Datum = DateTime.Now,
                DatumManuell = Date,
                Begründung = Reason,
                Kürzel = GetUserAcronym()
            };

            ChangeStatus(stateChange);
        }

        /// <summary>
        /// Checks a prebuilt entry before appending it. A null or blank Begründung throws, and when
        /// a current status exists, the entry's VorherigerStatus must equal it: with Bewilligt
        /// current, an entry claiming Beantragt as predecessor throws. An empty history accepts any
        /// predecessor. No rule limits which state may follow which, and nothing is appended when a
        /// check fails.
        /// </summary>
        public void ChangeStatus(ItemStateChange newStatus)
        {
            if (!IsReasonValid(newStatus.Begründung!))
                throw new Exception("Der Grund für die Statusänderung ist ungültig.");

            if (Status != null)
                if (Status.NeuerStatus != newStatus.VorherigerStatus)
                    throw new Exception("Die Statusänderung ist ungültig. Der vorherige Status entspricht nicht dem aktuellem Zustand des Objekts.");

            StatusÄnderungen.Add(newStatus);
        }

        /// <summary>
        /// The same number means different states here and in BgsItem.ItemState: 20 is Bewilligt
        /// here but Abgelehnt there, so the two enums are not interchangeable.
        /// </summary>
        public enum ItemState
        {
            Erfasst = 0,
            Beantragt = 10,
            Bewilligt = 20,
            Abgelehnt = 30,
            Abgerechnet = 40,
            Storniert = 100,
            Gelöscht = 200
        }

        public class ItemStateChange
        {
            /// <summary>
            /// Null for the initial entry the constructor writes.
            /// </summary>
            public ItemState? VorherigerStatus { get; set; }

            public ItemState NeuerStatus { get; set; }

            /// <summary>
            /// Verzeichnung (unabhängig von Status) des Datums, wann die Änderung eingestellt wurde.
            /// Dieses Datum kann abweichen, z.B. bei Schicht-/ Nachtdienst
            /// </summary>
            public DateTime Datum { get; set; }

            /// <summary>
            /// Comes from the Date argument of the three-argument ChangeStatus, while Datum gets
            /// the clock time; an entry passed in whole carries whatever the caller set.
            /// </summary>
            public DateTime DatumManuell { get; set; }

            public string? Kürzel { get; set; }

            public string? Begründung { get; set; }

            /// <summary>
            /// Shows DatumManuell, not Datum, e.g. "Beantragt vom &lt;date&gt; durch
            /// &lt;Kürzel&gt;: &lt;reason&gt;".
            /// </summary>
            public override string ToString()
                => $"{NeuerStatus} vom {DatumManuell} durch {Kürzel}: {Begründung}";
        }
    }

    /// <summary>
    /// Keeps the same append-only status history and predecessor check as AvgsItem, with its own
    /// ItemState values and no Ziel field.
    /// </summary>
    public class BgsItem : AbrechnungItemBase
    {
        /// <summary>
        /// Records the same initial Erfasst entry as AvgsItem, so constructing one throws if the
        /// user acronym is unset.
        /// </summary>
        public BgsItem()
        {
            StatusÄnderungen = new();
            ChangeStatus(ItemState.Erfasst, "Initialer Status", DateTime.Now);
        }

        public ItemStateChange? Status => StatusÄnderungen?.LastOrDefault();

        public List<ItemStateChange> StatusÄnderungen { get; set; }

        /// <summary>
        /// Chains the new entry to the last one; Datum is the clock time and DatumManuell the
        /// caller's Date.
        /// </summary>
        public void ChangeStatus(ItemState newStatus, string Reason, DateTime Date)
        {
            ItemStateChange stateChange = new()
            {
                NeuerStatus = newStatus,
                VorherigerStatus = StatusÄnderungen?.LastOrDefault()?.NeuerStatus,
                Datum = DateTime.Now,
                DatumManuell = Date,
                Begründung = Reason,
                Kürzel = GetUserAcronym()
            };

            ChangeStatus(stateChange);
        }

        /// <summary>
        /// A blank reason, or a predecessor that differs from the current NeuerStatus, throws; an
        /// empty history accepts any predecessor.
        /// </summary>
        public void ChangeStatus(ItemStateChange newStatus)
        {
            if (!IsReasonValid(newStatus.Begründung!))
                throw new Exception("Der Grund für die Statusänderung ist ungültig.");

            if (Status != null)
                if (Status.NeuerStatus != newStatus.VorherigerStatus)
                    throw new Exception("Die Statusänderung ist ungültig. Der vorherige Status entspricht nicht dem aktuellem Zustand des Objekts.");

            StatusÄnderungen.Add(newStatus);
        }

        /// <summary>
        /// Genehmigt is 10 here, where AvgsItem has Beantragt; Abgerechnet is 30 here but 40 there.
        /// </summary>
        public enum ItemState
        {
            Erfasst = 0,
            Genehmigt = 10,
            Abgelehnt = 20,
            Abgerechnet = 30,
            Storniert = 100,
            Gelöscht = 200
        }

        public class ItemStateChange
        {
            public ItemState? VorherigerStatus { get; set; }

            public ItemState NeuerStatus { get; set; }

            /// <summary>
            /// Verzeichnung (unabhängig von Status) des Datums, wann die Änderung eingestellt wurde.
            /// Dieses Datum kann abweichen, z.B. bei Schicht-/ Nachtdienst
            /// </summary>
            public DateTime Datum { get; set; }

            public DateTime DatumManuell { get; set; }

            public string? Kürzel { get; set; }

            public string? Begründung { get; set; }

            /// <summary>
            /// Prints DatumManuell, as in AvgsItem.
            /// </summary>
            public override string ToString()
                => $"{NeuerStatus} vom {DatumManuell} durch {Kürzel}: {Begründung}";
        }
    }
}

#endregion
