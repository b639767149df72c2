/*
 * Builds and backs the view model for one target agreement on a competences page, turning its
 * record type (LuvTyp) and programme type into rows in the field collections the view binds to.
 * Calling set_Maßnahme stores the programme type and starts ConfigureAndBuildZvAsync without
 * awaiting it. That method adds the header, period and optional predecessor rows, groups
 * competence entries into ZvDoubleRow blocks, and appends cross-cutting, info and result rows. The
 * Zeitraum getter derives the agreement's period, and a change of the period row re-runs
 * EvaluateCurrentAbschnitt, which picks the matching section and relabels Thb competence rows.
 * Deleted state and visibility are saved through a new data context or the agreement's settings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Linq;
using System.ComponentModel;
using System.Threading.Tasks;

using Priletra.life.Managers.Data.AtomicDBValues;

using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;

using Priletra.life.Types.Enums.LuV;
using Priletra.life.Types.ValueTypeClasses;

using Priletra.life.Types.TvE;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;

using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.DevExpress.PropertyGrid;

using Priletra.life.Images;

using Priletra.Resources;

using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;

using Raldero.Types.Enums;

using Raldero.Components.DevExpress.PropertyGrid;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen;
using Raldero.Components.DevExpress.NotifyStringLookupEdit;
using System.Windows.Controls;
using Priletra.life.Content.Doku.Zielzuordnung.Models;

namespace Priletra.life.Ziele
{
    public partial class Zielvereinbarung : ViewModelBase, IZuordnungableItem
    {
        #region internals

        /// <summary>
        /// Programme-specific builder from CreateMn; ConfigureAndBuildZvAsync asks it for tasks per
        /// competence, and a null builder yields no task rows.
        /// </summary>
        internal MnTypeBase Mn;

        public bool OverrideShowKompetenzÜbergreifend = false;

        internal bool IsNew;
        internal int ID;
        internal int AuftragId;
        internal IEnumerable<KompetenzPrintModel> Kompetenzen;

        internal readonly ZieleKompetenzenPage Page;
        internal readonly ZieleKompetenzenPageViewModel _pageViewModel;

        public AufgabenLoadObject[] LoadAufgaben;

        /// <summary>
        /// Set only by EvaluateCurrentAbschnitt; stays null when no associated section covers the
        /// reference date.
        /// </summary>
        private AbschnittModel _CurrentAbschnitt = null;
        /// <summary>
        /// Holds the stored deleted flag behind Geloescht; its CurrentValue is cast straight to
        /// bool.
        /// </summary>
        private readonly AtomicDBValue<object> ZVGeloeschtValue;
        /// <summary>
        /// One shared instance returned by Zeitraum to every agreement that has no period to offer.
        /// </summary>
        private static readonly ZeitraumType EmptyZeitraum = new ZeitraumType();
        /// <summary>
        /// Derived period cached on first use: for Abschluss agreements it is built from a
        /// predecessor, otherwise it is (default, now) for agreements without a loadable period
        /// row. It is never recomputed afterwards.
        /// </summary>
        private ZeitraumType PseudoZeitraum = null;
        /// <summary>
        /// Created lazily by the Zeitraum getter, which also subscribes ZeitraumChanged to it.
        /// </summary>
        internal ZvFixedZeitraumRow ZeitraumRow;
        private readonly ZvSettings _LuvSettings;
        /// <summary>
        /// Passed on only to the IrMoV04 builder in CreateMn.
        /// </summary>
        private readonly int? InitialAbschnittId;
        #endregion

        /// <summary>
        /// Starts as Undefined, and in that state ConfigureAndBuildZvAsync returns before adding
        /// any row.
        /// </summary>
        private LuvTypen _LuvTyp = LuvTypen.Undefined;

        /// <summary>
        /// Maps a programme type to its builder. Several types share StandardMnType, Thb1 to Thb3
        /// pass their stage number, and AsaFlex and AsaFlexBase differ only in the boolean flag. A
        /// type with no arm, such as Vota, throws ArgumentOutOfRangeException.
        /// </summary>
        private MnTypeBase CreateMn<TLuvType>(Auftragstyp AuftragstypMT)
                where TLuvType : LuvTypeBase
        {
            return AuftragstypMT switch
            {
                Auftragstyp.Bvb => new BvbMnType<TLuvType>(this),
                Auftragstyp.Bvb1 => new Bvb1MnType<TLuvType>(this),
                Auftragstyp.Bvb2 => new Bvb2MnType<TLuvType>(this),
                Auftragstyp.Bvb3 => new Bvb3MnType<TLuvType>(this),
                Auftragstyp.BvbBbw => new BvbBbwMnType<TLuvType>(this),
                Auftragstyp.BvbReha => new BvbRehaMnType<TLuvType>(this),
                Auftragstyp.BvbPro => new BvbProMnType<TLuvType>(this),
                Auftragstyp.RehaAuw => new RehaAuwMnType<TLuvType>(this),
                Auftragstyp.RehaVlAuw => new RehaVlAuwMnType<TLuvType>(this),
                Auftragstyp.Bereb => new BerebMnType<TLuvType>(this),
                Auftragstyp.IrMoV04 => new IrMoV04Type<TLuvType>(this, InitialAbschnittId),
                Auftragstyp.Thb => new ThbMnType<TLuvType>(this),
                Auftragstyp.Thb1 => new ThbMnType<TLuvType>(this, 1),
                Auftragstyp.Thb2 => new ThbMnType<TLuvType>(this, 2),
                Auftragstyp.Thb3 => new ThbMnType<TLuvType>(this, 3),
                Auftragstyp.Bae => new BaeMnType<TLuvType>(this),
                Auftragstyp.Bae1 => new Bae1MnType<TLuvType>(this),
                Auftragstyp.Bae2 => new Bae2MnType<TLuvType>(this),
                Auftragstyp.Bae3 => new Bae3MnType<TLuvType>(this),
                Auftragstyp.Abh => new AbhMnType<TLuvType>(this),
                Auftragstyp.AsaFlex => new AsaFlexMnType<TLuvType>(this, _pageViewModel.SgbNumber, true),
                Auftragstyp.AsaFlexBase => new AsaFlexMnType<TLuvType>(this, _pageViewModel.SgbNumber, false),
                Auftragstyp.AsaFlex24 => new AsaFlex24MnType<TLuvType>(this, _pageViewModel.SgbNumber, false),
                Auftragstyp.Asa => new AsaMnType<TLuvType>(this),
                Auftragstyp.Ahj => new AhjMnType<TLuvType>(this),
                Auftragstyp.Starklar => new StartklarMnType<TLuvType>(this),
                Auftragstyp.Bba or Auftragstyp.BbaReh => new BbaMnType<TLuvType>(this),
                Auftragstyp.Inram => new InramMnType<TLuvType>(this, _pageViewModel.SgbNumber),
                Auftragstyp.BBSyst or Auftragstyp.KFP or Auftragstyp.PSA or Auftragstyp.PF or Auftragstyp.BJBV or Auftragstyp.BRB or Auftragstyp.MQB or Auftragstyp.JBA or Auftragstyp.SBA or Auftragstyp.Qualifyme => new StandardMnType<TLuvType>(this),
                Auftragstyp.Perjuf => new PerjufMnType<TLuvType>(this),
                Auftragstyp.RehaWma => new RehaWmaMnType<TLuvType>(this, _pageViewModel.SgbNumber),
                Auftragstyp.UB => new UbMnType<TLuvType>(this),

                Auftragstyp.AB => new StandardMnType<TLuvType>(this),
                _ => throw new ArgumentOutOfRangeException(nameof(AuftragstypMT), AuftragstypMT, null)
            };
        }
        #region Dynamic Building
        /// <summary>
        /// Programme types whose Verlauf agreements get the predecessor rows; read only by
        /// NeedsPrevZv.
        /// </summary>
        private static readonly Auftragstyp[] VerlaufMitVorgängerZv = [
				Auftragstyp.BBSyst, Auftragstyp.Bereb, Auftragstyp.BJBV, Auftragstyp.BRB, Auftragstyp.Bvb, Auftragstyp.Bvb1, Auftragstyp.Bvb2, Auftragstyp.Bvb3, Auftragstyp.BvbReha, Auftragstyp.PF, Auftragstyp.IrMoV04,
				Auftragstyp.Qualifyme,Auftragstyp.RehaAuw, Auftragstyp.RehaVlAuw, Auftragstyp.RehaWma, Auftragstyp.JBA, Auftragstyp.KFP, Auftragstyp.MQB, Auftragstyp.PSA, Auftragstyp.QualiTV, Auftragstyp.Starklar, Auftragstyp.SBA, Auftragstyp.Thb, Auftragstyp.Thb1, Auftragstyp.Thb2, Auftragstyp.Thb3, Auftragstyp.UB, Auftragstyp.Vermittlungsbudget, Auftragstyp.Voqual, Auftragstyp.Vota, Auftragstyp.Voti, Auftragstyp.Voua, Auftragstyp.Voub, Auftragstyp.VP
		];

        /// <summary>
        /// Programme types whose Abschluss agreements get the predecessor rows; read only by
        /// NeedsPrevZv.
        /// </summary>
        private static readonly Auftragstyp[] AbschlussMitVorgängerZv = [
				Auftragstyp.Bae, Auftragstyp.Bae1, Auftragstyp.Bae2, Auftragstyp.Bae3, Auftragstyp.BvbBbw, Auftragstyp.BvbPro, Auftragstyp.BvbReha, Auftragstyp.Perjuf, Auftragstyp.Qualifyme,
				Auftragstyp.IrMoV04, Auftragstyp.SBA, Auftragstyp.Thb, Auftragstyp.Thb1, Auftragstyp.Thb2, Auftragstyp.Thb3, Auftragstyp.Vermittlungsbudget, Auftragstyp.Vota, Auftragstyp.Voti, Auftragstyp.Voua, Auftragstyp.Voub, Auftragstyp.VP
		];

        /// <summary>
        /// Header of both predecessor rows; SharedGroupPrevZV, whose value is its own name, tags
        /// the selector so the Zeitraum getter can find it. HeaderKompetenzen is appended to a
        /// section name to find that section's competence group in the IrMoV04 info step.
        /// </summary>
        internal const string HeaderPrevZV = "Zielvereinbarung für den bisherigen Förderbedarf";
        internal static readonly string SharedGroupPrevZV = nameof(SharedGroupPrevZV);
        internal const string HeaderKompetenzen = " - Kompetenzen";

        /// <summary>
        /// Puts the rows into the agreement's fields; their values are those given at creation.
        /// </summary>
        private Task AddZv(params ZvRowBase[] rows)
        {
            // Rows keep the values set in their initialisers. The completed task lets callers
            // await this the same way as AddZvWithValueLoad.
            foreach (var row in rows)
                ZielvereinbarungFields.Add(row);
            return Task.CompletedTask;
        }

        /// <summary>
        /// As AddZv, then loads each row's value.
        /// </summary>
        private async Task AddZvWithValueLoad(params ZvRowBase[] rows)
        {
            // Every row is in the collection before any of them loads, and the loads then run one
            // after another in argument order.
            await AddZv(rows);
            foreach (var row in rows)
                await row.LoadAsync();
        }
        /// <summary>
        /// Fills the agreement's row collections for the given position flags and programme type.
        /// The steps are header, optional predecessor rows, header and period rows, competence
        /// groups, cross-cutting groups, IrMoV04 info rows and finally the result row.
        /// </summary>
        internal async Task ConfigureAndBuildZvAsync(bool IsFirst, bool IsLast, bool IsCurrent, Auftragstyp MnType)
        {
            // Verlauf and Abschluss agreements are never treated as current. Their task rows are
            // therefore created editable, their header is not read-only on that account, and the
            // IrMoV04 info block is skipped for them.
            IsCurrent &= LuvTyp is not (LuvTypen.Verlauf or LuvTypen.Abschluss);
            string header;
            switch (LuvTyp)
            {
                case LuvTypen.Aufnahme or LuvTypen.Zwischen:
                    // Example: Nr 3 with an empty Überschrift gives "Zielvereinbarung Nr. 3", and
                    // with Überschrift "Start" it gives "3: Start".
                    header = string.IsNullOrWhiteSpace(LuvSettings.Überschrift) ? $"Zielvereinbarung Nr. {LuvSettings.Nr}" : $"{LuvSettings.Nr}: {LuvSettings.Überschrift}";
                    break;
                case LuvTypen.Abschluss:
                    // IsCurrent is always false for Abschluss after the masking above, so the
                    // suffix is always added: the Überschrift, or "des " plus the programme's
                    // display name when the Überschrift is blank.
                    header = $"Stellungnahme{(IsCurrent ? string.Empty : ": " + (string.IsNullOrWhiteSpace(LuvSettings.Überschrift) ? $"des {_pageViewModel.AuftragstypName(MnType)}" : LuvSettings.Überschrift))}";
                    break;
                case LuvTypen.Verlauf:
                    header = "Zwischenstand";
                    break;
                case LuvTypen.Undefined:
                default:
                    return;
            }
            // Predecessor selector rows are added only for the type combinations listed in the two
            // arrays above, and they are loaded immediately.
            if (NeedsPrevZv())
            {
                // The stored predecessor as text seeds both rows and the first choice of the
                // selector.
                string Value = LuvSettings.Vorgänger?.ToString();
                await AddZvWithValueLoad(
                    new ZvTextRow(HeaderPrevZV, this, "Überschrift", 100) { Value = Value },
                    new ZvUebersichtRow(HeaderPrevZV, "LuV", this, "vorgängerZV", 30, 70, async x =>
                        (await _pageViewModel.CreateZvÜberblicke(x)).Select(x => (Id: (int?)x.ZV.ID, Überschrift: x.Überschrift)).OrderByDescending(x => x.Id)
                        .Prepend(((int?)null, $"({Value})"))
                        .ToArray()
                        )
                    { Value = Value, SharedSizeGroup = SharedGroupPrevZV }
                    );
            }
            // These rows are added without loading. The header is read-only for a current Aufnahme
            // or Zwischen agreement and for every Abschluss agreement.
            await AddZv(
                new ZvTextRow(header, this, "Überschrift", 100) { Value = LuvSettings.Überschrift, IsReadOnly = IsCurrent || LuvTyp == LuvTypen.Abschluss },
                new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", this, "Zeitraum", 22, 100)
                );

            // Maps header text to its group, so competence entries that share a header land in one
            // ZvDoubleRow, created by the first entry with that header.
            var groupByHeader = new Dictionary<string, ZvDoubleRow>();
            foreach (var kompetenz in Kompetenzen)
            {
                if (!groupByHeader.TryGetValue(kompetenz.Header, out var @group))
                {
                    // Assessment, support need and tasks of the competence, as the programme
                    // builders (StartklarMnType, AhjMnType) give them; one size group per competence.
                    // A placeholder competence (negative ID) is kept under its enum value alone.
                    var sg = $"K{kompetenz.ID}";
                    int? kompetenzId = kompetenz.ID > 0 ? kompetenz.ID : null;
                    // The id flag is true when the competence has a BewertungsId. Aufgaben holds
                    // one row per builder task, created editable when the agreement is not
                    // current.
                    @group = new ZvDoubleRow(kompetenz.Header, this, 15, 20, 22, id: kompetenz.BewertungsId.HasValue, kompetenzEnumID: (Basiskompetenz?)kompetenz.BasisKompetenz)
                    {
                        KompetenzID = kompetenz.ID,
                        LeftSide = new ZvFoerderbedarfRow("Einschätzung", this, kompetenzId, kompetenz.EnumID, LuvTextTypen.Einschaetzung, sg, 40, 100),
                        RightSide = new ZvFoerderbedarfRow("Förderbedarf", this, kompetenzId, kompetenz.EnumID, LuvTextTypen.Foerderbedarf, sg, 40, 100),
                        SharedSizeGroup = sg,
                        Aufgaben = (Mn?.GetAufgaben() ?? []).Select(x => x.CreateRow(kompetenz.ID, kompetenz.EnumID, !IsCurrent)).ToList()
                    };
                    // Groups appear in KompetenzenFields in the order their header first occurs.
                    KompetenzenFields.Add(group);
                    groupByHeader.Add(kompetenz.Header, @group);
                }

                // An ElementId of 0 marks the entry that carries the group's own text; any other
                // entry becomes a cross row inside the group.
                if (kompetenz.ElementId == 0)
                {
                    // If it is the group header
                    group.KompetenzBezeichnung = kompetenz.GetKompetenzText();
                    // Only the first line of the header is used. Example: "Teamarbeit\nDetails"
                    // gives "Teamarbeit - bearbeiten".
                    group.EditHeader = kompetenz.Header.Split(["\r\n", "\n"], StringSplitOptions.None)[0] + " - bearbeiten";
                    // The notification lets bound views pick up text set after the group was
                    // already added.
                    group.Changed(nameof(ZvDoubleRow.KompetenzBezeichnung), nameof(ZvDoubleRow.EditHeader));
                }
                else
                {
                    group.AddAndCreate(KompetenzZeileHelper.CreateTitelKreuzRow(kompetenz, _pageViewModel.SgbNumber, MnType, this, IsFirst, IsLast, IsCurrent));
                }
            }
            // Cross-cutting groups come from the page view model. Dictionary.Add throws if one of
            // their keys equals a competence header already in the map.
            foreach (var uerow in await _pageViewModel.ÜbergreifendRowsAsync(this, Kompetenzen, IsCurrent))
            {
                groupByHeader.Add(uerow.Key, uerow.Value);
                KompetenzenFields.Add(uerow.Value);
            }
            // ReSharper disable once InvertIf
            if (_Maßnahme == Auftragstyp.IrMoV04 && IsCurrent)
            {
                foreach (var abschnitt in _pageViewModel.AssociatedDefaultAbschnitte)
                {
                    groupByHeader.TryGetValue(abschnitt.Name + HeaderKompetenzen, out var group);
                    var gate = group?.Rows.OfType<ZvKreuzRow>().FirstOrDefault(x => x.KompetenzEnumId == (int)Basiskompetenz.IR);
                    var bescheinigung = group?.Rows.OfType<ZvKreuzRow>().FirstOrDefault(x => x.KompetenzEnumId == (int)Basiskompetenz.IR_Bescheinigung);
                    if (gate is not null && bescheinigung is not null && giveValue(TvE.CurrentTve, abschnitt.ID) is { } value)
                        AfterZielvereinbarungFields.Add(new ZvKreuzAnzeigeRow($"Info: {gate.Text}", bescheinigung, value, Icons.News_16x16));
                }

                // Needs exactly two addenda on the given record, both using the section's type. It
                // then returns false if either has Aufenthaltsgenehmigung equal to "1" and true
                // otherwise. A null record or any other shape yields null, which suppresses the
                // info row.
                bool? giveValue(TveModel Tve, int abschnittId)
                {
                    return Tve?.TveAddendums is [{ } physisch, { } psychisch] && physisch.UsesMnTypes.Contains((AbschnittstypID)abschnittId) && psychisch.UsesMnTypes.Contains((AbschnittstypID)abschnittId)
                         ? !(physisch.Aufenthaltsgenehmigung == "1" || psychisch.Aufenthaltsgenehmigung == "1")
                         : null;
                }
            }

            // Result rows are added last, after every competence and info row.
            ConfigureAndBuildErgebnis(MnType);
        }
        private void ConfigureAndBuildErgebnis(Auftragstyp Auftragstyp)
        {
            // Only Abschluss agreements get a result row; it takes its text from GetErgebnisText
            // and is tied to TvID.
            if (LuvTyp == LuvTypen.Abschluss)
                ZielvereinbarungErgebnisFields.Add(new ZvErgebnisRow(GetErgebnisText(Auftragstyp), this, TvID));
        }

        public static readonly Auftragstyp[] AsaTypes = [
            Auftragstyp.Asa
        ];

        public static readonly Auftragstyp[] ThbTypes = [
            Auftragstyp.Thb,
            Auftragstyp.Thb1,
            Auftragstyp.Thb2,
            Auftragstyp.Thb3
        ];

        public static readonly Auftragstyp[] JobcenterMTs = [
            Auftragstyp.AsaFlex,
            Auftragstyp.AsaFlex24,
            Auftragstyp.AsaFlexBase,
            Auftragstyp.Bae,
            Auftragstyp.Bae1,
            Auftragstyp.Bae2,
            Auftragstyp.Bae3,
            Auftragstyp.Bereb,
            Auftragstyp.BvbBbw,
            Auftragstyp.BvbReha,
            Auftragstyp.Perjuf,
            Auftragstyp.RehaWma,
            Auftragstyp.Starklar
        ];

        public static readonly Auftragstyp[] StartMtEinschätzung;
        public static readonly Auftragstyp[] AbschlussMtEinschätzung;
        public static readonly Auftragstyp[] AbschlussMtEinschätzungKompetenz;
        #endregion
        #region LuV-Seitentypen

        /// <summary>
        /// Passed to the result row built in ConfigureAndBuildErgebnis.
        /// </summary>
        internal int TvID { get; set; }

        public AbschnittModel CurrentAbschnitt => _CurrentAbschnitt;

        /// <summary>
        /// Zero-based position of the current section's default type among the page's default
        /// sections sorted by start. It is 0 when there is no current section, no DefaultTypStufeID
        /// or no match, so 0 also covers "unknown". Example: defaults starting at 1, 5 and 9 with
        /// the current section pointing at the one starting at 5 give 1.
        /// </summary>
        public int CurrentAbschnittPosition
        {
            get
            {
                // SingleOrDefault throws if two default sections share the ID.
                var type = CurrentAbschnitt != null && CurrentAbschnitt.DefaultTypStufeID.HasValue
                    ? _pageViewModel.AssociatedDefaultAbschnitte.SingleOrDefault(x => x.ID == CurrentAbschnitt.DefaultTypStufeID.Value)
                    : null;

                return type == null
                    ? 0
                    : Array.IndexOf(_pageViewModel.AssociatedDefaultAbschnitte
                        .OrderBy(d => d.Zeitraum.Von)
                        .ToArray(), type);
            }
        }

        public Visibility ShowAbschnittVisibility => _pageViewModel.IsAbschnittsbezogen().ToVisibility();

        /// <summary>
        /// Chooses the current section from the agreement's start date, or from today when no start
        /// is known. Both bounds are inclusive and a null bound is open. Candidates with a start
        /// come first, then those with an end, then the earliest start and the earliest end. It
        /// then notifies bindings and relabels the Thb rows.
        /// </summary>
        internal void EvaluateCurrentAbschnitt()
        {
            // Without the page view model there are no sections to search, so the method returns
            // before touching any state.
            if (_pageViewModel == null)
                return;    // This happens at early design time

            // Dropping the time keeps a section whose end is today in range for the whole day.
            var DateTimeNow = DateTime.Now.Date;
            var ZvBeginn = ZeitraumRow?.Value?.Von ?? DateTime.MinValue;
            if (ZeitraumRow?.Value?.Von == null)
                _CurrentAbschnitt = _pageViewModel.AssociatedAbschnitte
                    .Where(d => (d.Zeitraum.Bis is null || DateTimeNow <= d.Zeitraum.Bis) && (d.Zeitraum.Von is null || DateTimeNow >= d.Zeitraum.Von))
                    .OrderByDescending(d => d.Zeitraum.Von is not null)
                    .ThenByDescending(d => d.Zeitraum.Bis is not null)
                    .ThenBy(d => d.Zeitraum.Von)
                    .ThenBy(d => d.Zeitraum.Bis).FirstOrDefault();
            else
                _CurrentAbschnitt = _pageViewModel.AssociatedAbschnitte
                    .Where(d => (d.Zeitraum.Bis is null || ZvBeginn <= d.Zeitraum.Bis) && (d.Zeitraum.Von is null || ZvBeginn >= d.Zeitraum.Von))
                    .OrderByDescending(d => d.Zeitraum.Von is not null)
                    .ThenByDescending(d => d.Zeitraum.Bis is not null)
                    .ThenBy(d => d.Zeitraum.Von)
                    .ThenBy(d => d.Zeitraum.Bis).FirstOrDefault();

            Changed(nameof(CurrentAbschnitt));
            ReconfigureKompetenzen();
        }

        /// <summary>
        /// Only the DurchhaltevermögenPerjuf group of a plain Thb agreement is relabelled, by
        /// section position 0, 1 or 2. For any other position the old label stays but is still
        /// copied into Header. The array snapshot keeps the loop independent of the live
        /// collection.
        /// </summary>
        private void ReconfigureKompetenzen()
        {
            foreach (var row in KompetenzenFields.OfType<ZvDoubleRow>().ToArray())
            {
                if (_Maßnahme == Auftragstyp.Thb && row.KompetenzEnumID is Basiskompetenz.DurchhaltevermögenPerjuf)
                {
                    switch (CurrentAbschnittPosition)
                    {
                        case 0:
                            row.KompetenzBezeichnung = "Aktueller Stand im beruflichen Entscheidungsprozess" + Environment.NewLine + "(Abweichungen von der, durch die Beratungsfachkraft, vorgesehenen Planung sind zu begründen))";
                            break;
                        case 1:
                            row.KompetenzBezeichnung = "Aktueller Stand bei der Suche nach Ausbildung/ Umschulung/ Beschäftigung";
                            break;
                        case 2:
                            row.KompetenzBezeichnung = "Aktueller Stand in der Ausbildung/ Umschulung/ Beschäftigung";
                            break;
                    }
                    row.Header = row.KompetenzBezeichnung;
                    // The edit header takes only the text before the first CR or LF character.
                    row.EditHeader = row.Header.Split(['\r', '\n'])[0] + " - bearbeiten";
                    row.Changed(nameof(ZvDoubleRow.Header), nameof(ZvDoubleRow.KompetenzBezeichnung), nameof(ZvDoubleRow.EditHeader));
                }
            }
        }
        #endregion
        #region GUI-Bindungen

        /// <summary>Zeigt an, ob dieser <see cref="Zielvereinbarung"/> in den Controls der zuordnung dargestellt wird</summary>
        public bool Geloescht
        {
            get => (bool)ZVGeloeschtValue.CurrentValue;
            // Each assignment opens its own data context, which is disposed when the setter ends,
            // and records the current user's acronym. True deletes the stored entry, and false
            // saves an explicit false.
            set
            {
                using var dataContext = ConnectionManager.NewDataContext();
                if (value)
                {
                    ZVGeloeschtValue.DeleteEntry(dataContext, MainModule.ActUser?.Acronym);
                }
                else
                {
                    ZVGeloeschtValue.CurrentValue = false;
                    ZVGeloeschtValue.Save(dataContext, MainModule.ActUser?.Acronym);
                }
                // Notifies even when the stored value already matched.
                Changed();
            }
        }
        public bool IsVisible
        {
            // Missing settings read as not visible.
            get => LuvSettings?.Settings?.IsVisible == true;
            set
            {
                // Nothing is saved or shown unless the value differs from the current one. Without
                // settings the value cannot stick, so a request for true still reads false
                // afterwards and takes the Hide branch.
                if (value != IsVisible)
                {
                    if (LuvSettings?.Settings != null)
                    {
                        LuvSettings.Settings.IsVisible = value;
                        LuvSettings.Save();
                    }
                    if (IsVisible)
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                        _pageViewModel.Show(this);
                        // The two nested posts clear the wait cursor only after the dispatcher has
                        // gone idle once and then reached Render priority, so it stays up while
                        // Show's UI work is processed.
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)(() => Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() => Mouse.OverrideCursor = null))));
                    }
                    else
                    {
                        _pageViewModel.Hide(this);
                    }
                }
                Changed();
            }
        }
        /// <summary>
        /// Abschluss agreements get a zero-length period at the end of their predecessor. Other
        /// agreements use their loaded period row, or a (default, now) period when they have no ID
        /// or no page.
        /// </summary>
        public ZeitraumType Zeitraum
        {
            get
            {
                if (LuvTyp == LuvTypen.Abschluss)
                {
                    // Get a pseudo zeitraum from previous Zv
                    if (PseudoZeitraum == null)
                    {
                        // find modified prevZv
                        var PrevZvId = ZielvereinbarungFields.OfType<ZvSettingsVorgängerRow>().Where(x => x.SharedSizeGroup == SharedGroupPrevZV && x.Value.HasValue).Select(x => x.Value).FirstOrDefault();
                        ZeitraumType PrevZeitraum = null;
                        if (PrevZvId != null)
                        {
                            PrevZeitraum = _pageViewModel.Zielvereinbarungen.Where(x => x.ID == PrevZvId.Value && !x.Geloescht).Select(x => x.Zeitraum).FirstOrDefault();
                        }
                        // Fallback: among the page's agreements that are not Abschluss and not
                        // deleted, the one with the latest end.
                        if (PrevZeitraum == null)
                            PrevZeitraum = _pageViewModel.Zielvereinbarungen.Where(x => x.LuvTyp != LuvTypen.Abschluss && !x.Geloescht).OrderByDescending(x => x.Zeitraum.Bis).Select(x => x.Zeitraum).FirstOrDefault();

                        // Example: a predecessor ending at X gives (X, X); with no predecessor
                        // both ends are null. The result is cached and not refreshed when the
                        // selector changes.
                        PseudoZeitraum = new ZeitraumType(PrevZeitraum?.Bis, PrevZeitraum?.Bis);
                    }
                    return PseudoZeitraum ?? EmptyZeitraum;
                }
                else
                {
                    if (ZeitraumRow == null)
                    {
                        if (ID != 0 && Page != null)
                        {
                            ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", this, "Zeitraum", 22, 100);
                            ZeitraumRow.PropertyChanged += ZeitraumChanged;
                            // The load is not awaited, so this call returns the fallback. The
                            // loaded value arrives later through ZeitraumChanged.
                            ZeitraumRow.LoadAsync();
                        }
                        else
                        {
                            // Keeps the time of the first call, so later reads return the same
                            // period.
                            PseudoZeitraum ??= new ZeitraumType(default, DateTime.Now);
                        }
                        return PseudoZeitraum ?? EmptyZeitraum;
                    }
                    return ZeitraumRow.Value ?? EmptyZeitraum;
                }
            }
        }

        /// <summary>
        /// Relays only changes of the row's Value; other property changes of the period row are
        /// ignored.
        /// </summary>
        internal void ZeitraumChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ZvFixedZeitraumRow.Value))
            {
                Changed(nameof(Zeitraum));
                EvaluateCurrentAbschnitt();
            }
        }

        public LuvTypen LuvTyp
        {
            get => _LuvTyp;
            // The IsAbschlussLuV notification is posted to the application dispatcher, so it is
            // raised after the current call returns.
            private set { _LuvTyp = value; Application.Current.Dispatcher.BeginInvoke(() => Changed(nameof(IsAbschlussLuV))); }
        }

        public bool IsAbschlussLuV => LuvTyp == LuvTypen.Abschluss;

        /// <summary>
        /// Both headers are kept in the base class's value store, which raises change notifications
        /// on set.
        /// </summary>
        public string Header { get => GetValue<string>(); private set => SetValue(value); }
        public string KompetenzenHeader { get => GetValue<string>(); private set => SetValue(value); }
        #endregion

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so each record type is checked against its own list.
        /// Example: Thb is in both lists, while Bae needs rows only as Abschluss.
        /// </summary>
        private bool NeedsPrevZv()
            => LuvTyp == LuvTypen.Verlauf && VerlaufMitVorgängerZv.Contains(_Maßnahme)
            || LuvTyp == LuvTypen.Abschluss && AbschlussMitVorgängerZv.Contains(_Maßnahme);

        /// <summary>
        /// The position flags are ignored; the getter returns the stored programme type.
        /// </summary>
        internal Auftragstyp get_Maßnahme(bool IsFirstZielvereinbarung, bool IsLastZielvereinarbung, bool IsActualZielvereinbarung) => _Maßnahme;
        internal void set_Maßnahme(bool IsFirstZielvereinbarung, bool IsLastZielvereinarbung, bool IsActualZielvereinbarung, Auftragstyp value)
        {
            _Maßnahme = value;
            // The build task is discarded, so the caller continues before the rows exist.
            _ = ConfigureAndBuildZvAsync(IsFirstZielvereinbarung, IsLastZielvereinarbung, IsActualZielvereinbarung, value);
        }

        /// <summary>
        /// Loads agreement rows first, then each competence group (after pointing it back at this
        /// agreement), then the trailing rows. Thb agreements re-evaluate their section afterwards
        /// because their labels depend on the loaded period.
        /// </summary>
        private async Task LoadFieldDataAsync()
        {
            foreach (var field in ZielvereinbarungFields)
            {
                await field.LoadAsync();
            }
            foreach (var row in KompetenzenFields.OfType<ZvDoubleRow>())
            {
                row.Zv = this;
                await row.LoadDataAsync();
            }
            foreach (var field in AfterZielvereinbarungFields)
            {
                await field.LoadAsync();
            }
            if (_Maßnahme == Auftragstyp.Thb)
            {
                EvaluateCurrentAbschnitt();
            }
        }

        /// <summary>
        /// Removes all fields (Texts and Kompetenzen)
        /// </summary>
        private void ClearFields()
        {
            // Only these two collections are emptied; KompetenzenFields and
            // ZielvereinbarungErgebnisFields keep their rows.
            AfterZielvereinbarungFields.Clear();
            ZielvereinbarungFields.Clear();
        }
    }
}
