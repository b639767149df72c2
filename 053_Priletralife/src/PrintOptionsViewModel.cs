/*
 * Holds the choices for printing bank statements: single or full selection, the available
 * statements and the chosen one, the transactions to print, and the preview and design flags.
 * Assigning the statement list re-picks the selection, so afterwards it refers to an element of
 * the new list or is null.
 */
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure.Library;
using Priletra.life.Infrastructure.Reporting;
using Priletra.life.Infrastructure.Security;
using Priletra.life.Reporting;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life;

public class PrintOptionsViewModel : ViewModelBase
{
    private bool _Einzelauswahl = false;
    private IEnumerable<Kontoauszug> _Auszugliste = default;
    private Kontoauszug _SelectedAuszug = default;

    public bool Einzelauswahl
    {
        get { return this._Einzelauswahl; }
        set
        {
            this._Einzelauswahl = value;
            this.Changed(nameof(this.Einzelauswahl));
        }
    }

    public IEnumerable<Kontoauszug> Auszugliste
    {
        get { return this._Auszugliste; }
        set
        {
            this._Auszugliste = value;
            this.Changed(nameof(this.Auszugliste));

            // An earlier selection is looked up by Name in the new list and replaced by that
            // list's matching instance. If there is no match, the selection becomes null and the
            // next step applies.
            if (this._SelectedAuszug != null)
            {
                this._SelectedAuszug = this._Auszugliste.Where(y => y.Name == this._SelectedAuszug.Name).FirstOrDefault();
            }

            // With no selection, the last statement is taken, or null for an empty list. Both
            // steps write the field directly, so no Changed is raised for SelectedAuszug.
            if (this._SelectedAuszug == null)
            {
                this._SelectedAuszug = this._Auszugliste.LastOrDefault();                    
            }
        }
    }

    public Kontoauszug SelectedAuszug
    {
        get { return this._SelectedAuszug; }
        set
        {
            this._SelectedAuszug = value;
            this.Changed(nameof(this.SelectedAuszug));
        }
    }

    /// <summary>
    /// Umsatzliste, Preview and Design are plain auto-properties and raise no Changed.
    /// </summary>
    public IEnumerable<KontomanagerUmsatzViewModel> Umsatzliste
    { get; set; }

    public bool Preview
    { get; set; }

    public bool Design
    { get; set; }

    protected override bool ChangeTrackingEnabled
    {
        get
        {
            return false;
        }
    }

}
