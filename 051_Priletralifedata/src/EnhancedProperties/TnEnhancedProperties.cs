using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using Raldero.Enums;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Json;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EnhancedProperties;

public class TnEnhancedProperties : EnhancedPropertiesBase
{
    public TnAbrechnungModus Abrechnungsmodus { get; set; }

    /// <summary>
    /// Die Elemente, die für die Abrechnung berücksichtigt werden
    /// </summary>
    public AbrechnungItemBase[]? Abrechnungselemente { get; set; }

    /// <summary>
    /// Items are filtered by runtime type, so an AvgsItem and a BgsItem in the same array each show
    /// up only in their own view. A null array yields an empty sequence, not null. Each access
    /// builds a new array, so adding to the result never changes Abrechnungselemente.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<AvgsItem> AvgsItems =>
        (Abrechnungselemente?.OfType<AvgsItem>().ToArray()) ?? Array.Empty<AvgsItem>();

    /// <summary>
    /// Works the same way as AvgsItems, but only BgsItem entries are returned.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<BgsItem> BgsItems =>
        (Abrechnungselemente?.OfType<BgsItem>().ToArray()) ?? Array.Empty<BgsItem>();

    /// <summary>
    /// Stellt ein Abrechnungselement für eine Teilnahme dar.
    /// </summary>
    [JsonConverter(typeof(InheritsTypeAttributeConverter<AbrechnungItemBase>))]
    public abstract class AbrechnungItemBase
    {
        /// <summary>
        /// Eine eindeutige Id
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Not serialized, so it holds only for the lifetime of the object.
        /// </summary>
        [JsonIgnore]
        public string? DisplayName { get; set; }

        public string? Bezeichnung { get; set; }

        /// <summary>
        /// The local date at construction time, with the time part cut off.
        /// </summary>
        public DateTime Ausstellungsdatum { get; set; } = DateTime.Now.Date;

        /// <summary>
        /// Die Kontakt-ID des Ausstellers
        /// </summary>
        public int? AusgestelltKontaktId { get; set; }

        /// <summary>
        /// Die Ansprechpartner-ID des Ausstellers
        /// </summary>
        public int? AusgestelltKontaktApId { get; set; }

        public string? Seriennummer { get; set; }

        public string? GesetzlicheGrundlage { get; set; }

        /// <summary>
        /// Die Gültigkeit des Elements
        /// </summary>
        public ZeitraumType Gültigkeitszeitraum { get; set; } = new();

        /// <summary>
        /// Die Dauer der Gültigkeit nach dem Ausstellungsdatum, für die das Element gültig ist
        /// </summary>
        public RelativerZeitraumType Gültigkeitsdauer { get; set; } = new();

        /// <summary>
        /// Wenn das anwesende Element der Durchführung genehmigt werden muss
        /// </summary>
        public bool Genehmigungspflichtig { get; set; }

        /// <summary>
        /// Die Dauer der Förderfähigkeit
        /// </summary>
        public ZeitraumType DfZeitraum { get; set; } = new();

        /// <summary>
        /// Die Dauer, nach dem Ausstellungsdatum, für die das Element förderfähig ist.
        /// </summary>
        public RelativerZeitraumType DfDauer { get; set; } = new();

        /// <summary>
        /// Die Leistungen des Elements
        /// </summary>
        public List<LeistungBase> Leistungen { get; set; } = new List<LeistungBase>();

        /// <summary>
        /// Die Bedingungen, die von den Maßnahmeteilnehmenden erfüllt sein müssen.
        /// </summary>
        public List<BedingungenBase> Bedingungen { get; set; } = new List<BedingungenBase>();

        /// <summary>
        /// Die Dokumente, die anhängig sind. Es handelt sich bei den Dokumenten um eine durch den Teilnehmenden 
        /// auszufüllendes Dokument
        /// </summary>
        public List<Dokument> Dokumente { get; set; } = new List<Dokument>();

        /// <summary>
        /// Each concrete item decides its own display text.
        /// </summary>
        public abstract override string ToString();

        internal string GetUserAcronym()
        {
            // Throws when no acronym has been set. Every status change records the acronym of the
            // acting user.
            return CommonValueTypeBase.UserAcronym ?? throw new ArgumentNullException("Acronym not set!");
        }

        /// <summary>
        /// A null, empty or whitespace-only reason is rejected.
        /// </summary>
        internal bool IsReasonValid(string begründung)
        {
            return !String.IsNullOrWhiteSpace(begründung);
        }

        /// <summary>
        /// Combines the absolute and the relative validity. An open-ended period is formatted with
        /// ToString(false), and a period of exactly one month is formatted like "Monat 3/2025". ";
        /// " is inserted only when both a non-empty period and a relative value are present. An
        /// empty period with no Wert gives an empty string.
        /// </summary>
        public string Gültigkeit
        {
            get
            {
                var gz = Gültigkeitszeitraum;
                var gz1 = gz is not null && !gz.IsEmpty
                    ? gz.IsInfinityTimespan
                        ? gz.ToString(false)
                        : gz.IsExactlyOneMonth
                            ? $"Monat {gz.Von!.Value.Month}/{gz.Von.Value.Year}"
                            : gz.ToString()
                    : String.Empty;
                
                var gd = Gültigkeitsdauer;
                // The separator depends on Gültigkeitszeitraum being non-null and non-empty. This
                // keeps a leading "; " off when only the relative duration exists.
                string gd1 = gd is not null
                    ? (Gültigkeitszeitraum?.IsEmpty is false && gd.Wert.HasValue ? "; " : "")
                      + (gd.Wert.HasValue ? gd.ToString() : "")
                    : String.Empty;
                return gz1 + gd1;
            }
        }

        /// <summary>
        /// Die enthaltenen Dokumente
        /// </summary>
        public class Dokument : INotifyPropertyChanged
        {
            public string? Bezeichnung { get; set; }

            public string? Bemerkungen { get; set; }

            public int DocumentId { get; set; }

            /// <summary>
            /// Der Dateiname der Ressource auf der Festplatte
            /// </summary>
            public string Filename { get; set; }

            public event PropertyChangedEventHandler? PropertyChanged;

            protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            protected bool SetField<T>(ref T field,
                T value, [CallerMemberName] string? propertyName = null)
            {
                // Returns false and raises no PropertyChanged when the value is unchanged.
                if (EqualityComparer<T>.Default.Equals(field, value))
                {
                    return false;
                }
                
                field = value;

                OnPropertyChanged(propertyName);

                return true;
            }
        }

        /// <summary>
        /// Repräsentiert Bedingungen, die von den Maßnahmeteilnehmenden erfüllt werden 
        /// müssen (oder ggf. auch nicht).
        /// </summary>
        [JsonConverter(typeof(InheritsTypeAttributeConverter<BedingungenBase>))]
        public abstract class BedingungenBase : INotifyPropertyChanged
        {
            /// <summary>
            /// Not serialized. The concrete type identifies the condition kind.
            /// </summary>
            [JsonIgnore]
            public abstract string Bedingungstyp { get; }

            public string? Bezeichnung { get; set; }

            public event PropertyChangedEventHandler? PropertyChanged;

            protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            protected bool SetField<T>(ref T field,
                T value, [CallerMemberName] string? propertyName = null)
            {
                // Returns false without notifying when the value is equal. Callers can use the
                // result to skip dependent updates.
                if (EqualityComparer<T>.Default.Equals(field, value))
                {
                    return false;
                }
                
                field = value;

                OnPropertyChanged(propertyName);

                return true;
            }
        }

        /// <summary>
        /// Definiert eine Bedingung auf Basis freien Textes
        /// </summary>
        public class TextBedingung : BedingungenBase
        {
            public override string Bedingungstyp => "Textbedingung";

            /// <summary>
            /// Der Wert der Bedingung (d.h. was der Person erfüllen muss oder auch nicht darf)
            /// </summary>
            public string? Text { get; set; }
        }

        /// <summary>
        /// Definiert eine Bedingung auf Basis einer Auswahl
        /// </summary>
        public class EnumBedingung : BedingungenBase
        {
            public override string Bedingungstyp => "Auswahlbedingung";

            private string? _Enumeration;
            private string? _EnumerationTitel;
            /// <summary>
            /// Together with _StrWert, this stores the selected value in serialized form. _Value
            /// itself is not persisted.
            /// </summary>
            private int? _IntWert;
            private string? _StrWert;
            private object? _Value;
            private EnumListEntry _SelectedItem;
            private static EnumListEntry[]? _EnumList;

            /// <summary>
            /// Die Enumeration, aus der der Wert übernommen wird. Dabei muss der
            /// [klassenname].[Bezeichnung]
            /// </summary>
            public string? Enumeration
            {
                get { return _Enumeration;}
                set
                {
                    _Enumeration = value;
                    ResolveEnumeration();
                }
            }

            /// <summary>
            /// Der angezeigte Name (um eine <i>Benutzerfreundlichkeit</i>,
            /// bspw, bei der Anzeige und filterbarkeit bei der Erfüllung der Regeln)
            /// </summary>
            public string? EnumerationTitel
            {
                // Falls back to the Enumeration type name when no title has been set.
                get { return _EnumerationTitel is not null ? _EnumerationTitel : Enumeration; }
                set
                {
                    _EnumerationTitel = value;
                }
            }

            /// <summary>
            /// Der Ganzzahlige Teil des Wertes
            /// </summary>
            public int? IntWert
            {
                get { return _IntWert; }
                set
                {
                    _IntWert = value;
                    ResolveEnumeration();
                }
            }

            /// <summary>
            /// Der Stringteil des Wertes
            /// </summary>
            public string? StrWert
            {
                get { return _StrWert; }
                set
                {
                    _StrWert = value;
                    ResolveEnumeration();
                }
            }

            
            /// <summary>
            /// Not serialized. It is restored from IntWert and StrWert through ResolveEnumeration.
            /// </summary>
            [JsonIgnore]
            public object? Value
            {
                get { return _Value; }
                set
                {
                    // IntWert is assigned before StrWert. Because of that, the StrWert assignment
                    // is the one that can trigger resolution.
                    // Null or a non-numeric string gives -1.
                    IntWert = value is null || value is string s && !int.TryParse(s, out _) ? -1 : Convert.ChangeType(value, typeof(int)) as int?;
                    StrWert = value is not null ? value.ToString() : null;
                    SetField(ref _Value, value);
                }
            }
            

            /// <summary>
            /// Not serialized. When the stored values are loaded, it is restored by
            /// ResolveEnumeration through a lookup in EnumList.
            /// </summary>
            [JsonIgnore]
            public EnumListEntry? SelectedItem
            {
                get
                {
                    return _SelectedItem;
                }
                // Writes _Enumeration directly instead of through the Enumeration setter. Going
                // through the setter would call ResolveEnumeration again from inside the
                // resolution. EnumerationTitel takes the entry's display Name, for example
                // "Geschlecht".
                set
                {
                    _SelectedItem = value;
                    _Enumeration = _SelectedItem?.EnumType.Name;
                    EnumerationTitel= _SelectedItem?.Name;
                    OnPropertyChanged(nameof(SelectedItem));
                    OnPropertyChanged(nameof(Enumeration));
                }
            }

            /// <summary>
            /// Resolves only once IntWert, StrWert and Enumeration are all set, so the order in
            /// which these three properties are assigned does not matter. Enumeration is matched
            /// against the enum type name (EnumType.Name), not the display Name. Single throws when
            /// no entry in EnumList has that type name, or when more than one does.
            /// </summary>
            private void ResolveEnumeration()
            {
                if (IntWert.HasValue && StrWert is not null && Enumeration is not null)
                {
                    SelectedItem = EnumList.Single(x => x.EnumType.Name == Enumeration);
                    
                    object value;
                    if (!Enum.TryParse(SelectedItem.EnumType, StrWert, out value))
                    {
                        value = Enum.ToObject(SelectedItem.EnumType, IntWert.Value);
                    }

                    SetField(ref _Value, value, nameof(Value));
                }
            }

            /// <summary>
            /// Built once and cached in a static field, so all instances share the same entries.
            /// The type names of the EnumType values must be unique, because ResolveEnumeration
            /// selects with Single.
            /// </summary>
            [JsonIgnore]
            public static EnumListEntry[] EnumList => _EnumList ??= new EnumListEntry[]
            {
                new EnumListEntry { Name = "Arbeitszeitform", EnumType = typeof(ArbeitszeitForm) },
                new EnumListEntry { Name = "Ausbildungsform", EnumType = typeof(Ausbildungsform) },
                new EnumListEntry { Name = "Organisationsform", EnumType = typeof(BildungOrganisationsform) },
                new EnumListEntry { Name = "Gesellschaftsform", EnumType = typeof(Gesellschaftsform) },
                new EnumListEntry { Name = "Auftragstyp", EnumType = typeof(Auftragstyp) },
                new EnumListEntry { Name = "Status der Ausbildung", EnumType = typeof(AusbildungenStatus) },
                new EnumListEntry { Name = "Bildungsstand", EnumType = typeof(ISCEDLevels) },
                new EnumListEntry { Name = "Durchführungsform", EnumType = typeof(Durchführungsform) },
                new EnumListEntry { Name = "Geschlecht", EnumType = typeof(Geschlecht) },
                new EnumListEntry { Name = "Kursform (InGe)", EnumType = typeof(InGeKursform) },
                new EnumListEntry { Name = "Mitgliedschaftsart", EnumType = typeof(Mitgliedschaftsarten) },
                new EnumListEntry { Name = "Pflegegrad", EnumType = typeof(Pflegegrad) },
                new EnumListEntry { Name = "Prüfungsart", EnumType = typeof(Prüfungsarten) },
                new EnumListEntry { Name = "Prüfungsstatus", EnumType = typeof(Prüfungsstatus) },
                new EnumListEntry { Name = "Schreibkundigkeit", EnumType = typeof(Schreibkundigkeiten) },
                new EnumListEntry { Name = "Schulpflicht", EnumType = typeof(SchulpflichtEnum) },
                new EnumListEntry { Name = "Sprachlevel", EnumType = typeof(Sprachlevels) },
                new EnumListEntry { Name = "Teilnahmestatus", EnumType = typeof(Teilnahmestatus) },
                new EnumListEntry { Name = "Unterbringungsform", EnumType = typeof(Unterbringungsform) },
                new EnumListEntry { Name = "Wochentag", EnumType = typeof(WochentagEnum) },
                new EnumListEntry { Name = "Zahlart", EnumType = typeof(Zahlarten) }
            };

            public class EnumListEntry
            {
                public string? Name { get; set; }
                public Type? EnumType { get; set; }

                /// <summary>
                /// Recomputed on every access, pairing each enum value with its display name.
                /// </summary>
                public KeyValuePair<Enum, string>[] Values =>
                    EnumHelper.GetValues(EnumType!).Select(x => new KeyValuePair<Enum, string>((Enum)x, EnumHelper.GetDisplayName(EnumType!, (Enum)x)))
                        .ToArray();
            }
        }

        /// <summary>
        /// Definiert eine Bedingung auf Basis finanziellem Wert
        /// </summary>
        public class FinanzBedingung : BedingungenBase
        {
            public override string Bedingungstyp => "Finanzbedingung";

            public double Betrag { get; set; }

            /// <summary>
            /// Defaults to "EUR" when no currency is given.
            /// </summary>
            public string Währung { get; set; } = "EUR";
        }
        
        /// <summary>
        /// Abstrakter Typ für die Leistungen.
        /// </summary>
        [JsonConverter(typeof(InheritsTypeAttributeConverter<LeistungBase>))]
        public abstract class LeistungBase
        {
            public abstract string Leitungstyp { get; }

            /// <summary>
            /// Die Bezeichnung der Leistung
            /// </summary>
            /// <remarks>Für eine VEQ bspw:

            /// "Die Teilnehmenden erhalten eine Maßnahmeverpflegung für
            ///  8 Punkten monatlich."
            /// - "Maßnahmeverpflegung" wäre dann ein Wert, nach dem gefiltert werden kann, und die 
            ///   Abrechnungshilfen können nach ausschließlich solchen TeilnehmendenKursKombis 
            ///   geprüft werden, oder diese ausgeschlossen werden
            ///  
            /// "Die ortsansässigen Arbeitgebenden erhalten kostenfrei Schulungsprodukte"
            /// - "Schulungsprodukte"  wäre dann ein Wert.
            /// </remarks>
            public string? Bezeichnung { get; set; }
        }

        /// <summary>
        /// Eine Leistung, die zum Zeitpunkt der Ausstellung bereits bekannt ist.
        /// </summary>
        public class FinanzLeistung : LeistungBase
        {
            public override string Leitungstyp => "Finanzleistung";

            /// <summary>
            /// Der Betrag der Leistung
            /// </summary>
            public double Betrag { get; set; }

            /// <summary>
            /// Defaults to "EUR" when no currency is given.
            /// </summary>
            public string Währung { get; set; } = "EUR";
        }

        /// <summary>
        /// Eine Leistung, die zu einem späteren zeitpunkt für das Element bestimmt wird.
        /// </summary>
        public class ZeitraumLeistung : LeistungBase
        {
            public override string Leitungstyp => "Zeitraum";

            /// <summary>
            /// Der gesetzte Zeitraum
            /// </summary>
            public ZeitraumType Zeitraum { get; set; } = new ZeitraumType();

            /// <summary>
            /// Der relative Zeitraum
            /// </summary>
            public RelativerZeitraumType RelativerZeitraum { get; set; } = new RelativerZeitraumType();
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
    }

    public class AvgsItem : AbrechnungItemBase
    {
        /// <summary>
        /// Creating an item always records an initial Erfasst entry through ChangeStatus, which
        /// reads CommonValueTypeBase.UserAcronym. Construction therefore throws if no acronym is
        /// set, and that includes any path that runs this constructor, such as deserialization.
        /// </summary>
        public AvgsItem()
        {
            StatusÄnderungen = new List<ItemStateChange>();
            ChangeStatus(ItemState.Erfasst, "Initialer Status", DateTime.Now);
        }

        public override string ToString()
        {
            // Shows only the NeuerStatus of the current state. This throws if the history is
            // empty.
            return $"{Bezeichnung} ({Status.NeuerStatus})";
        }

        /// <summary>
        /// Das Ziel dieser AVGS
        /// </summary>
        public string? Ziel { get; set; }

        /// <summary>
        /// Der aktuelle Status
        /// </summary>
        public ItemStateChange? Status => StatusÄnderungen?.LastOrDefault();

        /// <summary>
        /// If a stored list is assigned here, it replaces the list that holds the constructor's
        /// initial entry. Status then reflects the last entry of the assigned list.
        /// </summary>
        public List<ItemStateChange> StatusÄnderungen { get; set; }

        /// <summary>
        /// VorherigerStatus is taken from the current last entry, so a change built here always
        /// passes the chain check. Datum is the moment of recording. DatumManuell is the caller's
        /// effective date and may differ from it.
        /// </summary>
        public void ChangeStatus(ItemState newStatus, string Reason, DateTime Date)
        {
            var newState = new ItemStateChange() {
                NeuerStatus = newStatus,
                VorherigerStatus = StatusÄnderungen?.LastOrDefault()?.NeuerStatus,
                Datum = DateTime.Now,
                DatumManuell = Date,
                Begründung = Reason,
                Kürzel = GetUserAcronym()
            };

            ChangeStatus(newState);
        }

        /// <summary>
        /// Rules for appending: the reason must contain non-whitespace text, and VorherigerStatus
        /// must equal the NeuerStatus of the latest entry. Only when the history is empty is any
        /// VorherigerStatus accepted. Entries are only appended, never replaced, so the history
        /// stays a chain. For example, after Erfasst, a change with VorherigerStatus Beantragt is
        /// rejected.
        /// </summary>
        public void ChangeStatus(ItemStateChange newStatus)
        {
            if (!IsReasonValid(newStatus.Begründung!))
                throw new Exception("Der Grund für die Statusänderung ist ungültig.");

            // Repeating the same state is allowed when VorherigerStatus names it. For example,
            // Abgerechnet can follow Abgerechnet.
            if (Status != null && Status.NeuerStatus != newStatus.VorherigerStatus)
                throw new Exception(
                    "Die Statusänderung ist ungültig. Der vorherige Status entspricht nicht dem aktuellem Zustand des Objekts.");

            StatusÄnderungen.Add(newStatus);
        }

        /// <summary>
        /// The numeric values are spaced apart. Renumbering changes the meaning of any state that
        /// is stored as a number.
        /// </summary>
        public enum ItemState
        {
            /// <summary>
            /// Eine AVGS ist initial erfasst
            /// </summary>
            Erfasst = 0,
            
            /// <summary>
            /// Eine AVGS ist beantragt worden
            /// </summary>
            Beantragt = 10,
            
            /// <summary>
            /// Eine AVGS ist genehmigt worden
            /// </summary>
            Bewilligt = 20,
            
            /// <summary>
            /// Eine AVGS ist abgelehnt worden
            /// </summary>
            Abgelehnt = 30,
            
            /// <summary>
            /// (Ggf. Teilweise) Abgerechnet. Kann auch mehrfach in Folge kommen.
            /// </summary>
            Abgerechnet = 40,
            
            /// <summary>
            /// Die AVGS wird nicht mehr weiter verfolgt
            /// </summary>
            Storniert = 100
        }

        /// <summary>
        /// One entry of the chained status history. VorherigerStatus is null only for the first
        /// entry.
        /// </summary>
        public class ItemStateChange
        {
            public ItemState? VorherigerStatus { get; set; }

            public ItemState NeuerStatus { get; set; }

            /// <summary>
            /// Das Datum, zu dem die Änderung aufgezeichnet wurde
            /// </summary>
            public DateTime Datum { get; set; }

            /// <summary>
            /// Das Datum bzw. der zeitraum, zu dem die Änderung gelten soll
            /// </summary>
            public DateTime DatumManuell { get; set; }
            public string? Kürzel { get; set; }
            public string? Begründung { get; set; }

            public override string ToString()
            {
                return $"{NeuerStatus} vom {DatumManuell} durch {Kürzel}: {Begründung}";
            }
        }
    }

    public class BgsItem : AbrechnungItemBase
    {
        /// <summary>
        /// Like AvgsItem, construction records an initial Erfasst entry and throws when no user
        /// acronym is set.
        /// </summary>
        public BgsItem()
        {
            StatusÄnderungen = new List<ItemStateChange>();
            ChangeStatus(ItemState.Erfasst, "Initialer Status", DateTime.Now);
        }

        public override string ToString()
        {
            // Formats the whole current state entry, including date, acronym and reason.
            return $"{Bezeichnung} ({Status})";
        }

        /// <summary>
        /// Der aktuelle Status
        /// </summary>
        public ItemStateChange? Status => StatusÄnderungen?.LastOrDefault();

        public List<ItemStateChange> StatusÄnderungen { get; set; }

        /// <summary>
        /// Builds a chained entry the same way: Datum is the recording time and Date becomes
        /// DatumManuell.
        /// </summary>
        public void ChangeStatus(ItemState newStatus, string Reason, DateTime Date)
        {
            var newState = new ItemStateChange() {
                NeuerStatus = newStatus,
                VorherigerStatus = StatusÄnderungen?.LastOrDefault()?.NeuerStatus,
                Datum = DateTime.Now,
                DatumManuell = Date,
                Begründung = Reason,
                Kürzel = GetUserAcronym()
            };

            ChangeStatus(newState);
        }

        /// <summary>
        /// Uses the same chain rule as AvgsItem. The reason must be non-blank, and VorherigerStatus
        /// must match the current NeuerStatus unless the history is empty.
        /// </summary>
        public void ChangeStatus(ItemStateChange newStatus)
        {
            if (!IsReasonValid(newStatus.Begründung!))
                throw new Exception("Der Grund für die Statusänderung ist ungültig.");

            if (Status != null && Status.NeuerStatus != newStatus.VorherigerStatus)
                throw new Exception(
                    "Die Statusänderung ist ungültig. Der vorherige Status entspricht nicht dem aktuellem Zustand des Objekts.");

            StatusÄnderungen.Add(newStatus);
        }

        /// <summary>
        /// The numbers differ from the AVGS states. For example, Abgelehnt is 20 here and 30 there,
        /// so the two enums must not be converted into each other by value.
        /// </summary>
        public enum ItemState
        {
            /// <summary>
            /// Ein BGS ist initial erfasst
            /// </summary>
            Erfasst = 0,
            
            /// <summary>
            /// Ein BGS ist genehmigt worden
            /// </summary>
            Genehmigt = 10,
            
            /// <summary>
            /// Ein BGS ist abgelehnt worden
            /// </summary>
            Abgelehnt = 20,
            
            /// <summary>
            /// (Ggf. Teilweise) Abgerechnet. Kann auch mehrfach in Folge kommen.
            /// </summary>
            Abgerechnet = 30,
            
            /// <summary>
            /// Der BGS wird nicht mehr weiter verfolgt
            /// </summary>
            Storniert = 100
        }

        /// <summary>
        /// Has the same structure as the AVGS history entry, but uses the BGS states.
        /// </summary>
        public class ItemStateChange
        {
            public ItemState? VorherigerStatus { get; set; }

            public ItemState NeuerStatus { get; set; }

            /// <summary>
            /// Das Datum, zu dem die Änderung aufgezeichnet wurde
            /// </summary>
            public DateTime Datum { get; set; }

            /// <summary>
            /// Das Datum bzw. der zeitraum, zu dem die Änderung gelten soll
            /// </summary>
            public DateTime DatumManuell { get; set; }
            public string? Kürzel { get; set; }
            public string? Begründung { get; set; }

            public override string ToString()
            {
                return $"{NeuerStatus} vom {DatumManuell} durch {Kürzel}: {Begründung}";
            }
        }
    }
}
