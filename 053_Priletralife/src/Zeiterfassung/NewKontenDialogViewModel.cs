/*
 * Works out which working-time model currently applies to each row of the new-accounts dialog, and
 * writes a status text back to that row. CheckKontenAsync sets the busy state and passes Konten to
 * ThreadHelper.BeginAsyncThenDispatcher. That helper runs CheckKonten away from the UI thread and
 * then hands its result to a callback on the dispatcher. CheckKonten returns a dictionary from
 * each row's ID to its status text, and the callback finds each ID in Konten again and sets
 * Status. Periode carries the validity period that every account created from these rows receives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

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
using System.Windows.Input;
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
using DevExpress.Xpf.Ribbon;

using Microsoft.Extensions.DependencyInjection;
using NLog;
using Microsoft.Extensions.Hosting;
using System.Security;
using Microsoft.Extensions.Logging.Abstractions;
using DevExpress.XtraGrid.Native;
using System.ServiceModel;
using System.Net.Security;
using System.Net.Http;
using System.Runtime;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;

using Microsoft.EntityFrameworkCore.Storage;

using System.Collections.Frozen;

using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Threading;
using static Priletra.life.MainModule;
using Raldero.Components.Dialogs;
using Priletra.life.Resources;

namespace Priletra.life.Zeiterfassung;

public class NewKontenDialogViewModel : ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;

    public NewKontenDialogViewModel()
    {
    }

    /// <summary>
    /// Validity period given to every account that is created from these rows.
    /// </summary>
    private ZeitraumType _Periode = null;
    public ZeitraumType Periode
    {
        get
        {
            return _Periode;
        }
        set
        {
            _Periode = value;
            Changed(nameof(Periode));
        }
    }

    /// <summary>
    /// The same collection is passed to CheckKonten as its parameter and is searched again in the
    /// callback.
    /// </summary>
    private readonly ObservableCollection<ZeiterfassungNewKontoViewModel> _Konten = [];
    public ObservableCollection<ZeiterfassungNewKontoViewModel> Konten
    {
        get
        {
            return _Konten;
        }
    }

    /// <summary>
    /// Bereitet den Start der Überprüfung im Hintergrunds vor und startet ihn
    /// </summary>
    public void CheckKontenAsync()
    {
        BusyContent = "Prüfe Arbeitszeitmodelle...";
        IsBusy = true;

        // CheckKonten receives Konten as its object parameter; the lambda receives either
        // CheckKonten's dictionary or, going by the check below, an Exception.
        ThreadHelper.BeginAsyncThenDispatcher(
                         CheckKonten,
                                         (Result) =>
                                         {
                                             IsBusy = false;
                                             if (Result is Exception)
                                             {
                                                 Msg.Show(Strings.TopError, @"Fehler bei der Prüfung",
                                                                            "Es ist ein Fehler bei der Prüfung der " +
                                                                            "Arbeitszeiten aufgetreten. Der folgende " +
                                                                            "Fehlertext gibt evtl. Aufschluss über die " +
                                                                            "Fehlerursache:", Type: MsgIcons.Error, Details: (Exception)Result);
                                                 return;
                                             }


                                             //Kontoanlage nachschlagen
                                             foreach (var DataItem in (Dictionary<Guid, string>)Result)
                                             {
                                                 // Single throws unless exactly one row has the key;
                                                 // each row's ID is a fresh Guid, so each entry
                                                 // matches one row.
                                                 Konten.Single(x => x.ID == DataItem.Key).Status = DataItem.Value;
                                             }
                                         }, Konten);
    }

    /// <summary>
    /// Tries three sources in a fixed order and stops at the first hit: a model for the row's
    /// participation record, then one for its order (only when AuftragId is set), then one for the
    /// current client. A model counts when it is not marked deleted and today lies within its
    /// validity range. Example: a row with no participation model and AuftragId 7 gets the order
    /// status text if an order-7 model has Von and Bis both null.
    /// </summary>
    private object CheckKonten(object Parameter)
    {
        var dict = new Dictionary<Guid, string>();

        var InputItems = (IEnumerable<ZeiterfassungNewKontoViewModel>)Parameter;
        var ActMandantId = Identity.IdentityManager.ClientId;
        // Date only, so a range that starts or ends today still counts under the inclusive
        // comparisons below.
        var NowDate = DateTime.Now.Date;

        using var db = ConnectionManager.NewDataContext(ContainerName: nameof(CheckKonten));

         //ein Konto muss für ein individuelles Arbeitszeitmodell also mindestens anlegbar sein
         //weil es eines gibt. Es kann aber auch auf kein passendes Arbeitszeitmodell reagiert werden

        foreach (var Konto in InputItems)
        {
          // A null Von or Bis is an open end, so a model with both null is valid on any day. Only
          // whether a match exists matters here, not which one FirstOrDefault picks.
          var Zeiterfassungsmodell = db.Arbeitszeiten.Where(x => x.TechDaten.Geloescht == false &&
            x.TeilnahmeverlaufID.HasValue && x.TeilnahmeverlaufID.Value == Konto.TeilnahmeverlaufID.Value &&
            ((x.Gültigkeitszeitraum.Von == null) || (x.Gültigkeitszeitraum.Von.Value <= NowDate)) &&
            ((x.Gültigkeitszeitraum.Bis == null) || (x.Gültigkeitszeitraum.Bis.Value >= NowDate))
            ).FirstOrDefault();

            if (Zeiterfassungsmodell != null)
            {
                dict.Add(Konto.ID, "individuelles Arbeitszeitmodell vorhanden");
            }
            else
            {
                // Without an order this query is skipped and Zeiterfassungsmodell stays null,
                // which leads straight to the client-level lookup.
                if (Konto.AuftragId != null)
                    Zeiterfassungsmodell = db.Arbeitszeiten.Where(x => x.TechDaten.Geloescht == false &&
                        x.AuftragID.HasValue && x.AuftragID.Value == Konto.AuftragId.Value &&
                        ((x.Gültigkeitszeitraum.Von == null) || (x.Gültigkeitszeitraum.Von.Value <= NowDate)) &&
                        ((x.Gültigkeitszeitraum.Bis == null) || (x.Gültigkeitszeitraum.Bis.Value >= NowDate))
                        ).FirstOrDefault();

                if (Zeiterfassungsmodell != null)
                {
                    dict.Add(Konto.ID, "auftragsbezogenes Arbeitszeitmodell vorhanden");
                }
                else
                {
                    Zeiterfassungsmodell = db.Arbeitszeiten.Where(x => x.TechDaten.Geloescht == false &&
                        x.FirmaID.HasValue && x.FirmaID.Value == ActMandantId &&
                        ((x.Gültigkeitszeitraum.Von == null) || (x.Gültigkeitszeitraum.Von.Value <= NowDate)) &&
                        ((x.Gültigkeitszeitraum.Bis == null) || (x.Gültigkeitszeitraum.Bis.Value >= NowDate))
                        ).FirstOrDefault();

                    if (Zeiterfassungsmodell != null)
                    {
                        dict.Add(Konto.ID, "mandantenbezogenes Arbeitszeitmodell vorhanden");
                    }
                    else
                    {
                        // The row stays in Konten; AddNewKonten on the page creates an account for
                        // every row, whatever its status.
                        dict.Add(Konto.ID, "KEIN GÜLTIGES ARBEITSZEITMODELL!");
                    }
                }
            }

            // BeginInvoke queues the busy text on the UI thread without waiting, because this loop
            // runs off that thread. The lambda captures the current row, since a foreach variable
            // is new on each pass.
            App.Dispatcher.BeginInvoke(() =>
            {
                SetBusy($"Prüfe Arbeitszeitmodell: {Konto.PersonName.ToString()}...");
            });
        }

        return dict;
    }
}
