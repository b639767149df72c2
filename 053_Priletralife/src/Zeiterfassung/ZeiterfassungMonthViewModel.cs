/*
 * Holds one row of the monthly summary: an account, the person's name and number, hours per
 * time-tracking type and two totals. The constructor seeds Values with 0 for every type ID. The
 * page's CalculateMonthView then overwrites each entry and adds it into WorkedHours and PaidHours.
 * The page's unbound grid columns read Values by type ID.
 */
using System.Collections;
using System.Collections.Generic;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Helpers;

using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.Xpf.RichEdit.ViewModel;
using DevExpress.XtraRichEdit.Mathematics;
using DevExpress.XtraRichEdit.Model;

using DevExpress.Xpf.Scheduling;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;

using DevExpress.XtraPrinting;

using DevExpress.Xpf.SpellChecker;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraSpellChecker.Native;

using System.Windows;
using System.Windows.Controls;
using Microsoft.EntityFrameworkCore;
using seltania.Workflow;
using Microsoft.WindowsAPICodePack.ApplicationServices;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.Interop;
using DevExpress.Xpf.Utils;
using DevExpress.Xpf.Printing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.OData.Client;
using Priletra.life.data.EntityClasses;
using DevExpress.Xpf.Ribbon;

using Microsoft.Extensions.DependencyInjection;
using NLog;
using Microsoft.Extensions.Hosting;
using System.Security;
using Microsoft.Extensions.Logging.Abstractions;
using Priletra.life.data;
using DevExpress.XtraGrid.Native;
using Priletra.life.den;
using System.ServiceModel;
using System.Net.Security;
using System.Net.Http;
using System.Runtime;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;

using Microsoft.EntityFrameworkCore.Storage;

using Raldero.Types.All;
using System.Collections.Concurrent;
using Raldero.Components.Commands;

namespace Priletra.life.Zeiterfassung;

public class ZeiterfassungMonthViewModel : Raldero.Components.UI.ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// Seeding every type here lets a grid column for any of these types find a key even when the
    /// account has no bookings; a repeated type ID would make Add throw.
    /// </summary>
    public ZeiterfassungMonthViewModel(IEnumerable<ZeiterfassungsartViewModel> Arten)
    {
        foreach(var Art in Arten)
            _Values.Add(Art.ID, 0);
    }

    private string _PersonName = null;
    public string PersonName
    {
        get
        {
            return _PersonName;
        }
        set
        {
            _PersonName = value;
            Changed(nameof(PersonName));
        }
    }


    private string _PersonNo = null;
    public string PersonNo
    {
        get
        {
            return _PersonNo;
        }
        set
        {
            _PersonNo = value;
            Changed(nameof(PersonNo));
        }
    }

    /// <summary>
    /// The account this row summarises; bookings are matched to it by its ID.
    /// </summary>
    private ZeiterfassungskontoViewModel _Konto = null;
    public ZeiterfassungskontoViewModel Konto
    {
        get
        {
            return _Konto;
        }
        set
        {
            _Konto = value;
            Changed(nameof(Konto));
        }
    }

    /// <summary>
    /// Keys are type IDs and values are summed booking hours. Unlike the other properties, the
    /// setter raises no change notification.
    /// </summary>
    public Dictionary<int, double> _Values = [];
    public Dictionary<int, double> Values
    {
        get
        {
            return _Values;
        }
        set
        {
            _Values = value;
        }
    }

    /// <summary>
    /// Plus types add and Minus types subtract, while one-off types leave it unchanged. Example:
    /// Plus 40, Minus 2 and EinmaligPlus 3 give 38.
    /// </summary>
    private double _WorkedHours = 0;
    /// <summary>
    /// Anzahl der tatsächlich gearbeiteten Stunden
    /// </summary>
    public double WorkedHours
    {
        get
        {
            return _WorkedHours;
        }
        set
        {
            _WorkedHours = value;
            Changed(nameof(WorkedHours));
        }
    }


    /// <summary>
    /// This total also counts the one-off types, so the same Plus 40, Minus 2 and EinmaligPlus 3
    /// come to 41.
    /// </summary>
    private double _PaidHours = 0;
    /// <summary>
    /// Anzahl der tatsächlich vergüteten Stunden
    /// </summary>
    public double PaidHours
    {
        get
        {
            return _PaidHours;
        }
        set
        {
            _PaidHours = value;
            Changed(nameof(PaidHours));
        }
    }
}
