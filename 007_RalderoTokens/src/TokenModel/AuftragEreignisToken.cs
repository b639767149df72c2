/*
 * Exposes one event record of an order (interruption or excursion type) as report placeholders. It
 * wraps an AuftraegeUnterbrechungen entity passed to a constructor, optionally with
 * AuftraegeInGeDaten. Most placeholders build a fresh token on each read and pass null through
 * when no entity is set. UTage and Ziel compute more and keep their results in private fields.
 * Loading by key is not supported.
 */
using DevExpress.Data.Filtering;
using Microsoft.EntityFrameworkCore;
using Raldero.Core;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Raldero.Tokens.TokenModel;

using AuftraegeUnterbrechungen = Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen;

[DataType("Ereignis (Auftrag)")]
[Description("Bietet Zugriff auf ein auftragsbezogenes Ereignis, wie z.B. eine Unterbrechung oder Exkursion.")]
public class AuftragEreignisToken : TokenBase, ISupportsListToken
{
    #region GLOBALE VARIABLEN
    /// <summary>
    /// The constructors chain, so the richer ones also run the base setup; without the
    /// AuftraegeInGeDaten argument UTage yields null.
    /// </summary>
    public AuftragEreignisToken(Tokenizer Tokenizer) : base(Tokenizer) { }
    public AuftragEreignisToken(Tokenizer Tokenizer, AuftraegeUnterbrechungen Data) : this(Tokenizer) => this.Data = Data;
    public AuftragEreignisToken(Tokenizer Tokenizer, AuftraegeUnterbrechungen Data, Priletra.life.data.EntityClasses.AuftraegeInGeDaten ingeDaten) : this(Tokenizer, Data) => this.IngeDaten = ingeDaten;

    [DontShowInReport]
    public override string PrimaryTokenname => "AuftragEreignis";
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }
    [DontShowInReport]
    public override bool SupportsLoadData => false;
    [DontShowInReport]
    public override bool IsRootToken => false;

    AuftraegeUnterbrechungen? Data;
    Priletra.life.data.EntityClasses.AuftraegeInGeDaten? IngeDaten;
    #endregion

    #region Platzhalter
    [Description("Der Zeitraum des Ereignisses. Bei einem eintätigen Ereignis verwenden Sie die Von-Eigenschaft, um den Tag auszugeben.")]
    public ZeitraumToken Zeitraum => new(this.Data?.Zeitraum, "d");

    [Description("Der Ereignistyp, wie z.B. Unterbrechung oder Exkursion.")]
    public EnumToken<UnterbrechungType> Typ => new(this.Data?.Type);

    [Description("Ein Grund bzw. freie Bezeichnung für das Ereignis.")]
    public TextToken Grund => new(this.Data?.Grund);

    [Description("Bemerkungen zum Ereignis.")]
    public TextToken Bemerkungen => new(this.Data?.Bemerkungen);

    /// <summary>
    /// Cached UTage result; once set, it is returned on every later read.
    /// </summary>
    ZahlToken<int>? sf;
    public ZahlToken<int>? UTage
    {
        get
        {
            // Counting needs both the event and the weekday schedule; a missing one yields null
            // rather than an error.
            if (this.Data is null || this.IngeDaten?.Unterrichtszeiten == null)
                return null;

            if (this.sf != null)
                return this.sf;

            // For an infinity timespan, Date is both start and end, so the range is that single
            // day.
            var von = this.Data.Zeitraum.IsInfinityTimespan
                ? this.Data.Zeitraum.Date
                : this.Data.Zeitraum.Von!.Value;

            var bis = this.Data.Zeitraum.IsInfinityTimespan
                ? this.Data.Zeitraum.Date
                : this.Data.Zeitraum.Bis;

            var Anz = 0;
            // Missing bounds or an end before the start is invalid: with SuppressExceptions on,
            // this yields null, otherwise it throws. Equal start and end is valid and spans one
            // day.
            if (von is null || bis is null || bis < von)
            {
                if (this.Tokenizer?.SuppressExceptions ?? false)
                    return null;
                    
                throw new ArgumentException($"Der Zeitraum ({this.Data?.Zeitraum}) ist für dieses Ereignis nicht korrekt.");
            }

            // Adding a day makes the end exclusive so both bounds are counted: Monday to Wednesday
            // gives Ende on Thursday and Tage = 3.
            var Ende = bis.Value.AddDays(1);
            var Tage = (Ende - von)!.Value.Days;

            for (var i = 0; i < Tage; i++)
            {
                var Day = von.Value.AddDays(i);
                WochentagEnum Wochentag = WochentagEnum.Sonntag;
                // Schedule entries hold WochentagEnum integers, so each DayOfWeek is mapped by
                // name before the comparison; the switch overwrites the Sonntag initializer in
                // every case.
                switch (Day.DayOfWeek)
                {
                    case DayOfWeek.Monday: Wochentag = WochentagEnum.Montag; break;
                    case DayOfWeek.Tuesday: Wochentag = WochentagEnum.Dienstag; break;
                    case DayOfWeek.Wednesday: Wochentag = WochentagEnum.Mittwoch; break;
                    case DayOfWeek.Thursday: Wochentag = WochentagEnum.Donnerstag; break;
                    case DayOfWeek.Friday: Wochentag = WochentagEnum.Freitag; break;
                    case DayOfWeek.Saturday: Wochentag = WochentagEnum.Samstag; break;
                    case DayOfWeek.Sunday: Wochentag = WochentagEnum.Sonntag; break;
                }

                // A day counts once if any entry falls on its weekday; with lessons on Monday and
                // Wednesday, Monday to Wednesday counts 2.
                if (this.IngeDaten.Unterrichtszeiten.Any(x => x.Wochentag == (int)Wochentag))
                    Anz++;
            }

            this.sf = new ZahlToken<int>(Anz);

            return this.sf;
        }
    }

    KontaktToken? sg;
    [Description("Das Ziel bzw. Institut, bei dem das Ereignis stattfindet.")]
    [LazyLoading]
    [IgnoreProperties(true)]
    public KontaktToken? Ziel
    {
        get
        {
            if (this.Data?.ZielID is null)
                return null;

            var Id = this.Data.ZielID.Value;
            // The cached contact is reused only while ZielID still matches its key; otherwise a
            // new one is loaded.
            if (this.sg != null && this.sg.PrimaryKeyInt == Id)
                return this.sg;

            // LoadData is asynchronous but the getter is not, so the load runs on the thread pool
            // and Result blocks until it finishes; a failing load surfaces as an
            // AggregateException.
            this.sg = Task.Run(async () =>
            {
                var Token = new KontaktToken(this.Tokenizer);
                await Token.LoadData(Id);
                return Token;
            }).Result;

            return this.sg;
        }
    }

    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(false, false)]
    public TechDatenToken DsInfo => new(this.Tokenizer, this.Data?.TechDaten);
    #endregion

    #region STANDARDMETHODEN
    /// <summary>
    /// Data arrives only through the constructors, in line with SupportsLoadData being false.
    /// </summary>
    public override Task LoadData(object? PrimaryKey) => throw new NotSupportedException();
    public override string ToString() => $"{this.Zeitraum}: {this.Grund}";
    #endregion

    #region ISupportsListToken
    public string GetListItemDisplayText() => this.ToString();
    #endregion
}
