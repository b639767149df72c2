/*
 * Holds the state of an online banking page: its options model, the statement selection (last
 * statement, number range and year) and a balance totalled across the options' bank connections.
 * Each settable property raises Changed on every assignment, even when the value is unchanged.
 */
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using System.Linq;
using System;
using System.Windows;
using Raldero.Components.Dialogs;
using Priletra.life.Infrastructure.Appearance;
using Priletra.life.Enumerations;
using Raldero.Components.Extensions;
using Priletra.life.Resources;
using Priletra.Resources;
using Priletra.life.Infrastructure.Security;
using Priletra.life.Infrastructure.Banking.Fints;
using Microsoft.Extensions.Logging;
using Win = System.Windows;

namespace Priletra.life;

public class OnlineBankingViewModel : ViewModelBase
{
    internal OnlineBankingPage ParentPage = null;

    private readonly OnlineBankingOptionsViewModel _Options = null;
    private bool _LastStatement = false;
    private int _StatementNumberFrom = default;
    /// <summary>
    /// Nullable, unlike StatementNumberFrom, which starts at 0.
    /// </summary>
    private int? _StatementNumberTo = default;
    /// <summary>
    /// Set to the current year when the view model is constructed, not when the property is first
    /// read.
    /// </summary>
    private int _StatementYear = DateTime.Now.Year;

    #region Ctor

    public OnlineBankingViewModel()
    {
        // The options model receives this instance as its owner and lives as long as the view
        // model.
        this._Options = new(this);
    }

    #endregion
        
    #region Methods
        
    public void SetParentPage(OnlineBankingPage Page)
    {
        this.ParentPage = Page;
    }

    #endregion

    #region Properties

    public OnlineBankingOptionsViewModel Options
    {
        get { return _Options; }
    }

    public decimal? Saldo
    {
        // Computed on every read and never announced through Changed. Connections whose LastSaldo
        // equals its default are skipped. For example, balances of 100 and -40 give 60, and no
        // matching connections give 0 rather than null.
        get { return this.Options.Bankverbindungen.Where(y => y.LastSaldo != default).Sum(y => y.LastSaldo); }
    }

    public bool LastStatement
    {
        get { return this._LastStatement; }
        set
        {
            this._LastStatement = value;
            this.Changed(nameof(this.LastStatement));
        }
    }

    public int StatementNumberFrom 
    {
        get { return this._StatementNumberFrom; }
        set
        {
            this._StatementNumberFrom = value;
            this.Changed(nameof(this.StatementNumberFrom));
        }
    }

    public int? StatementNumberTo
    {
        get { return this._StatementNumberTo; }
        set
        {
            this._StatementNumberTo = value;
            this.Changed(nameof(this.StatementNumberTo));
        }
    }

    public int StatementYear
    {
        get { return this._StatementYear; }
        set
        {
            this._StatementYear = value;
            this.Changed(nameof(this.StatementYear));
        }
    }

    #endregion

    protected override bool ChangeTrackingEnabled
    {
        get
        {
            return false;
        }
    }

}
