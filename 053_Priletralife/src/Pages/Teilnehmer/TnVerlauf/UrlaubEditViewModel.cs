/*
 * Edits one Urlaub entry for a participation step. The constructor stores the data context, the
 * IDs and the entry. In edit mode it copies the entry's values into the properties, with
 * IsInitializing set so that no day count is computed while loading. Afterwards, each change to
 * UrlaubVon or UrlaubBis recomputes Tage as calendar days minus the free days returned by
 * Anwesenheiten.GetFreeDays. The entry stays untouched until AcceptModelValuesToEntry writes the
 * period, the days and the reason back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf;

public class UrlaubEditViewModel : ViewModelBase
{
    /// <summary>
    /// The context and IDs are passed to Anwesenheiten.GetFreeDays on every recalculation.
    /// </summary>
    private readonly QlDataContext db;
    private readonly int TnvID;
    private readonly int? AuftragsID;

    private int MandantID;

    /// <summary>
    /// The entity is changed only by AcceptModelValuesToEntry, so edits stay in the view model
    /// until then.
    /// </summary>
    public Priletra.life.data.EntityClasses.Urlaub UrlaubEntry;

    private string _ArbeitszeitenBezug = string.Empty;
    private DateTime? _UrlaubBis;

    private DateTime? _UrlaubVon;

    private double _Tage;

    private string _Grund = string.Empty;

    protected override bool ChangeTrackingEnabled => false;

    public DateTime? UrlaubVon
    {
        get => this._UrlaubVon;
        set
        {
            // The setter skips only when old and new are both set and equal; assigning null again
            // still raises the change and recalculates.
            if (value.HasValue && this._UrlaubVon.HasValue && value.Value == this._UrlaubVon.Value)
                return;
                
            this._UrlaubVon = value;
            Changed(nameof(UrlaubVon));
            BerechneUrlaubstage();
        }
    }

    public DateTime? UrlaubBis
    {
        get => this._UrlaubBis;
        set
        {
            // This is the same guard as UrlaubVon, reading the old value through the property.
            if (value.HasValue && this.UrlaubBis.HasValue && value.Value == this._UrlaubBis.Value)
                return;
                
            this._UrlaubBis = value;
            Changed(nameof(UrlaubBis));
            BerechneUrlaubstage();
        }
    }

    public double Tage
    {
        get => this._Tage;
        set
        {
            // An exact double comparison decides whether the change is raised.
            if (value == this._Tage)
                return;
            this._Tage = value;
            Changed(nameof(Tage));
        }
    }

    public string Grund
    {
        get => this._Grund;
        set
        {
            // The setter returns when the new text equals the old one.
            if (!(value != this._Grund))
                return;
            this._Grund = value;
            Changed(nameof(Grund));
        }
    }

    public string ArbeitszeitenBezug
    {
        get => this._ArbeitszeitenBezug;
        set
        {
            if (!(value != this._ArbeitszeitenBezug))
                return;
            this._ArbeitszeitenBezug = value;
            Changed(nameof(ArbeitszeitenBezug));
        }
    }

    public UrlaubEditViewModel(
        QlDataContext db,
        int TnvID,
        int? AuftragsID,
        int MandantID,
        Priletra.life.data.EntityClasses.Urlaub Entry,
        bool IsInEditMode)
    {
        this.db = db;
        this.TnvID = TnvID;
        this.AuftragsID = AuftragsID;
        this.MandantID = MandantID;
        this.UrlaubEntry = Entry;
        // In add mode the properties keep their defaults (empty strings, null dates, 0 days) and
        // the entry is not read.
        if (!IsInEditMode) 
            return;
        this.SetValuesToModel();
    }

    private void SetValuesToModel()
    {
        // While this flag is set, the Von and Bis setters skip BerechneUrlaubstage, so loading
        // does not query the free days.
        this.IsInitializing = true;
        this.UrlaubVon = this.UrlaubEntry.Zeitraum.Von;
        this.UrlaubBis = this.UrlaubEntry.Zeitraum.Bis;
        // Tage2 is used when set, otherwise Tage.
        this.Tage = !this.UrlaubEntry.Tage2.HasValue ? this.UrlaubEntry.Tage : this.UrlaubEntry.Tage2.Value;
        this.Grund = this.UrlaubEntry.Grund;
        this.IsInitializing = false;
    }

    public void AcceptModelValuesToEntry()
    {
        // A new ZeitraumType is assigned rather than the existing one being changed.
        this.UrlaubEntry.Zeitraum = new ZeitraumType()
        {
            Von = this.UrlaubVon,
            Bis = this.UrlaubBis
        };
        // Tage2 is always written, so SetValuesToModel reads back the edited count the next time.
        this.UrlaubEntry.Tage2 = new double?(this.Tage);
        this.UrlaubEntry.Grund = this.Grund;
    }

    private bool IsInitializing;

    public void BerechneUrlaubstage()
    {
        if (this.IsInitializing)
            return;
        DateTime? urlaubVon = this.UrlaubVon;
        if (urlaubVon.HasValue)
        {
            urlaubVon = this.UrlaubBis;
            if (urlaubVon.HasValue)
            {
                urlaubVon = this.UrlaubVon;
                DateTime? urlaubBis = this.UrlaubBis;
                // Only a range with both dates and Von not after Bis is counted; every other case
                // ends with Tage = 0.
                if (urlaubVon.HasValue && urlaubBis.HasValue && urlaubVon.GetValueOrDefault() <= urlaubBis.GetValueOrDefault())
                {
                    DateTime[] array = Anwesenheiten.GetFreeDays(this.db, TnvID, this.AuftragsID, new ZeitraumType()
                    {
                        Von = this.UrlaubVon,
                        Bis = this.UrlaubBis
                    }, true, true).ToArray();
                    DateTime? bis = this.UrlaubBis;
                    DateTime date = bis.Value;
                    bis = this.UrlaubVon;
                    DateTime date2 = bis.Value;
                    // Days are inclusive of both ends. Example: Von day 1, Bis day 7 and two free
                    // days give 6 + 1 - 2 = 5.
                    this.Tage = (date - date2).TotalDays + 1.0 - (double)((IReadOnlyCollection<DateTime>)array).Count;
                    return;
                }
            }
        }
        this.Tage = 0.0;
    }
}
