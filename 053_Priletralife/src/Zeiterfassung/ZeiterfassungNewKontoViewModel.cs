/*
 * Represents one person in the dialog that creates time-tracking accounts. Each row carries
 * person, participation and order IDs. The dialog's check keys its results by ID and writes them
 * into Status, and account creation reads only PersonID and TeilnahmeverlaufID.
 */
using System;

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
using System.ServiceModel;
using System.Net.Security;
using System.Net.Http;
using System.Runtime;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Zeiterfassung;

/// <summary>
/// ViewModel für die Liste der neu anzulegenden Konten im Dialog Konten anlegen
/// </summary>
public class ZeiterfassungNewKontoViewModel : Raldero.Components.UI.ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// A new Guid per instance lets check results be matched to exactly one row, even when two rows
    /// share a person.
    /// </summary>
    public readonly Guid ID = Guid.NewGuid();

    public ZeiterfassungNewKontoViewModel(int PersonID, int? TeilnahmeverlaufID, int? AuftragID, NameType Name)
    {
        this.PersonID = PersonID;
        this.TeilnahmeverlaufID = TeilnahmeverlaufID;
        PersonName = Name;
        AuftragId = AuftragID;
    }

    public int PersonID { get; set; }
    /// <summary>
    /// The check looks up both: the participation ID first, and the order ID only when the
    /// participation lookup finds nothing and the order ID has a value.
    /// </summary>
    public int? TeilnahmeverlaufID { get; set; }
    public int? AuftragId { get; set; }

    private NameType _PersonName;
    public NameType PersonName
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


    /// <summary>
    /// Stays null until the check callback sets it to one of the four status texts that the check
    /// produces.
    /// </summary>
    private string _Status;
    public string Status
    {
        get
        {
            return _Status;
        }
        set
        {
            _Status = value;
            Changed(nameof(Status));
        }
    }
}
