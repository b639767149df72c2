/*
 * Wraps one Leistungen entity for editing: ReadValues copies the entity's columns into the
 * property store, and WriteValues writes them back through WriteValue. Extra data travels as
 * serialized EnhancedProperties in Eigenschaften. A duration is kept in Dauer together with a
 * unit, and CalculateDauer derives minutes, hours and UE from it. Totals multiply that duration by
 * LbrAnzahl, whose sign separates Soll (negative) from Ist. Groups come from the database
 * (LoadGroupsAsync) and from Kontingente (EvaluateAutomaticGroupsAsync). Editability is derived
 * from the frozen flag, the source of the entry and the LBR transmission status.
 */
using LeistungEnhancedProperties = Priletra.life.data.EnhancedProperties.LeistungEnhancedProperties;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF.Management;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.Connect.Core;
using Priletra.Connect.Core.Model;
using Priletra.connect.core.Synchronisation;
using Priletra.life.Appointments;
using Priletra.life.Connectors;
using Priletra.life.Content.Auftrag;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Personen;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
    /// <summary>
    /// Many members are virtual so derived view models can replace the duration totals, IsEnabled,
    /// CanEdit, ReadOnlyReason and GetGesamtDauerAutoKalk while reusing the read, write and unit
    /// logic here.
    /// </summary>
    public class LeistungBaseViewModel : SingleDbDataItemViewModel<Leistungen>
    {
        /// <summary>
        /// When set, LoadGroupsAsync keeps only groups whose Zeitraum contains this date; a missing
        /// Von or Bis counts as open on that side.
        /// </summary>
        internal DateTime? GroupReferenceDate;

        /// <summary>
        /// When true, OnProduktIdChanged calls CreateGroupFromProduktAsync after a non-null product
        /// id has been set.
        /// </summary>
        internal bool ApplyGroupFromProdukt;

        /// <summary>
        /// CreateGroupFromProduktAsync uses this to find an existing group with Quelle Unterricht
        /// and this QuelleID, and stores it as the QuelleID of a new group.
        /// </summary>
        internal int? UnterrichtId;

        /// <summary>
        /// The service record itself; takeover pages use this name.
        /// </summary>
        public Leistungen DbEntry => OriginalItem;

        /// <summary>
        /// Cache for GetProductVersion, built from Produkt on the first call; nothing here resets
        /// it when Produkt changes later.
        /// </summary>
        private ProductVersion _ProductVersion;

        /// <summary>
        /// While LBR is visible, a Sach entry stays editable only with no status or one of these
        /// statuses; any other status makes IsLbrReadOnly true.
        /// </summary>
        private static LbrStatus[] LbrEnabledStatus = new[] { LbrStatus.NichtÜbermittelt, LbrStatus.Abgelehnt, LbrStatus.UnzutreffendDigital };

        /// <summary>
        /// Set by EvaluateReadOnlyStateAsync and read by IsSourceTypeReadOnly; it only matters for
        /// entries whose Quelle is Interview.
        /// </summary>
        internal bool IsSourceTypeReadOnlyOverride;

        /// <summary>
        /// Holds what ReadAdditionalProperties took from the entity; WriteAdditionalProperties
        /// updates this same instance, or a new one if none was read, and serializes it back.
        /// </summary>
        protected LeistungEnhancedProperties EnhancedProperties;

        public LeistungParameters Parameters { get; set; }

        /// <summary>
        /// For derived classes that set OriginalItem and call ReadValues on their own.
        /// </summary>
        protected LeistungBaseViewModel()
        {
        }

        /// <summary>
        /// Parameters are applied before ReadValues because reading uses them: Parameters.Product
        /// and Parameters.Leistungserbringer as fallbacks, and UeMinutes inside CalculateDauer.
        /// </summary>
        public LeistungBaseViewModel(Leistungen OriginalItem, LeistungParameters Parameters)
        {
            if (Parameters != null)
            {
                ApplyParameters(Parameters);
            }

            this.OriginalItem = OriginalItem;

            // A null item makes ReadValues return at once, leaving every property at its default.
            ReadValues(OriginalItem);
        }

        /// <summary>
        /// IsLbrVisible also feeds IsLbrReadOnly, so this decides whether the LBR status can lock
        /// the entry.
        /// </summary>
        internal void ApplyParameters(LeistungParameters Parameters)
        {
            this.Parameters = Parameters;

            IsLbrVisible = Parameters.IsLbrActive;
        }

        public virtual bool IsEmaw { get => false; }

        public virtual bool IsNotEmaw { get => !IsEmaw; }

        public Visibility HasIncorrectProductVisibility => HasIncorrectProduct.ToVisibility();

        public bool HasIncorrectProduct
        {
            get => GetValue<bool>();
            set => SetValue(value, () => RaisePropertyChanged(nameof(HasIncorrectProductVisibility)));
        }

        /// <summary>
        /// ActionState is virtual and has no setter here, so this notification lets bound views
        /// read it again after Id changes.
        /// </summary>
        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value, OnIdChanged);
        }

        private void OnIdChanged()
        {
            RaisePropertyChanged(nameof(ActionState));
        }

        public bool IsExpanded
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int? PersonId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Mirrors the entity's TeilnahmeverlaufID; ReadValues fills it and WriteValues writes it
        /// back to that column.
        /// </summary>
        public int? SelectedTnId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public Teilnahmeverlauf Teilnahme
        {
            get => GetValue<Teilnahmeverlauf>();
            set => SetValue(value);
        }

        public int? OriginalLeistungId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public int? AuftragId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public Auftraege Auftrag
        {
            get => GetValue<Auftraege>();
            set => SetValue(value, () =>
            {
                RaisePropertyChanged(nameof(AuftragDisplayName));
            });
        }

        public string AuftragDisplayName => Auftrag?.Anzeigename;

        /// <summary>
        /// Filled by LoadGroupsAsync and EvaluateAutomaticGroupsAsync and replaced by
        /// CreateGroupFromProduktAsync; Gruppe and OnGruppeIdChanged look up GruppeId with Single,
        /// so each id must occur exactly once in this list.
        /// </summary>
        public ObservableCollection<ILeistungsgruppe> Gruppen
        {
            get => GetValue<ObservableCollection<ILeistungsgruppe>>();
            set => SetValue(value);
        }

        /// <summary>
        /// OnArtChanging may ask the user first; if it returns false the new Art is not stored and
        /// no Art notifications are raised.
        /// </summary>
        public Leistungsart Art
        {
            get => GetValue<Leistungsart>();
            set
            {
                if (OnArtChanging(value))
                {
                    SetValue(value, OnArtChanged);
                }
            }
        }

        /// <summary>
        /// Builds a grouping key from Von and Bis in yyyyMMdd form, then a colon and ProduktId, so
        /// entries with the same period and product share a key; a missing date leaves its part
        /// empty.
        /// </summary>
        public string ProduktZeitraumGroup => $"{Zeitraum.Von:yyyyMMdd}-{Zeitraum.Bis:yyyyMMdd}:{ProduktId}";

        public string ProduktZeitraumGroupText => Produkt != null ? 
            $"{Zeitraum}: {Produkt.Kurzbezeichnung ?? Produkt.Bezeichnung}" : 
            $"{Zeitraum}";

        /// <summary>
        /// Only a switch to Sach with a fractional LbrAnzahl prompts. With LbrAnzahl -2.5 and
        /// Dauer.Wert set, Yes stores Math.Round(-2.5) = -2, because Round goes to the even
        /// neighbour; the private LbrAnzahl setter keeps the negative sign, and Art then changes.
        /// No keeps the old Art.
        /// </summary>
        private bool OnArtChanging(Leistungsart value)
        {
            if (value == Leistungsart.Sach)
            {
                if (LbrAnzahl != null && (LbrAnzahl % 1 != 0))
                {
                    if (Msg.Show(
                        "Leistungen", 
                        "Leistungsart ändern",
                        "Es wurde eine Anzahl mit Dezimalstellen eingetragen.<br/><br/>" +
                            "Eine Reha-Leistung unterstützt allerdings nur Ganzzahlen.<br/><br/>" +
                            "Die Dezimalzahl wird im Folgenden zu einer Ganzzahl gerundet. Wollen Sie fortfahren?", 
                        MsgButtons.YesNo, 
                        MsgIcons.Question) == MsgResult.Yes)
                    {
                        // LbrAnzahlInt is null when Dauer.Wert is null, so in that case the count
                        // is cleared and not rounded.
                        LbrAnzahl = LbrAnzahlInt == null ? null : (double)LbrAnzahlInt;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Refreshes the type flags that bound views read from Art.
        /// </summary>
        private void OnArtChanged()
        {
            Changed(nameof(IsStandardLeistung));
            Changed(nameof(IsRehaLeistung));
            Changed(nameof(IsGruppe));
        }

        public virtual string Bezeichnung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ZeitraumType Zeitraum
        {
            get => GetValue<ZeitraumType>();
            set => SetValue(value, OnZeitraumChanged);
        }

        public string ZeitraumAnzeige => Zeitraum?.ToString(string.Empty);

        /// <summary>
        /// The handler receives the previous instance. It moves the PropertyChanged subscription
        /// from the old Zeitraum to the new one, so edits made inside the current period refresh
        /// ZeitraumAnzeige and the replaced one stops calling in.
        /// </summary>
        private void OnZeitraumChanged(ZeitraumType oldValue)
        {
            if (oldValue != null)
            {
                oldValue.PropertyChanged -= ZeitraumValuesChanged;
            }

            Changed(nameof(ZeitraumAnzeige));

            if (Zeitraum != null)
            {
                Zeitraum.PropertyChanged += ZeitraumValuesChanged;
            }
        }

        private void ZeitraumValuesChanged(object? sender, PropertyChangedEventArgs e)
        {
            Changed(nameof(ZeitraumAnzeige));
        }

        /// <summary>
        /// Reads and writes straight through to Zeitraum.Date, so Zeitraum must not be null here.
        /// </summary>
        public DateTime? FixedDate { get => Zeitraum.Date; set { Zeitraum.Date = value; RaisePropertyChanged(nameof(FixedDate)); } }

        public RelativerZeitraumType Dauer
        {
            get => GetValue<RelativerZeitraumType>();
            set => SetValue(value);
        }

        /// <summary>
        /// Only Standard entries expose their single durations through these Lst properties; every
        /// other Art gets null.
        /// </summary>
        public double? LstDauerMinutenIst => Art == Leistungsart.Standard ?
            DauerMinuten : null;

        public double? LstDauerStundenIst => Art == Leistungsart.Standard ?
            DauerStunden : null;

        public double? LstDauerUEIst => Art == Leistungsart.Standard ?
            DauerUE : null;

        /// <summary>
        /// In UE mode Dauer.Wert holds minutes and has no unit, so the getter divides by UeMinutes
        /// (from Parameters, else the client setting): with 45 and a stored 90 it returns 2. With
        /// Dauer set but Wert null the UE branch returns 0.
        /// </summary>
        public double? DauerWert
        {
            get
            {
                if (DauerEinheit != AufwandEinheiten.UE)
                {
                    return Dauer?.Wert;
                }

                double? Minuten = Dauer == null ? null : (Dauer.Wert ?? 0);
                double UeMinutes = Parameters?.UeMinutes ?? App.ClientDbSettings.UEMinutes;

                return Minuten / UeMinutes;
            }
            // In UE mode the entered value is turned into minutes before it is stored: 2 UE with
            // UeMinutes 45 is stored as 90. An equal value leaves everything as it is, so no
            // recalculation runs.
            set
            {
                double? NewValue = null;

                if (value.HasValue)
                {
                    NewValue = DauerEinheit == AufwandEinheiten.UE ? 
                        value.Value * (Parameters?.UeMinutes ?? App.ClientDbSettings.UEMinutes) : 
                        value.Value;
                }

                if (!Equals(NewValue, Dauer.Wert))
                {
                    Dauer.Wert = NewValue;
                    // The store entry is updated for notification and change tracking; the getter
                    // above still reads Dauer and not this entry.
                    SetValue(NewValue, nameof(DauerWert));
                    OnDauerChanged();
                }
            }
        }

        /// <summary>
        /// Changing the unit converts the stored value, so the duration itself is kept. 1.5 hours
        /// switched to minutes becomes 90; 90 minutes switched to hours becomes 1.5; from UE (no
        /// unit, minutes stored) to hours the value is divided by 60, and from UE to minutes it is
        /// left as it is.
        /// </summary>
        public AufwandEinheiten DauerEinheit
        {
            get => GetValue<AufwandEinheiten>();
            set
            {
                ZeitraumEinheiten? NewEinheit = ConvertEinheit(value);
                ZeitraumEinheiten? OldEinheit = (ZeitraumEinheiten?)Dauer.Einheit;

                if (!Equals(NewEinheit, OldEinheit))
                {
                    if (Dauer.Wert.HasValue)
                    {
                        // A null target unit means UE, which stores minutes just like Minuten.
                        if (NewEinheit == null || NewEinheit == ZeitraumEinheiten.Minuten)
                        {
                            if (OldEinheit == ZeitraumEinheiten.Stunden)
                            {
                                Dauer.Wert = Dauer.Wert * 60;
                            }
                        }
                        else if (Dauer.Einheit == null || OldEinheit == ZeitraumEinheiten.Minuten)
                        {
                            Dauer.Wert = Dauer.Wert / 60;
                        }
                    }

                    Dauer.Einheit = (int?)NewEinheit;

                    SetValue(value, nameof(DauerEinheit));
                    OnDauerChanged();
                }
            }
        }

        /// <summary>
        /// CalculateDauer must run before ValidateDauer, because the validation checks the freshly
        /// derived DauerMinuten.
        /// </summary>
        private void OnDauerChanged()
        {
           CalculateDauer();
           ValidateDauer();

           RaisePropertiesChanged([nameof(DauerWert), nameof(DauerEinheit)]);
        }

        /// <summary>
        /// UE has no counterpart in ZeitraumEinheiten, so it maps to null; a Dauer without a unit
        /// therefore holds minutes that are shown as UE.
        /// </summary>
        internal ZeitraumEinheiten? ConvertEinheit(AufwandEinheiten Einheit) => Einheit switch
        {
            AufwandEinheiten.UE => null,
            AufwandEinheiten.Minuten => ZeitraumEinheiten.Minuten,
            AufwandEinheiten.Stunden => ZeitraumEinheiten.Stunden,
            _ => null
        };

        /// <summary>
        /// Reverse mapping used when loading: no unit or Undefined means UE, and any unit other
        /// than Minuten or Stunden falls back to Stunden.
        /// </summary>
        AufwandEinheiten ConvertEinheit(ZeitraumEinheiten? Einheit)
        {
            if ((Einheit == null) || (Einheit == ZeitraumEinheiten.Undefined))
            {
                return AufwandEinheiten.UE;
            }

            switch (Einheit)
            {
                case ZeitraumEinheiten.Minuten: return AufwandEinheiten.Minuten;
                case ZeitraumEinheiten.Stunden: return AufwandEinheiten.Stunden;
            }

            return AufwandEinheiten.Stunden; // Default: Stunden
        }

        /// <summary>
        /// Writes the unit and raw value straight into the store, so the converting setters and
        /// OnDauerChanged do not run while a record is loaded.
        /// </summary>
        private void ApplyDauerProperties()
        {
            SetValue(ConvertEinheit((ZeitraumEinheiten?)Dauer.Einheit), nameof(DauerEinheit));

            if (Dauer.Wert.HasValue)
            {
                SetValue(Dauer.Wert, nameof(DauerWert));
            }
        }

        /// <summary>
        /// Derives all three durations from DauerWert in its current unit. With UeMinutes 45: 1.5
        /// Stunden gives 90 minutes and 2 UE; 2 UE gives 90 minutes and 1.5 hours; 90 Minuten gives
        /// 2 UE and 1.5 hours. The getter-only duration properties read these store entries.
        /// </summary>
        internal void CalculateDauer()
        {
            var Einheit = DauerEinheit;

            switch(Einheit)
            {
                case AufwandEinheiten.Minuten:
                    SetValue(DauerWert, nameof(DauerMinuten));
                    SetValue((DauerMinuten ?? 0) / (Parameters?.UeMinutes ?? App.ClientDbSettings.UEMinutes), nameof(DauerUE));
                    SetValue((DauerMinuten ?? 0) / 60.0, nameof(DauerStunden));
                    break;

                case AufwandEinheiten.Stunden:
                    SetValue(DauerWert, nameof(DauerStunden));
                    SetValue((DauerStunden ?? 0) * 60.0, nameof(DauerMinuten));
                    SetValue((DauerMinuten) / (Parameters?.UeMinutes ?? App.ClientDbSettings.UEMinutes), nameof(DauerUE));
                    break;

                case AufwandEinheiten.UE:
                    SetValue(DauerWert, nameof(DauerUE));
                    SetValue(DauerUE * (Parameters?.UeMinutes ?? App.ClientDbSettings.UEMinutes), nameof(DauerMinuten));
                    SetValue((DauerMinuten ?? 0) / 60.0, nameof(DauerStunden));
                    break;
            }

            // The totals are computed on read, so a notification is enough to refresh them after
            // the single durations change.
            RaisePropertiesChanged(
               [
                   nameof(GesamtDauerMinuten),
                   nameof(GesamtDauerMinutenIst),
                   nameof(GesamtDauerMinutenSoll),
                   nameof(GesamtDauerMinutenSollIst),

                   nameof(GesamtDauerUE),

                   nameof(GesamtDauerStunden),

                   nameof(AnteilGesamtDauerMinutenIst),
                   nameof(AnteilGesamtDauerStundenIst),
                   nameof(AnteilGesamtDauerUEIst)
               ]);
        }

        public Visibility LbrVisibility => IsLbrVisible.ToVisibility();

        public virtual bool CanEdit => Art != Leistungsart.Virtuell;

        public bool IsLbrVisible
        {
            get => GetValue<bool>();
            set => SetValue(value, () => RaisePropertyChanged(nameof(LbrVisibility)));
        }

        /// <summary>
        /// Each of the three conditions locks the entry on its own; ReadOnlyReason reports the
        /// first one that applies, checked in this same order.
        /// </summary>
        public virtual bool IsEnabled => !IsFrozen && !IsSourceTypeReadOnly && !IsLbrReadOnly;

        /// <summary>
        /// Only applies while LBR is visible. LbrÜbermittlungStatus returns null for groups and
        /// non-Sach entries, so those are never locked here. A Sach entry with status Abgelehnt
        /// stays editable; WirdÜbermittelt, which is not in the list, locks it.
        /// </summary>
        private bool IsLbrReadOnly => !IsLbrVisible ? false :
            (LbrÜbermittlungStatus != null && 
                !LbrEnabledStatus.Contains(LbrÜbermittlungStatus.Value));

        /// <summary>
        /// Returns the message for the first lock that applies; the empty string when none applies
        /// also hides ReadOnlyReasonVisibility.
        /// </summary>
        public virtual string ReadOnlyReason
        {
            get
            {
                if (IsFrozen)
                {
                    return "Die Leistung ist schreibgeschützt, da diese eingefroren wurde.";
                }
                if (IsSourceTypeReadOnly)
                {
                    return "Die Leistung ist schreibgeschützt, da diese über eine andere Quelle erfasst wurde.";
                }
                if (IsLbrReadOnly)
                {
                    return "Die Leistung ist schreibgeschützt, weil sie bereits an die DRV übermittelt wurde.";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Only entries from an Interview source with a QuelleId cause a query: it loads the
        /// not-deleted Unterrichtsdurchführung row with that id and sets the override when the row
        /// has a KursbuchID. If no row is found the override keeps its value. The method raises no
        /// IsEnabled or ReadOnlyReason notifications.
        /// </summary>
        internal async Task EvaluateReadOnlyStateAsync()
        {
            if (Quelle != null && QuelleId != null && 
                Quelle == LeistungserfassungQuellen.Interview)
            {
                // Declared outside the try so the finally block can dispose the context whenever
                // it was created, even if the query throws.
                QlDataContext? db = null;

                try
                {
                    db = ConnectionManager.NewDataContext(nameof(EvaluateReadOnlyStateAsync));

                    // SingleOrDefaultAsync throws if more than one row matches the id.
                    var Interview = await db.Unterrichtsdurchführung.AsNoTracking()
                        .Where(x => x.ID == QuelleId && 
                            x.TechDaten.Geloescht == false)
                        .SingleOrDefaultAsync();

                    if (Interview != null)
                    {
                        IsSourceTypeReadOnlyOverride = Interview.KursbuchID != null;
                    }
                }
                finally
                {
                    if (db != null)
                    {
                        await db.DisposeAsync();
                    }
                }
            }
        }

        public Visibility ReadOnlyReasonVisibility => string.IsNullOrEmpty(ReadOnlyReason).ToVisibilityReverse();

        /// <summary>
        /// New entries (Id 0) and entries without a Quelle are never locked by their source;
        /// otherwise only Interview entries whose override is set are locked.
        /// </summary>
        public virtual bool IsSourceTypeReadOnly
        {
            get
            {
                if (Quelle == null || Id == 0)
                {
                    return false;
                }
                if (IsSourceTypeReadOnlyOverride)
                {
                    return Quelle == LeistungserfassungQuellen.Interview;
                }

                return false;
            }
        }

        public bool IsReadOnly => !IsEnabled;

        public bool IsFrozen
        {
            get => GetValue<bool>();
            set => SetValue(value, OnIsFrozenChanged);
        }

        private void OnIsFrozenChanged()
        {
            RaisePropertiesChanged([nameof(IsEnabled), nameof(IsReadOnly), nameof(ReadOnlyReason), nameof(ReadOnlyReasonVisibility)]);
        }

        /// <summary>
        /// The sign of LbrAnzahl encodes Soll, and a missing count counts as Ist. The setter first
        /// turns null into 1, then applies the sign to the absolute value: with 3, true gives -3
        /// and false gives 3.
        /// </summary>
        public bool IsSoll
        {
            get => (LbrAnzahl ?? 1) < 0;
            set 
            {
                LbrAnzahl ??= 1;

                SetValue(Math.Abs(LbrAnzahl.Value) * (value ? -1 : 1), nameof(LbrAnzahl));

                RaisePropertiesChanged(nameof(IsSoll), nameof(LbrAnzahlAbs));
            }
        }

        /// <summary>
        /// Works out to true exactly when LbrAnzahl is negative: then the value passed is null and
        /// both flags are false, so they match. A zero, positive or missing count passes 0, which
        /// blocks auto calculation.
        /// </summary>
        public bool IstAutoKalkIst => GetIsAutoCalc(!IsSoll, false, LbrAnzahl < 0 ? null : 0);

        /// <summary>
        /// A null value is passed only for a positive or missing count, and then IsSoll is false
        /// against the expected true, so this is true only for Virtuell entries with such a count.
        /// </summary>
        public bool IstAutoKalkSoll => GetIsAutoCalc(IsSoll, true, LbrAnzahl <= 0 ? 0 : null);

        /// <summary>
        /// These three values are written only by name from CalculateDauer; they have no setters.
        /// </summary>
        public virtual double? DauerMinuten => GetValue<double?>();

        public virtual double? DauerUE => GetValue<double?>();

        public virtual double? DauerStunden => GetValue<double?>();

        /// <summary>
        /// The sign comes from LbrAnzahl, and a missing count gives 0: 90 minutes times -2 is -180,
        /// which GesamtDauerMinutenSoll reports as 180 while the Ist total is null.
        /// </summary>
        public virtual double? GesamtDauerMinuten => DauerMinuten * (LbrAnzahl ?? 0);

        public virtual double? GesamtDauerMinutenIst => (LbrAnzahl < 0) ? null : GesamtDauerMinuten;

        public virtual double? GesamtDauerMinutenSoll => (LbrAnzahl < 0) ? -1 * GesamtDauerMinuten : null;

        /// <summary>
        /// Ratio of Ist to Soll, null when Soll is missing, zero or NaN. With the base Ist and Soll
        /// only one of them is set, so here a set Soll always yields 0; overrides of the virtual
        /// totals can make both non-null.
        /// </summary>
        public double? GesamtDauerMinutenSollIst => (GesamtDauerMinutenSoll ?? 0) != 0 &&
            !double.IsNaN((double)GesamtDauerMinutenSoll!) ?
            (GesamtDauerMinutenIst ?? 0) / GesamtDauerMinutenSoll : null;

        public virtual double? GesamtDauerUE => DauerUE * (LbrAnzahl ?? 0);

        /// <summary>
        /// The listed contingent states show no calculated total. Any other state, including a null
        /// State, picks the Soll or Ist UE total by the sign of LbrAnzahl.
        /// </summary>
        public double? GesamtDauerUeKalk => 
            State switch
            {
                ContingentState.PendingChange => null,
                ContingentState.External => null,
                ContingentState.Transfers => null,
                ContingentState.Open => null,
                ContingentState.Closed => null,
                ContingentState.PendingAssignment => null,
                _ => LbrAnzahl < 0 ? GesamtDauerUESoll : GesamtDauerUEIst
            };

        public virtual double? GesamtDauerUEIst => (LbrAnzahl < 0) ? null : GesamtDauerUE;

        public virtual double? GesamtDauerUESoll => (LbrAnzahl < 0) ? -1 * GesamtDauerUE : null;

        public virtual double? GesamtDauerStunden => DauerStunden * (LbrAnzahl ?? 0);

        public double? GesamtDauerStundenKalk =>
            State switch
            {
                ContingentState.PendingChange => null,
                ContingentState.External => null,
                ContingentState.Transfers => null,
                ContingentState.Open => null,
                ContingentState.Closed => null,
                ContingentState.PendingAssignment => null,
                _ => LbrAnzahl < 0 ? GesamtDauerStundenSoll : GesamtDauerStundenIst
            };

        /// <summary>
        /// Uses the same state filter, then delegates to GetGesamtDauerAutoKalk, which derived
        /// classes override; here it yields null.
        /// </summary>
        public double? GesamtDauerAutoKalk =>
            State switch
            {
                ContingentState.PendingChange => null,
                ContingentState.External => null,
                ContingentState.Transfers => null,
                ContingentState.Open => null,
                ContingentState.Closed => null,
                ContingentState.PendingAssignment => null,
                _ => GetGesamtDauerAutoKalk()
            };

        internal virtual double? GetGesamtDauerAutoKalk() => null;

        public virtual double? DauerAuto => null;

        public virtual double? GesamtDauerStundenIst => (LbrAnzahl < 0) ? null : GesamtDauerStunden;

        public virtual double? GesamtDauerStundenSoll => (LbrAnzahl < 0) ? -1 * GesamtDauerStunden : null;

        public decimal? SollIstRate { get => GetValue<decimal?>(); set => SetValue(value); }

        public decimal? SollIstÜberbuchtRate { get => GetValue<decimal?>(); set => SetValue(value); }

        public decimal? SollIstÜberbuchtStdMaxValue { get => GetValue<decimal?>(); set => SetValue(value); }

        public decimal? SollIstÜberbuchtUeMaxValue { get => GetValue<decimal?>(); set => SetValue(value); }
        
        public decimal? SollIstÜberbuchtAutoMaxValue { get => GetValue<decimal?>(); set => SetValue(value); }

        public decimal? SollIstUnterbuchtRate { get => GetValue<decimal?>(); set => SetValue(value); }

        public decimal? SollIstUnterbuchtStdMinValue { get => GetValue<decimal?>(); set => SetValue(value); }

        public decimal? SollIstUnterbuchtUeMinValue { get => GetValue<decimal?>(); set => SetValue(value); }
        #region LbrAnzahl

        /// <summary>
        /// The private setter keeps the Soll sign: while IsSoll is true, assigning 4 stores -4, and
        /// negative values pass unchanged. ReadValues writes the persisted value by name and so
        /// skips this rule.
        /// </summary>
        public double? LbrAnzahl
        {
            get => GetValue<double?>();
            private set
            {
                var Signum = (IsSoll && value > 0) ? -1 : 1;

                SetValue(Signum * value, nameof(LbrAnzahl));
            }
        }

        /// <summary>
        /// Null unless both the count and Dauer.Wert are set. Math.Round rounds halves to even, so
        /// 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public int? LbrAnzahlInt => (LbrAnzahl != null && Dauer.Wert != null) ? Convert.ToInt32(Math.Round(LbrAnzahl.Value, 0)) : null;

        /// <summary>
        /// Also null when Dauer.Wert is missing. The setter goes through the LbrAnzahl setter, so
        /// with a Soll count of -2, entering 5 stores -5.
        /// </summary>
        public double? LbrAnzahlAbs
        {
            get => (LbrAnzahl == null || Dauer.Wert == null) ? null : Math.Abs(LbrAnzahl.Value);
            set 
            {
                LbrAnzahl = value;

                RaisePropertiesChanged(nameof(LbrAnzahl), nameof(LbrAnzahlAbs));
            }
        }
        #endregion

        public string LbrÜbermittlungUser { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// This and the other Sach-only getters return null for other Art values while the store
        /// keeps the value, so switching back to Sach restores it; WriteValues reads the getters
        /// and therefore writes null for non-Sach entries.
        /// </summary>
        public LbrArten? LbrArt
        {
            get => Art == Leistungsart.Sach ? GetValue<LbrArten?>() : null;
            set => SetValue(value);
        }

        public string? LbrCode
        {
            get => Art == Leistungsart.Sach ? GetValue<string>() : null;
            set => SetValue(value);
        }

        public string? FullLbrCode
        {
            get => Art == Leistungsart.Sach ? GetValue<string>() : null;
            set => SetValue(value);
        }

        public LbrDauerEnum? LbrDauer
        {
            get => Art == Leistungsart.Sach ? GetValue<LbrDauerEnum?>() : null;
            set => SetValue(value, LbrDauerChanged);
        }

        /// <summary>
        /// The enum's numeric value becomes DauerWert in the current DauerEinheit and goes through
        /// its conversion and recalculation; NotSet or null clears the duration.
        /// </summary>
        private void LbrDauerChanged()
        {
            DauerWert = ((LbrDauer != null && LbrDauer != LbrDauerEnum.NotSet) ? (double)LbrDauer : null);
        }

        public DateTime? LbrÜbermittlungZeit { get => Art == Leistungsart.Sach ? GetValue<DateTime?>() : null; set => SetValue(value); }

        /// <summary>
        /// Groups and non-Sach entries always report null, and that also keeps IsLbrReadOnly and
        /// the status texts empty for them.
        /// </summary>
        public LbrStatus? LbrÜbermittlungStatus
        {
            get => (!IsGruppe && Art == Leistungsart.Sach) ? GetValue<LbrStatus?>() : null;
            set => SetValue(value, OnLbrÜbermittlungStatusChanged);
        }

        private void OnLbrÜbermittlungStatusChanged()
        {
            Changed(nameof(LbrÜbermittlungStatus));
            Changed(nameof(LbrÜbermittlungStatusText));
            Changed(nameof(LbrÜbermittlungText));
        }

        public int? LbrÜbermittlungDocumentID { get => GetValue<int?>(); set => SetValue(value); }

        /// <summary>
        /// Sach entries with no status show "unbekannt"; groups and other Art values get null.
        /// </summary>
        public string LbrÜbermittlungStatusText => !IsGruppe && Art == Leistungsart.Sach ? 
            (LbrÜbermittlungStatus != null ? LbrÜbermittlungStatus.GetEnumDescription(true) : "unbekannt") : null;
        /// <summary>
        /// Filled only while the status is WirdÜbermittelt: the transmitting user, followed by the
        /// short date in parentheses when a time is known.
        /// </summary>
        public string LbrÜbermittlungText => 
            LbrÜbermittlungStatus == LbrStatus.WirdÜbermittelt ? $"{LbrÜbermittlungUser}" + (LbrÜbermittlungZeit == null ? string.Empty : $" ({LbrÜbermittlungZeit.Value.ToShortDateString()})") : null;
        public string Bemerkungen { get => GetValue<string>(); set => SetValue(value); }

        public Visibility DefaultLeistungserbringerVisibility { get => GetValue<Visibility>(); set => SetValue(value); }

        public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

        public override bool SupportsTechDaten => true;

        /// <summary>
        /// Takes the entity's EnhancedProps and copies them into properties; Gruppengröße goes in
        /// by name so OnGruppengrößeChanged does not run. Each additional provider is wrapped with
        /// a callback that reruns EvaluateDefaultLeistungserbringerVisibility, and without a stored
        /// list the collection is empty, never null.
        /// </summary>
        public virtual void ReadAdditionalProperties(Leistungen OriginalItem)
        {
            EnhancedProperties = OriginalItem.EnhancedProps;

            SetValue(EnhancedProperties.Gruppengröße, nameof(Gruppengröße));
            Status = EnhancedProperties.Status;
            StornoGrund = EnhancedProperties.StornoGrund;
            IsNotProvided = EnhancedProperties.IsNotProvided;
            IsNotProvidedReason = EnhancedProperties.IsNotProvidedReason;
            HasPendingKontingentChanges = EnhancedProperties.HasPendingKontingentChanges;
            ChangeRequestId = EnhancedProperties.ChangeRequestId;

            if (EnhancedProperties.Leistungserbringer != null)
            {
                var Collection = EnhancedProperties.Leistungserbringer.Select(x => 
                new LeistungserbringerViewModel(x, () => EvaluateDefaultLeistungserbringerVisibility()));

                AdditionalLeistungserbringer = new ObservableCollection<LeistungserbringerViewModel>(Collection);

                EvaluateDefaultLeistungserbringerVisibility();
            }
            else
            {
                AdditionalLeistungserbringer = [];
            }
        }
   
        /// <summary>
        /// Each provider view model first writes its edits into its own entity, so the array built
        /// below holds current data. A NaN Gruppengröße, which the getter returns for Art values
        /// other than Standard and Sach, is stored as 0. Finally the whole object is serialized
        /// into Eigenschaften.
        /// </summary>
        public virtual void WriteAdditionalProperties(Leistungen OriginalItem)
        {
            EnhancedProperties ??= new LeistungEnhancedProperties();

            EnhancedProperties.Status = Status;
            EnhancedProperties.StornoGrund = StornoGrund;
            EnhancedProperties.Gruppengröße = double.IsNaN(Gruppengröße) ? 0 : Gruppengröße;
            EnhancedProperties.IsNotProvided = IsNotProvided;
            EnhancedProperties.IsNotProvidedReason = IsNotProvidedReason;
            EnhancedProperties.HasPendingKontingentChanges = HasPendingKontingentChanges;
            EnhancedProperties.ChangeRequestId = ChangeRequestId;

            foreach (var Leistungserbringer in AdditionalLeistungserbringer)
            {
                Leistungserbringer.WriteCurrentValues(Leistungserbringer.OriginalItem);
            }

            EnhancedProperties.Leistungserbringer = AdditionalLeistungserbringer
                .Select(x => x.OriginalItem)
                .ToArray();

            OriginalItem.Eigenschaften = PropertyManager.Instance.Serialize(EnhancedProperties);
        }

        public ObservableCollection<LeistungserbringerViewModel> AdditionalLeistungserbringer
        {
            get => GetValue<ObservableCollection<LeistungserbringerViewModel>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Only Standard and Sach entries expose the stored size; any other Art reads NaN.
        /// </summary>
        public double Gruppengröße
        {
            get => CalcIfIsLeistung(() => GetValue<double>(), double.NaN);
            set => SetValue(value, OnGruppengrößeChanged);
        }

        /// <summary>
        /// Every share property divides by the group size, so all of them are refreshed together.
        /// </summary>
        internal virtual void OnGruppengrößeChanged()
        {
            Changed(nameof(AnteilGruppe), nameof(AnteilAnzahl), nameof(AnteilGesamtDauerStundenIst),
                nameof(AnteilGesamtDauerMinutenIst), nameof(AnteilGesamtDauerUEIst));
        }

        /// <summary>
        /// Runs the calculation only for Standard and Sach entries; every other Art gets the
        /// default, which all callers here pass as NaN.
        /// </summary>
        private double CalcIfIsLeistung(Func<double> calc, double defaultValue)
        {
            return Art switch
            {
                Leistungsart.Standard => calc(),
                Leistungsart.Sach => calc(),
                _ => defaultValue
            };
        }

        /// <summary>
        /// A group of 4 gives a share of 0.25; a size of 0 gives NaN instead of a division by zero.
        /// </summary>
        public double AnteilGruppe => CalcIfIsLeistung(() => (Gruppengröße != 0) ? 1 / Gruppengröße : double.NaN, double.NaN);

        /// <summary>
        /// Share of the count: 3 units in a group of 4 gives 0.75; NaN when there is no count.
        /// </summary>
        public double AnteilAnzahl => CalcIfIsLeistung(() => 
            LbrAnzahlAbs != null ? (double)LbrAnzahlAbs * AnteilGruppe : double.NaN, double.NaN);

        /// <summary>
        /// The Ist totals are null for Soll entries, so those shares are NaN. Example: 180 Ist
        /// minutes in a group of 4 gives 45.
        /// </summary>
        public virtual double? AnteilGesamtDauerStundenIst => CalcIfIsLeistung(() => 
            GesamtDauerStundenIst != null ? (double)GesamtDauerStundenIst * AnteilGruppe : double.NaN, double.NaN);

        public virtual double? AnteilGesamtDauerMinutenIst => CalcIfIsLeistung(() => 
            GesamtDauerMinutenIst != null ? (double)GesamtDauerMinutenIst * AnteilGruppe : double.NaN, double.NaN);

        public virtual double? AnteilGesamtDauerUEIst => CalcIfIsLeistung(() => 
            GesamtDauerUEIst != null ? (double)GesamtDauerUEIst * AnteilGruppe : double.NaN, double.NaN);

        public LeistungserfassungStatus Status
        {
            get => GetValue<LeistungserfassungStatus>();
            set => SetValue(value, OnLeistungserfassungStatusChanged);
        }

        /// <summary>
        /// Picks one flag for display with the priority Widerrufen, then Storniert, then
        /// Fehlerhaft, so Storniert plus Fehlerhaft shows Storniert; with none of these flags set
        /// it shows Offen.
        /// </summary>
        public LeistungserfassungStatus StatusView => 
            Status.HasFlag(LeistungserfassungStatus.Widerrufen) ? LeistungserfassungStatus.Widerrufen :
            Status.HasFlag(LeistungserfassungStatus.Storniert) ? LeistungserfassungStatus.Storniert :
            Status.HasFlag(LeistungserfassungStatus.Fehlerhaft) ? LeistungserfassungStatus.Fehlerhaft : LeistungserfassungStatus.Offen;
        
        public string StornoGrund { get => GetValue<string>(); set => SetValue(value); }

        internal virtual void OnLeistungserfassungStatusChanged()
        {
            Changed(nameof(StatusView));
        }

        public bool? IsNotProvided
        {
            get => GetValue<bool?>();
            set => SetValue(value);
        }

        public string IsNotProvidedReason
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Loaded from the entity's Status column; it drives the state filters of the Kalk totals.
        /// </summary>
        public ContingentState? State
        {
            get => GetValue<ContingentState?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Has no value in this class; derived view models override it.
        /// </summary>
        public virtual ContingentGroupState? ActionState { get; }

        public Guid? CoSachId
        {
            get => GetValue<Guid?>();
            set => SetValue(value);
        }

        public Guid? EreignisIdInitial
        {
            get => GetValue<Guid?>();
            set => SetValue(value);
        }

        public Ereignisse EreignisInitial
        {
            get => GetValue<Ereignisse>();
            set => SetValue(value);
        }

        public Guid? EreignisIdReaktion
        {
            get => GetValue<Guid?>();
            set => SetValue(value);
        }
        public Ereignisse EreignisReaktion
        {
            get => GetValue<Ereignisse>();
            set => SetValue(value);
        }

        public Guid? EreignisIdBezug
        {
            get => GetValue<Guid?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Round-trips through EnhancedProperties and not through an entity column.
        /// </summary>
        public bool HasPendingKontingentChanges
        {
            get => this.GetValue<bool>();
            set => SetValue(value, nameof(HasPendingKontingentChanges));
        }

        public int? ChangeRequestId
        {
            get => this.GetValue<int?>();
            set => SetValue(value, nameof(ChangeRequestId));
        }

        /// <summary>
        /// If the selected group is an unsaved view model with a negative Id, its entity ID is
        /// reset to 0, it is added to the context for insertion and linked as this entry's Gruppe
        /// navigation, and it is returned to the caller. Otherwise, or when no GruppeId is set, the
        /// result is null.
        /// </summary>
        internal LeistungBaseViewModel CheckAutomaticGroupSelection(QlDataContext db)
        {
            if (GruppeId != null)
            {
                var item = Gruppen?.FirstOrDefault(x => x.Id == GruppeId.Value);

                if (item is LeistungBaseViewModel vm && vm.Id < 0)
                {
                    vm.OriginalItem!.ID = 0;

                    db.Leistungen.Add(vm.OriginalItem);

                    OriginalItem!.Gruppe = vm.OriginalItem;

                    return vm;
                }
            }

            return null;
        }

        /// <summary>
        /// Loads the not-deleted group entries of this participation whose participation,
        /// participant and, where present, Auftrag are not deleted, plus the currently assigned
        /// group by id without those conditions. Rows are ordered by Von, Bis and ID. The date
        /// filter runs in memory after loading and applies to the assigned group as well. New items
        /// are appended to an existing list without checking for ids already in it.
        /// </summary>
        internal async Task LoadGroupsAsync(QlDataContext db)
        {
            ArgumentNullException.ThrowIfNull(OriginalItem, nameof(OriginalItem));
      
            var TnId = OriginalItem!.TeilnahmeverlaufID;

            var items = (await db.Leistungen.AsNoTracking()

                .Where(x => (x.Art == (int)Leistungsart.Gruppe && x.TechDaten.Geloescht == false &&
                    x.Teilnahmeverlauf.ID == TnId && x.Teilnahmeverlauf.TechDaten.Geloescht == false &&
                    x.Teilnahmeverlauf.Teilnehmer.TechDaten.Geloescht == false &&
                    (x.Teilnahmeverlauf.AuftragID == null || x.Teilnahmeverlauf.Auftrag.TechDaten.Geloescht == false))
                     || GruppeId != null && x.ID == GruppeId!.Value)

                .OrderBy(x => x.Zeitraum.Von)
                .ThenBy(x => x.Zeitraum.Bis)
                .ThenBy(x => x.ID)

                .ToArrayAsync())

                .Select(x => new LeistungGroupViewModel(x, Parameters))

                // Nur die Gruppen anzeigen, die am GruppenRefDate stattgefunden haben:
                .Where(x => !GroupReferenceDate.HasValue || (
                    (!x.Zeitraum.Von.HasValue || x.Zeitraum.Von.Value <= GroupReferenceDate.Value) &&
                    (!x.Zeitraum.Bis.HasValue || x.Zeitraum.Bis.Value >= GroupReferenceDate.Value)));

            if (Gruppen == null)
            {
                Gruppen = [.. items];
            }
            else
            {
                foreach (var item in items)
                {
                    Gruppen.Add(item);
                }
            }

            // Runs after the database groups are in Gruppen, so Kontingent groups already present
            // are matched and not added twice.
            await EvaluateAutomaticGroupsAsync();
        }

        /// <summary>
        /// Gruppen must already be set. The participation comes from OriginalItem, or from
        /// Parameters when there is none. Without an order type nothing is added; otherwise each
        /// Kontingent without a matching group, by display name or by Kontingent source with the
        /// same id, gets a new unsaved group. Its LbrAnzahl of "-1" reads back as a Soll count.
        /// </summary>
        internal async Task EvaluateAutomaticGroupsAsync()
        {
            var TeilnahmeverlaufId = OriginalItem == null ? Parameters.Teilnahmeverlauf!.ID : OriginalItem.TeilnahmeverlaufID!.Value;

            var OrderType = Teilnahme?.Auftrag?.Typ ?? await AufträgeManager.GetAuftragstypOfTeilnahmeAsync(TeilnahmeverlaufId); // Nur der Auftragstyp

            if (OrderType == null)
            {
                return;
            }

            foreach (var Item in (await LeistungenManager.GetKontigenteAsync(
                    TeilnahmeverlaufId,
                    true,
                    this.GruppeId)).Select(x => new KontingentViewModel(x, Parameters!.UeMinutes)))
            {
                var ItemDisplayName = AufträgeManager.GetKontingentBezeichnung(Item.OriginalItem!, OrderType!);
                var ExistingGroup = Gruppen.FirstOrDefault(x => x.Bezeichnung == ItemDisplayName
                    || (x.Quelle != null && x.Quelle == LeistungserfassungQuellen.Kontingent && x.QuelleId == Item.Id));

                if (ExistingGroup == null)
                {
                    var NewGroup = new LeistungGroupViewModel(new Leistungen()
                    {
                        Art = (int)Leistungsart.Gruppe,
                        LbrAnzahl = "-1",
                        Bezeichnung = ItemDisplayName,

                        ProduktId = Item.ProduktId,
                        Quelle = (int)LeistungserfassungQuellen.Kontingent,
                        QuelleID = Item.Id
                    }, Parameters);

                    Gruppen.Add(NewGroup);
                }
            }
        }

        /// <summary>
        /// Returns without doing anything when neither a product nor a ProduktId is given. A
        /// missing product is loaded (SingleAsync throws if it does not exist). With an
        /// UnterrichtId an existing Unterricht group for the product is reused; otherwise a new
        /// group entity is created and linked to this entry's Gruppe navigation without being added
        /// to the context.
        /// </summary>
        internal async Task CreateGroupFromProduktAsync(Produkte Produkt = null)
        {
            if (Produkt == null)
            {
                if (ProduktId == null)
                {
                    return;
                }
            }

            Leistungen? Group = null;

            await using (var db = ConnectionManager.NewDataContext(nameof(CreateGroupFromProduktAsync)))
            {
                if (Produkt == null)
                {
                    Produkt = await db.Produkte.AsNoTracking()
                        .SingleAsync(x => x.ID == ProduktId!.Value);
                }

                if (UnterrichtId != null)
                {
                    Group = db.Leistungen.FirstOrDefault(x => x.Art == (int)Leistungsart.Gruppe && x.ProduktId != null &&
                        x.ProduktId.Value == ProduktId!.Value && x.Quelle != null && x.QuelleID != null &&
                        x.Quelle == (int)LeistungserfassungQuellen.Unterricht &&
                        x.QuelleID == UnterrichtId);
                }

                if (Group == null)
                {
                    Group = new Leistungen()
                    {
                        Art = (int)Leistungsart.Gruppe,
                        LbrAnzahl = "-1",
                        Bezeichnung = Produkt!.Bezeichnung,

                        ProduktId = Produkt.ID,
                        Quelle = (int)LeistungserfassungQuellen.Unterricht
                    };

                    if (UnterrichtId != null)
                    {
                        Group.QuelleID = UnterrichtId.Value;
                    }

                    OriginalItem!.Gruppe = Group;
                }
            }

            // The list is replaced first, so Gruppen holds only this one group. For a new group
            // this then sets GruppeId to 0.
            Gruppen = [new LeistungGroupViewModel(Group!, Parameters)];

            // The GruppeId setter runs OnGruppeIdChanged, which finds this group in the one-item
            // list and copies its ProduktId back.
            GruppeId = Group!.ID;
        }

        /// <summary>
        /// With a PersonId, the default provider is hidden when an additional provider has a
        /// trimmed Role equal (ordinal comparison) to one of the SozPäd role names, Quelle Person
        /// and that same person id. In every other case it is shown, and it is always shown when
        /// there is no PersonId.
        /// </summary>
        internal void EvaluateDefaultLeistungserbringerVisibility()
        {
            if (PersonId != null)
            {
                if (AdditionalLeistungserbringer.Any(x => x.Role == null))
                {
                    _ = this.Id;

                    _ = this.Teilnahme?.ID;
                }

                bool Any = AdditionalLeistungserbringer.Any(x =>
                    LeistungenManager.SozPädRoleNames.Any(z => x.Role != null && string.CompareOrdinal(z, x.Role.Trim()) == 0) &&
                    x.Quelle == EintragGespächspartnerArt.Person && x.QuelleId == PersonId.Value);
                
                
                DefaultLeistungserbringerVisibility = (!Any).ToVisibility();
            }
            else
            {
                DefaultLeistungserbringerVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Requires Produkt and its OriginalItem to be set on the first call.
        /// </summary>
        public ProductVersion GetProductVersion()
        {
            if (_ProductVersion == null)
            {
                _ProductVersion = new ProductVersion(Produkt!.OriginalItem!);
            }

            return _ProductVersion!;
        }

        /// <summary>
        /// Changes only the displayed Produkt; ProduktId stays as it is, so OnProduktIdChanged does
        /// not run.
        /// </summary>
        internal void ApplyProduct(Produkte Product)
        {
            Produkt = new ProduktViewModel(Product);
        }

        internal void ClearProduct()
        {
            Produkt = null;
        }

        /// <summary>
        /// Values go straight into the store by property name and not through the setters, so
        /// setter logic such as the Art prompt, the LbrAnzahl sign rule or the unit conversion does
        /// not run while loading. Change tracking is reset at the end, so the loaded state becomes
        /// the unchanged baseline.
        /// </summary>
        public override void ReadValues(Leistungen Item)
        {
            if (Item == null)
            {
                return;
            }

            SetValue(Item.ID, nameof(Id));
            SetValue(Item.AuftragID, nameof(AuftragId));

            SetValue((Leistungsart)Item.Art, nameof(Art));
            SetValue(Item.Bemerkungen, nameof(Bemerkungen));
            SetValue(Item.Bezeichnung, nameof(Bezeichnung));

            // A positive GruppeId that is already set, for example from
            // CreateGroupFromProduktAsync, survives a reload; only a missing or non-positive one
            // is taken from the entity.
            if (GruppeId == null || GruppeId <= 0)
            {
                SetValue(Item.GruppeId, nameof(GruppeId));
            }

            // Dauer must exist before the unit and value are applied, and both before
            // CalculateDauer and ValidateDauer read them.
            SetValue(new RelativerZeitraumType(Item.Dauer), nameof(Dauer));

            ApplyDauerProperties();
            CalculateDauer();
            ValidateDauer();

            // Null or unparseable text leaves the previous count. Parsing uses the current
            // culture, as does ToString in WriteValues.
            if (double.TryParse(Item.LbrAnzahl, out double Value))
            {
                SetValue(Value, nameof(LbrAnzahl));
            }

            if(Item.LbrArt != null)
            {
               // Enum.Parse throws if the stored name is not a member of LbrArten; the same holds
               // for LbrDauer below.
               SetValue(Enum.Parse(typeof(LbrArten), Item.LbrArt), nameof(LbrArt));
            }

            if (Item.LbrDauer != null)
            {
                SetValue(Enum.Parse(typeof(LbrDauerEnum), Item.LbrDauer), nameof(LbrDauer));
            }

            SetValue(Item.LbrÜbermittlungStatus == null ? default(LbrStatus?) : (LbrStatus)Item.LbrÜbermittlungStatus, nameof(LbrÜbermittlungStatus));

            SetValue(Item.LbrCode, nameof(LbrCode));
            SetValue(Item.LbrÜbermittlungDocumentID, nameof(LbrÜbermittlungDocumentID));
            SetValue(Item.LbrÜbermittlungUser, nameof(LbrÜbermittlungUser));
            SetValue(Item.LbrÜbermittlungZeit, nameof(LbrÜbermittlungZeit));

            SetValue(Item.PersonID, nameof(PersonId));
            SetValue(Item.ProduktId, nameof(ProduktId));
            SetValue(Item.Quelle == null ? default(LeistungserfassungQuellen?) :
                (LeistungserfassungQuellen)Item.Quelle, nameof(Quelle));
            SetValue(Item.QuelleID, nameof(QuelleId));

            SetValue(Item.TeilnahmeverlaufID, nameof(SelectedTnId));
            SetValue(Item.Teilnahmeverlauf, nameof(Teilnahme));

            SetValue(Item.OriginalLeistungId, nameof(OriginalLeistungId));
            SetValue(Item.Status, nameof(State));

            SetValue(Item.CoSachId, nameof(CoSachId));
            SetValue(Item.EreignisIdIntial, nameof(EreignisIdInitial));
            SetValue(Item.EreignisIdReaktion, nameof(EreignisIdReaktion));
            SetValue(Item.EreignisIdBezug, nameof(EreignisIdBezug));

            SetValue(new ZeitraumType(Item.Zeitraum), nameof(Zeitraum));

            SetValue(new TechDatenType(), nameof(TechDaten));

            // A product from the parameters takes precedence over the entity's own Produkt
            // navigation.
            if (Parameters?.Product != null)
            {
                ApplyProduct(Parameters.Product);
            }
            else if (Item.Produkt != null)
            {
                ApplyProduct(Item.Produkt);
            }

            // A provider that is already set is kept; otherwise it is the participation's
            // participant, and then the one from the parameters.
            if (Leistungserbringer == null)
            {
                Leistungserbringer = Item.Teilnahmeverlauf?.Teilnehmer ?? Parameters?.Leistungserbringer;
            }

            if (Leistungsempfänger == null)
            {
                Leistungsempfänger = Item.Person ?? Parameters?.Leistungsempfänger;
            }

            // Runs after PersonId is loaded, because the provider visibility check reads it.
            ReadAdditionalProperties(Item);

            // Quelle, Id and the LBR status were set by name without notifications, so the values
            // derived from them are announced here.
            RaisePropertiesChanged([nameof(IsEnabled), nameof(IsReadOnly), nameof(ReadOnlyReason), nameof(ReadOnlyReasonVisibility)]);

            // Groups get no FullLbrCode.
            if (!IsGruppe)
            {
                GenerateLbrCode();
            }

            WriteTechDaten(TechDaten, Item!.TechDaten);

            ResetChangeTracker();
        }

        /// <summary>
        /// The count is formatted as three digits, so 7 becomes "007" and a missing count "000".
        /// </summary>
        internal void GenerateLbrCode()
        {
            SetValue(LbrLeistungPersonEditViewModel.GenerateFullLbrCode(LbrCode, LbrDauer, LbrArt, $"{LbrAnzahlAbs ?? 0:000}"), nameof(FullLbrCode));
        }

        /// <summary>
        /// The person is loaded again only when it is missing or its id differs from PersonId, and
        /// the product whenever ProduktId is set; SingleAsync throws if either id does not exist.
        /// </summary>
        public async Task UpdateDisplayValuesAsync()
        {
            await using (var db = ConnectionManager.NewDataContext(nameof(UpdateDisplayValuesAsync)))
            {
                if (PersonId != null)
                {
                    if (Leistungserbringer == null || Leistungserbringer.ID != PersonId!.Value)
                    {
                        var Item = await db.PersonenBase.AsNoTracking()
                            .SingleAsync(x => x.ID == PersonId.Value);

                        Leistungserbringer = Item;
                    }

                }
                else
                {
                    if (PersonId == null)
                    {
                        Leistungserbringer = null;
                    }
                }

                if (ProduktId != null)
                {
                    var Item = await db.Produkte.AsNoTracking().SingleAsync(x => x.ID == ProduktId.Value);
                    
                    Produkt = new ProduktViewModel(Item);
                }
                else
                {
                    Produkt = null;
                }
            }
        }

        public override void WriteValues(Leistungen Item)
        {
            // Each field passes the view model value, the current entity value and a setter for
            // the entity to WriteValue.
            WriteValue(AuftragId, Item.AuftragID, v => Item.AuftragID = v);
            WriteValue((int)Art, Item.Art, v => Item.Art = v);
            WriteValue(Bemerkungen, Item.Bemerkungen, v => Item.Bemerkungen = v);
            WriteValue(Bezeichnung, Item.Bezeichnung, v => Item.Bezeichnung = v);

            // A negative GruppeId belongs to an unsaved group and is written as null;
            // CheckAutomaticGroupSelection links such a group through the Gruppe navigation.
            WriteValue(GruppeId == null || GruppeId >= 0 ? GruppeId : null, Item.GruppeId, v => Item.GruppeId = v);

            if (Dauer != Item.Dauer || !Equals(Dauer, Item.Dauer))
            {
                // The entity receives its own copy, so later edits to the view model's Dauer do
                // not reach it.
                Item.Dauer = new RelativerZeitraumType(Dauer);
            }

            string? newLbrAnzahl = LbrAnzahl == null ? null : LbrAnzahl.Value.ToString();
            WriteValue(newLbrAnzahl, Item.LbrAnzahl, v => Item.LbrAnzahl = newLbrAnzahl);

            string? newLbrArt = LbrArt == null ? null : LbrArt.Value.ToString();
            WriteValue(newLbrArt, Item.LbrArt, v => Item.LbrArt = newLbrArt);

            string? newLbrDauer = LbrDauer == null ? null : LbrDauer.Value.ToString();
            WriteValue(newLbrDauer, Item.LbrDauer, v => Item.LbrDauer = newLbrDauer);

            WriteValue(LbrÜbermittlungStatus == null ? null : (int)LbrÜbermittlungStatus, Item.LbrÜbermittlungStatus, v => Item.LbrÜbermittlungStatus = v);
            WriteValue(LbrCode, Item.LbrCode, v => Item.LbrCode = v);
            WriteValue(LbrÜbermittlungDocumentID, Item.LbrÜbermittlungDocumentID, v => Item.LbrÜbermittlungDocumentID = v);
            WriteValue(LbrÜbermittlungUser, Item.LbrÜbermittlungUser, v => Item.LbrÜbermittlungUser = v);
            WriteValue(LbrÜbermittlungZeit, Item.LbrÜbermittlungZeit, v => Item.LbrÜbermittlungZeit = v);

            WriteValue(PersonId, Item.PersonID, v => Item.PersonID = v);

            WriteValue(ProduktId, Item.ProduktId, v => Item.ProduktId = v);
            WriteValue(Quelle == null ? null : (int)Quelle, Item.Quelle, v => Item.Quelle = v);
            WriteValue(QuelleId, Item.QuelleID, v => Item.QuelleID = v);

            WriteValue(SelectedTnId, Item.TeilnahmeverlaufID, v => Item.TeilnahmeverlaufID = v);
            // Null and 0 count as the same value here, so switching between them writes nothing.
            WriteValue(OriginalLeistungId ?? 0, Item.OriginalLeistungId ?? 0, _ => Item.OriginalLeistungId = OriginalLeistungId);
            WriteValue(State, Item.Status, v => Item.Status = v);

            WriteValue(CoSachId, Item.CoSachId, v => Item.CoSachId = v);
            WriteValue(EreignisIdInitial, Item.EreignisIdIntial, v => Item.EreignisIdIntial = v);
            WriteValue(EreignisIdReaktion, Item.EreignisIdReaktion, v => Item.EreignisIdReaktion = v);
            WriteValue(EreignisIdBezug, Item.EreignisIdBezug, v => Item.EreignisIdBezug = v);

            WriteValue(Zeitraum, Item.Zeitraum, v => Item.Zeitraum = new ZeitraumType(v));

            // Serializes the additional properties into Eigenschaften before the technical data is
            // written.
            WriteAdditionalProperties(Item);

            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        /// <summary>
        /// Null children give NaN; null and NaN values are skipped and an empty set sums to 0.
        /// Values 2, null, NaN and 3 give 5.
        /// </summary>
        private double SumTotal<T>(IEnumerable<T> Children, Func<T, double?> selector)
            where T : LeistungBaseViewModel
        {
            if (Children == null)
            {
                return double.NaN;
            }

            return Children
                .Where(x => selector(x) != null && !double.IsNaN((double)selector(x)!))   
                .Select(x => (double)selector(x)!)
                .Sum();
        }

        /// <summary>
        /// An explicit Value is returned unless auto calculation applies; then the children are
        /// summed with the selector.
        /// </summary>
        internal double? CalcSum<T>(bool IsSoll, bool ValueIsSoll, IEnumerable<T> Children, double? Value, Func<T, double?> selector)
            where T : LeistungBaseViewModel
        {
            if (!GetIsAutoCalc(IsSoll, ValueIsSoll, Value))
            {
                return Value;
            }

            return SumTotal(Children, selector);
        }

        /// <summary>
        /// True only when the value is missing and either the entry is Virtuell or the Soll flags
        /// match. Example: IsSoll true, ValueIsSoll true, Value null gives true; the same with
        /// Value 0 gives false.
        /// </summary>
        private bool GetIsAutoCalc(bool IsSoll, bool ValueIsSoll, double? Value)
        {
            return (IsVirtualGruppe || (IsSoll == ValueIsSoll)) && Value == null;
        }

        public bool IsVirtualGruppe => Art == Leistungsart.Virtuell;

        public Visibility HasQuelleVisibility => QuelleId.HasValue.ToVisibility();

        public LeistungserfassungQuellen? Quelle { get => GetValue<LeistungserfassungQuellen?>(); set => SetValue(value); }

        public int? QuelleId { get => GetValue<int?>(); set => SetValue(value); }

        public bool IsRehaLeistung => Art == Leistungsart.Sach;

        public Visibility RehaLeistungVisibility => IsRehaLeistung.ToVisibility();

        public bool IsStandardLeistung => Art == Leistungsart.Standard;

        public Visibility StandardLeistungVisibility => IsStandardLeistung.ToVisibility();

        public bool IsGruppe => Art == Leistungsart.Gruppe;

        public Visibility GruppeVisibility => IsGruppe.ToVisibility();

        public Visibility NotGruppeVisibility => IsGruppe.ToVisibilityReverse();

        public bool IsEmawKontingent => Art == Leistungsart.Kontingent;
        
        public string NodeImageToolTip => LeistungenImageSelector.GetText(this);
     
        /// <summary>
        /// Does nothing without a warning or when the unit is already Minuten. Example: 1.01 hours
        /// is 60.6 minutes; switching the unit converts the value to 60.6 minutes, and the rounded
        /// 61 is then entered.
        /// </summary>
        public void AutocorrectValueWarning()
        {
            if (!HasValueWarning || DauerEinheit == AufwandEinheiten.Minuten)
            {
                return;
            }

            if (DauerMinuten != null)
            {
                double NewValue = Math.Round(DauerMinuten.Value, 0);

                DauerEinheit = AufwandEinheiten.Minuten;
                DauerWert = NewValue;
            }
        }

        public Visibility ShowWarningTextVisibility => HasValueWarning.ToVisibility();
        
        public Visibility ValueAutoCorrectionVisibility => CanValueAutoCorrection.ToVisibility();

        public string ValueWarningText { get => GetValue<string>(); set => SetValue(value); }

        public bool HasValueWarning { get => GetValue<bool>(); set => SetValue(value, HasHasValueWarningChanged); }

        public bool CanValueAutoCorrection { get => GetValue<bool>(); set => SetValue(value, CanValueAutoCorrectionChanged); }

        private void CanValueAutoCorrectionChanged()
        {
            Changed(nameof(ValueAutoCorrectionVisibility));
        }

        private void HasHasValueWarningChanged()
        {
            Changed(nameof(ValueWarningText));
            Changed(nameof(ShowWarningTextVisibility));
        }

        /// <summary>
        /// Flags a duration whose minutes differ from the nearest whole minute by more than
        /// 0.00001. Entered in Minuten, only a warning is shown; in hours or UE a switch to rounded
        /// minutes is offered. When no warning applies only HasValueWarning is reset, and the old
        /// text stays hidden behind it.
        /// </summary>
        private void ValidateDauer()
        {
            bool IncorrectValue = false;

            if (DauerMinuten.HasValue)
            {
                double valueRounded = Math.Round(DauerMinuten.Value, 0);

                if (Math.Abs(DauerMinuten.Value - valueRounded) > 0.00001)
                {
                    if (DauerEinheit == AufwandEinheiten.Minuten)
                    {
                        ValueWarningText = $"Der von Ihnen erfasste Wert {DauerWert:N2} {DauerEinheit} enthält Bruchteile von Minuten. Dies verursacht Rundungsdifferenzen in der Abrechnung und sollte vermieden werden. Überprüfen Sie die Einheit und den Wert.";
                        CanValueAutoCorrection = false;
                    }
                    else
                    {
                        ValueWarningText = $"Der von Ihnen erfasste Wert {DauerWert:N2} {DauerEinheit} entspricht {DauerMinuten:N2} Minuten. Bruchteile von Minuten verursachen Rundungsdifferenzen in der Abrechnung und sollten vermieden werden. Es wird empfohlen die Einheit auf Minuten umzustellen und den Wert {valueRounded:N0} zu erfassen.";
                        CanValueAutoCorrection = true;
                    }

                    IncorrectValue = true;
                }
            }

            HasValueWarning = IncorrectValue;
        }

        public int? ÜbernahmeUE;

        public ArbeitszeitenContainer? ÜbernahmeArbeitszeiten;

        /// <summary>
        /// With a ProduktId and an empty Bezeichnung, the product's name is loaded as Bezeichnung;
        /// then, if ApplyGroupFromProdukt is set, the product group is created or found. Clearing
        /// the id changes nothing.
        /// </summary>
        internal virtual async void OnProduktIdChanged()
        {
            if (ProduktId != null)
            {
               // Ggf Bezeichnung setzen
                bool doSetDescription = false;

                if (string.IsNullOrEmpty(this.Bezeichnung) && string.IsNullOrEmpty(this.Bezeichnung))
                {
                    doSetDescription = true;
                }

                if (doSetDescription)
                {
                    await using (var db = ConnectionManager.NewDataContext(nameof(OnProduktIdChanged)))
                    {
                        var Description = await db.Produkte.AsNoTracking()
                            .Where(x => x.ID == ProduktId.Value)
                            .Select(x => x.Bezeichnung)
                            .SingleAsync();

                        Bezeichnung = Description;
                    }
                }

                if (ApplyGroupFromProdukt)
                {
                    await CreateGroupFromProduktAsync();
                }
            }
        }

        public ProduktViewModel? Produkt
        {
            get => GetValue<ProduktViewModel>();
            set => SetValue(value, OnProduktChanged);
        }

        private void OnProduktChanged()
        {
            RaisePropertiesChanged(nameof(ProductDisplayText));
        }

        /// <summary>
        /// Shown in place of a product name when Produkt is null.
        /// </summary>
        public virtual string ProductDisplayText => Produkt != null ? Produkt.DisplayText : "- kein Produkt - "; 

        public int? ProduktId
        {
            get => GetValue<int?>();
            set => SetValue(value, OnProduktIdChanged);
        }

        public int? GruppeId
        {
            get => GetValue<int?>();
            set => SetValue(value, OnGruppeIdChanged);
        }

        /// <summary>
        /// GruppeId must match exactly one entry in Gruppen, or Single throws.
        /// </summary>
        public ILeistungsgruppe? Gruppe => GruppeId != null && Gruppen != null ?
            Gruppen.Single(x => x.Id == GruppeId.Value) : null;

        /// <summary>
        /// Selecting a group that has a product copies that product into ProduktId, which runs
        /// OnProduktIdChanged. Without a Gruppen list the change is ignored, and clearing GruppeId
        /// raises no Gruppe notification.
        /// </summary>
        private void OnGruppeIdChanged()
        {
         
            if (GruppeId != null)
            {
               if (Gruppen == null)
                {
                    return;
                }

                var Gruppe = Gruppen.Single(x => x.Id == GruppeId.Value);

                if (Gruppe.ProduktId != null)
                {
                    ProduktId = Gruppe.ProduktId.Value;
                }

                Changed(nameof(Gruppe));
            }
        }

        public Priletra.life.data.EntityClasses.PersonenBase? Leistungserbringer
        {
            get => GetValue<Priletra.life.data.EntityClasses.PersonenBase>();
            set => SetValue(value, () => RaisePropertyChanged(nameof(LeistungserbringerDisplayName)));
        }

        /// <summary>
        /// The name is shown as first name then last name; the result is null when there is no
        /// person or name.
        /// </summary>
        public string LeistungserbringerDisplayName => Leistungserbringer?.Name?.ToString(NameType.NameFormat.VornameNachname);

        public Priletra.life.data.EntityClasses.PersonenBase Leistungsempfänger
        {
            get => GetValue<Priletra.life.data.EntityClasses.PersonenBase>();
            set => SetValue(value, () => RaisePropertyChanged(nameof(LeistungsempfängerDisplayName)));
        }

        public string LeistungsempfängerDisplayName => Leistungsempfänger?.Name?.ToString(NameType.NameFormat.VornameNachname);
    }
}
