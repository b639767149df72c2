/*
 * Static helpers shared by the whole WPF client. They find customer databases through a central
 * database, show and update DevExpress splash screens on the dispatcher thread, and render
 * elements to bitmaps. They also compute a table-driven checksum, cache per-order postprocessing
 * modes and reference-number types, load component licenses and startup settings, check visual
 * trees for validity, and raise global and navigation events. Most state lives in static fields
 * that later calls read back. The two splash managers and the last text and size decide where
 * progress updates go and what ReactivateSplashScreen reopens. AuftragNachbearbeitungsDict and the
 * reference-number cache keep results across calls, so later lookups skip the database.
 */
extern alias updateclient;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Priletra.cash.fints;
using Priletra.renvaren;
using Priletra.life.Attributes;
using Priletra.life.Components.Journal;
using Priletra.life.Content.SdKontakt;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Reporting.Model;
using Priletra.life.Tools;
using Priletra.Navigator;
using Raldero.bamf.inge;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.Entity;
using Raldero.Components.GridControl;
using Raldero.Components.Interfaces;
using Raldero.Components.RichEdit;
using Raldero.Components.Spelling;
using Raldero.connect.core;
using Raldero.Infrastructure.Architecture.Notifications;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Helper = Priletra.cash.fints.Helper;
using Priletra.life.Controls.Browser.Views;
using Priletra.life.Components.Passwordview;
using WebProxy = updateclient::Raldero.Infrastructure.WebProxy.WebProxy;

namespace Priletra.life;

public static class MainModule
{
    public static DynamicProperties DynamicProperties = new();
    /// <summary>
    /// Connection string for the central database that GetCustomerDbsFromCrm reads; it is turned
    /// into a SecureString on each use.
    /// </summary>
    internal const string CrmConnectionString = "Data Source=crm-server.example,1433;Initial Catalog=KD111112-LIFE;Integrated Security=True;Connect Timeout=15;Application Name=\"Priletra.life (eMaw)\"";

    /// <summary>
    /// Four placeholders joined by tildes, e.g. arguments "a", "b", "c", "d" give "a~b~c~d.xml".
    /// </summary>
    internal const string LbrFileNameTemplate = "{0}~{1}~{2}~{3}.xml";

    public static RightsGuard Guard;
    public const int DBEntryVersion = 11;
    public const int PrintVersion = 23;

    public const string BrowserDefaultExceptionText =
        "Der interne Browser konnte nicht initialisiert werden. Installieren Sie Priletra.life neu. Wenden Sie sich ggf. an den Support.";
    /// <summary>
    /// Text and size of the splash screen shown last; the update methods and ReactivateSplashScreen
    /// read these to find the right manager.
    /// </summary>
    private static string LastSplashScreenState;
    private static bool LastSplashScreenSize;
    /// <summary>
    /// One manager per size, created on first use and then reused for every later show.
    /// </summary>
    private static SplashScreenManager LargeSplashScreenManager;
    private static SplashScreenManager SmallSplashScreenManager;

    /// <summary>
    /// Wraps the constant as a nullable value, so it always yields PrintVersion.
    /// </summary>
    public static int? GetPrintVersion => PrintVersion;

    /// <summary>
    /// Name and connection string of one customer database that passed the table check in
    /// GetCustomerDbsFromCrm.
    /// </summary>
    public struct CustomerDb
    {
        public string DbName;
        public SecureString ConnectionString;
    }

    /// <summary>
    /// Reads active, non-deleted contract databases flagged IstQL6 whose names start with one of
    /// three prefixes. It skips the database the current user is connected to and opens each
    /// remaining one. A database is kept only if it holds the EMAW.Ereignisse table. Any error
    /// while opening or querying one database is swallowed, so that database is simply left out of
    /// the result.
    /// </summary>
    public static CustomerDb[] GetCustomerDbsFromCrm()
    {
        List<CustomerDb> list = [];
        using (var context = ConnectionManager.NewDataContext("CRM-Context", CrmConnectionString.ToSecure()))
        {
            foreach (var k in context.PriletraVerträgeDatenbanken.AsNoTracking()
                         .Where(static s => s.IstQL6 && s.Status == (int)eVertragsdatenbank.Aktiv &&
                                            !s.TechDaten.Geloescht &&
                                            (s.DbName.StartsWith("KD") || s.DbName.StartsWith("BMSQUALLI") ||
                                             s.DbName.StartsWith("DEMO"))).ToArray())
            {
                var connectionString = DatenbankenPage.GetConnectionString(k);
                // The current database name is the first capture group of RoutingViewModel.dbname
                // applied to the user's connection string.
                if (k.DbName == RoutingViewModel.dbname.Match(DbConnectionString.ToUnsecure()).Groups[1].Value)
                    continue;
                try
                {
                    using (var context2 = ConnectionManager.NewDataContext($"{k.DbName}-Context", connectionString))
                    {
                        // The query yields a row only when an object with that name exists and has
                        // type 'U', i.e. a user table.
                        if (context2.ExecuteStoreQuery<object>(
                                    "(SELECT object_id FROM sys.objects WHERE object_id = OBJECT_ID(N'[EMAW].[Ereignisse]') AND type = N'U')")
                                .Any())
                            list.Add(new CustomerDb { DbName = k.DbName, ConnectionString = connectionString });
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// Forwards to the main overload with its default position, CenterPage.
    /// </summary>
    public static void ActivateSplashScreen(string DisplayText, Action AbortAction, bool UseSmallScreen = false,
        bool IsIndeterminate = true)
    {
        ActivateSplashScreen(DisplayText, UseSmallScreen, IsIndeterminate);
    }

    public static void ActivateSplashScreen(string displayText, bool useSmallScreen = false,
        bool isIndeterminate = true, SplashScreenPosition position = SplashScreenPosition.CenterPage)
    {
        // Off the UI thread, the call re-enters itself through a synchronous Dispatcher.Invoke, so
        // everything below always runs on the dispatcher thread.
        if (!IsDispatcherThreadAccessible())
        {
            InvokeOnDispatcherThread(() =>
            {
                ActivateSplashScreen(displayText, useSmallScreen, isIndeterminate, position);
            });
            return;
        }

        var splashScreenManager = GetSplashScreenManager(useSmallScreen, displayText, isIndeterminate);
        ShowSplashScreen(splashScreenManager, position, displayText, isIndeterminate, useSmallScreen);
    }

    private static bool IsDispatcherThreadAccessible()
    {
        // With no dispatcher available, the caller's thread counts as accessible and the work runs
        // there directly.
        return App.Dispatcher?.CheckAccess() ?? true;
    }

    private static void InvokeOnDispatcherThread(Action action)
    {
        App.Dispatcher.Invoke(action);
    }

    /// <summary>
    /// Text and indeterminate state only take effect when a manager is first created;
    /// ShowSplashScreen applies them again on every later show.
    /// </summary>
    private static SplashScreenManager GetSplashScreenManager(bool useSmallScreen, string displayText,
        bool isIndeterminate)
    {
        if (useSmallScreen && SmallSplashScreenManager == null)
            SmallSplashScreenManager = CreateSplashScreenManager(() => new WaitIndicatorSplashScreen(), displayText,
                isIndeterminate);
        else if (!useSmallScreen && LargeSplashScreenManager == null)
            LargeSplashScreenManager = CreateSplashScreenManager(() => new DefaultSplashScreenWindow(), displayText,
                isIndeterminate);
        return useSmallScreen ? SmallSplashScreenManager : LargeSplashScreenManager;
    }

    private static SplashScreenManager CreateSplashScreenManager(Func<Window> windowFactory, string displayText,
        bool isIndeterminate)
    {
        return SplashScreenManager.Create(windowFactory,
            new DevExpress.Mvvm.DXSplashScreenViewModel()
            {
                IsIndeterminate = isIndeterminate,
                Status = displayText
            });
    }


    /// <summary>
    /// Shows the screen over its owner with input to the owner blocked. It then sets status and
    /// mode and records text and size, so later updates and reactivation target this same manager.
    /// </summary>
    private static void ShowSplashScreen(SplashScreenManager splashScreenManager, SplashScreenPosition position, string displayText, bool isIndeterminate,
        bool useSmallScreen)
    {
        splashScreenManager
            .Show(GetSplashScreenOwner(position), GetWindowStartupLocation(position), true, InputBlockMode.Owner, 30000);
        splashScreenManager.ViewModel.Status = displayText;
        splashScreenManager.ViewModel.IsIndeterminate = isIndeterminate;
        LastSplashScreenState = displayText;
        LastSplashScreenSize = useSmallScreen;
    }


    /// <summary>
    /// CenterPage centers on the owner; every other position centers on the screen.
    /// </summary>
    private static WindowStartupLocation GetWindowStartupLocation(SplashScreenPosition position)
    {
        return position == SplashScreenPosition.CenterPage
            ? WindowStartupLocation.CenterOwner
            : WindowStartupLocation.CenterScreen;
    }


    /// <summary>
    /// Does nothing if no manager of the last used size has been created yet.
    /// </summary>
    public static void UpdateSplashScreenDisplayText(string NewStatus)
    {
        var splashScreenViewModel = GetSplashScreenViewModel();
        if (splashScreenViewModel != null)
            splashScreenViewModel.Status = NewStatus;
    }

    public static void UpdateSplashScreenProgressValue(double NewValue)
    {
        var splashScreenViewModel = GetSplashScreenViewModel();
        if (splashScreenViewModel != null)
            splashScreenViewModel.Progress = NewValue;
    }

    /// <summary>
    /// Sets text and progress in one step on the same view model.
    /// </summary>
    public static void UpdateSplashScreenProgress(string NewStatus, double NewValue)
    {
        var splashScreenViewModel = GetSplashScreenViewModel();
        if (splashScreenViewModel != null)
        {
            splashScreenViewModel.Status = NewStatus;
            splashScreenViewModel.Progress = NewValue;
        }
    }

    private static DevExpress.Mvvm.DXSplashScreenViewModel GetSplashScreenViewModel()
    {
        // LastSplashScreenSize true means the small wait-indicator screen, false the large window.
        return !LastSplashScreenSize ? LargeSplashScreenManager?.ViewModel : SmallSplashScreenManager?.ViewModel;
    }


    /// <summary>
    /// The current page becomes the owner only for CenterPage and only when the navigator has a
    /// page; otherwise the application's main window is used.
    /// </summary>
    private static DependencyObject GetSplashScreenOwner(SplashScreenPosition Position)
    {
        return Position == SplashScreenPosition.CenterPage && MainWindow.PageManager?.CurrentFrame?.CurrentPage != null
            ? MainWindow.PageManager.CurrentFrame.CurrentPage
            : App.MainWindow;
    }


    /// <summary>
    /// Restores the last text and size, but falls back to an indeterminate bar and CenterPage
    /// position, whatever was used before.
    /// </summary>
    public static void ReactivateSplashScreen()
    {
        ActivateSplashScreen(LastSplashScreenState, LastSplashScreenSize);
    }


    /// <summary>
    /// CloseAll is queued twice: once at Send priority and again when the dispatcher is idle. A
    /// splash screen opened by work that runs between the two is then closed as well. Both calls
    /// are asynchronous, so the screen may still be visible when this method returns.
    /// </summary>
    public static void DeactivateSplashScreen()
    {
        Action a = () => { SplashScreenManager.CloseAll(); };
        App.Dispatcher.BeginInvoke(DispatcherPriority.Send, a);
        App.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, a);
    }

    /// <summary>
    /// Encodes the scaled snapshot as JPEG; quality goes to QualityLevel, which WPF accepts from 1
    /// to 100.
    /// </summary>
    public static byte[] GetJpgImage(UIElement source, double scale, int quality)
    {
        var encoder = new JpegBitmapEncoder { QualityLevel = quality };
        encoder.Frames.Add(BitmapFrame.Create(GetRenderTargetBitmap(source, scale)));

        using (var stream = new MemoryStream())
        {
            encoder.Save(stream);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// Bitmap size is the element's RenderSize times scale, rounded at 96 dpi. For example, a
    /// 200×100 element at scale 1.5 gives a 300×150 bitmap. A white rectangle is drawn first so
    /// transparent parts come out white rather than black.
    /// </summary>
    public static RenderTargetBitmap GetRenderTargetBitmap(UIElement source, double scale)
    {
        var actualHeight = source.RenderSize.Height;
        var actualWidth = source.RenderSize.Width;
        var renderHeight = actualHeight * scale;

        var renderBitmap = new RenderTargetBitmap(
            (int)Math.Round(actualWidth * scale), (int)Math.Round(renderHeight),
            96, 96, PixelFormats.Pbgra32);

        var sourceBrush = new VisualBrush(source);


        DrawingVisual drawingVisual = new();
        var drawingContext = drawingVisual.RenderOpen();

        using (drawingContext)
        {
            // The scale transform is pushed before drawing, so both rectangles use unscaled
            // coordinates yet fill the scaled bitmap.
            drawingContext.PushTransform(new ScaleTransform(scale, scale));
            drawingContext.DrawRectangle(Brushes.White, null,
                new Rect(new Point(0, 0), new Point(actualWidth, actualHeight)));
            drawingContext.DrawRectangle(sourceBrush, null,
                new Rect(new Point(0, 0), new Point(actualWidth, actualHeight)));
        }

        renderBitmap.Render(drawingVisual);
        return renderBitmap;
    }

    public static void CopyScreenshotToClipboard(UIElement UiElement)
    {
        // Copies an unscaled snapshot, scale 1, as an image to the clipboard.
        System.Windows.Clipboard.SetImage(GetRenderTargetBitmap(UiElement, 1));
    }

    /// <summary>
    /// Table-driven 32-bit checksum over files or streams. The lookup table is a static field
    /// shared by all instances and built by the first constructor call; Instance triggers that at
    /// type initialization.
    /// </summary>
    public class CRC32
    {
        private const int BUFFER_SIZE = 1024;
        public static CRC32 Instance = new();

        /// <summary>
        /// Reinterprets the signed result as unsigned, e.g. -1 becomes 4294967295.
        /// </summary>
        public long GetLongCrc32(string filename)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes(GetCrc32(filename)), 0);
        }

        /// <summary>
        /// Returns 0 when the file cannot be opened or read. The sharing flags let other processes
        /// keep writing to or deleting the file while it is read.
        /// </summary>
        public int GetCrc32(string filename)
        {
            var crc = 0;
            try
            {
                using (FileStream fileStream = new(filename, FileMode.Open, FileAccess.Read,
                           FileShare.ReadWrite | FileShare.Delete, 8192))
                {
                    crc = GetCrc32(fileStream);
                    fileStream.Close();
                }
            }
            catch { }

            return crc;
        }

        public long GetLongCrc32(Stream stream)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes(GetCrc32(stream)), 0);
        }

        /// <summary>
        /// Seekable streams are rewound before and after, so the whole content is covered and the
        /// caller gets the stream back at position 0. Non-seekable streams are read from their
        /// current position. The register starts with all bits set. Each byte indexes the table
        /// with the register's low byte XOR the data byte, and the result is complemented at the
        /// end.
        /// </summary>
        public int GetCrc32(Stream stream)
        {
            if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);

            var crc = -1;
            // The buffer has one spare slot; reads never ask for more than BUFFER_SIZE bytes.
            var buffer = new byte[1025];
            var bufferSize = BUFFER_SIZE;
            for (var count = stream.Read(buffer, 0, bufferSize); count > 0; count = stream.Read(buffer, 0, bufferSize))
            {
                var lastIndex = count - 1;
                for (var j = 0; j <= lastIndex; j++)
                {
                    var tableIndex = (crc & 0xFF) ^ buffer[j];
                    // Masking the low byte, dividing by 256 and masking to 24 bits is a logical
                    // right shift by 8 on the signed int, so no sign bits are shifted in.
                    crc = (int)((ulong)((int)((crc & 0xFFFFFF00u) / 256L) & 0xFFFFFF) ^ (ulong)crc32Table[tableIndex]);
                }
            }

            if (stream.CanSeek) stream.Position = 0;

            return ~crc;
        }

        /// <summary>
        /// Holds 257 slots, of which only indexes 0 to 255 are filled and read.
        /// </summary>
        private static int[] crc32Table;

        /// <summary>
        /// Builds the table only while it is empty. Each entry starts as its index and goes through
        /// 8 rounds of a logical right shift by one, XORed with the constant whenever the bit
        /// shifted out was 1.
        /// </summary>
        public CRC32()
        {
            if (crc32Table != null && crc32Table.Length != 0)
                return;
            var polynomial = -306674912;


            crc32Table = new int[257];
            for (var i = 0; i <= 255; i++)
            {
                var value = i;
                int bit;
                for (bit = 8; bit >= 1; bit--)
                    if ((value & 1) == 1)
                    {
                        // Clearing the lowest bit, halving and masking the sign bit make this an
                        // unsigned shift right by one.
                        value = (int)((value & 0xFFFFFFFEu) / 2 & 0x7FFFFFFF);
                        value ^= polynomial;
                    }
                    else
                    {
                        value = (int)((value & 0xFFFFFFFEu) / 2 & 0x7FFFFFFF);
                    }

                crc32Table[i] = value;
            }
        }
    }

    /// <summary>
    /// Returns None when there is no record or it has no AuftragID. Otherwise it serves the mode
    /// from the per-order cache. On a miss it reads Nachbearbeitungsmodus from AuftraegeKonfig and
    /// falls back to AllInTeilanahmeverlauf when there is no row or the value is null. The database
    /// read runs outside the lock so other threads are not held up. The repeated check under the
    /// lock keeps the first stored value, including one put there by SetAuftragNachbearbeitungsArt
    /// in the meantime.
    /// </summary>
    public static AuftragNachbarbeitungsArt
        CheckAuftragNachbearbeitungsArt(data.EntityClasses.Teilnahmeverlauf? Tv)
    {
        if (Tv is { AuftragID: not null })
        {
            var AuftragID = Tv.AuftragID.Value;
            bool mustLoad;
            lock (AuftragNachbearbeitungsDict)
            {
                mustLoad = !AuftragNachbearbeitungsDict.ContainsKey(AuftragID);
            }

            if (mustLoad)
            {

                using (var context2 = ConnectionManager.NewDataContext("CheckAuftragNachbearbeitungsArt"))
                {
                    AuftragNachbarbeitungsArt nachbarbeitungsmodus = AuftragNachbarbeitungsArt.AllInTeilanahmeverlauf;

                    var chk = context2.AuftraegeKonfig.Where(k => k.AuftragID == AuftragID)
                        .Select(k => k.Nachbearbeitungsmodus).FirstOrDefault();
                    if (chk.HasValue)
                        nachbarbeitungsmodus = (AuftragNachbarbeitungsArt)chk.Value;

                    lock (AuftragNachbearbeitungsDict)
                    {
                        if (!AuftragNachbearbeitungsDict.ContainsKey(AuftragID))
                            AuftragNachbearbeitungsDict.Add(AuftragID, nachbarbeitungsmodus);
                    }
                }
            }

            lock (AuftragNachbearbeitungsDict)
            {
                // Normally the entry now exists; if not, the method calls itself and loads again.
                if (AuftragNachbearbeitungsDict.ContainsKey(AuftragID))
                    return AuftragNachbearbeitungsDict[AuftragID];
                else
                    return CheckAuftragNachbearbeitungsArt(Tv);
            }
        }
        else
            return AuftragNachbarbeitungsArt.None;
    }

    /// <summary>
    /// Inserts or overwrites the cached mode, so later CheckAuftragNachbearbeitungsArt calls for
    /// this order return it without a database read; nothing is written to the database here.
    /// </summary>
    public static void SetAuftragNachbearbeitungsArt(int AuftragId, AuftragNachbarbeitungsArt Art)
    {
        lock (AuftragNachbearbeitungsDict)
        {
            if (!AuftragNachbearbeitungsDict.ContainsKey(AuftragId))
                AuftragNachbearbeitungsDict.Add(AuftragId, Art);
            else
                AuftragNachbearbeitungsDict[AuftragId] = Art;
        }
    }

    /// <summary>
    /// Shared cache keyed by AuftragID; every access goes through a lock on the dictionary itself.
    /// </summary>
    private static readonly Dictionary<int, AuftragNachbarbeitungsArt> AuftragNachbearbeitungsDict = new();

    /// <summary>
    /// Null when no user is signed in.
    /// </summary>
    internal static SecureString DbConnectionString
    {
        get => IdentityManager.User?.CN;
    }

    public static string DbNummer => IdentityManager.User?.DbNo ?? GetDbNoFromUsername();

    /// <summary> The share the release setups are uploaded from: one folder per product and version below it. </summary>
    public static string MainFileshareUploadsPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Priletra", "Uploads");

    private static string GetDbNoFromUsername()
    {
        if (!string.IsNullOrEmpty(IdentityManager.User?.UserName))
            return IdentityManager.User?.UserName.Split('@')[1].Split('.')[0];
        return null;
    }

    private static bool? _IsInDesignMode;

    /// <summary>
    /// Reads the default value of the design-mode property metadata once and caches it for the rest
    /// of the process.
    /// </summary>
    public static bool IsInDesignMode
    {
        get
        {
            if (!_IsInDesignMode.HasValue)
            {
                var dpDescriptor =
                    DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty,
                        typeof(FrameworkElement));
                _IsInDesignMode = (bool)dpDescriptor.Metadata.DefaultValue;
            }

            return _IsInDesignMode.Value;
        }
    }

    private static SuperQueries _Queries;

    /// <summary>
    /// Created on first access and then reused; there is no locking around the creation.
    /// </summary>
    public static SuperQueries Queries
    {
        get { return _Queries ?? (_Queries = new SuperQueries()); }
    }

    /// <summary>
    /// Checks whether shell handlers are registered for tel, mailto and http. OpenSubKey returns
    /// null for a missing key, so Close throws and the catch records false.
    /// </summary>
    public static void InitializeExternalApplications()
    {
        try
        {
            Registry.ClassesRoot.OpenSubKey(@"tel\shell\open\command").Close();
            HasPhoneApp = true;
        }
        catch (Exception)
        {
            HasPhoneApp = false;
        }

        try
        {
            Registry.ClassesRoot.OpenSubKey(@"mailto\shell\open\command").Close();
            HasMailApp = true;
        }
        catch (Exception)
        {
            HasMailApp = false;
        }

        try
        {
            Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command").Close();
            HasBrowserApp = true;
        }
        catch (Exception)
        {
            HasBrowserApp = false;
        }


        ActionEditBase.IsActionSupported = HasPhoneApp;
        ActionEditBase.IsActionSupported = HasMailApp;
        ActionEditBase.IsActionSupported = HasBrowserApp;
    }

    private const string PhoneProtocol = "tel";
    private const string MailProtocol = "mailto";
    private const string BrowserProtocol = "http";
    public static bool HasPhoneApp = false;
    public static bool HasMailApp = false;
    public static bool HasBrowserApp = false;


    /// <summary>
    /// Null entity gives the default; otherwise it works on the wrapped Data object.
    /// </summary>
    public static String? GetReferenzNr(RefNrArten RefArt, AutoLoadPerson? Entity, string? DefaultValue = null)
    {
        return Entity == null ? DefaultValue : GetReferenzNr(RefArt, Entity.Data, DefaultValue);
    }

    public static void SetReferenzNr(RefNrArten RefArt, AutoLoadPerson Entity, string? value = null)
    {
        SetReferenzNr(RefArt, Entity.Data, value);
    }

    /// <summary>
    /// Maps the enum to a type ID through the global ReferenzNrArten listing; an unknown enum
    /// yields ID 0. It then returns the first non-deleted number of that type, or DefaultValue if
    /// there is none.
    /// </summary>
    public static String? GetReferenzNr<T>(RefNrArten RefArt, T? Entity, string? DefaultValue = null)
        where T : ISupportReferenceNumbers
    {
        if (Entity == null)
            return DefaultValue;
        var Art = Enumerations.Listings.ReferenzNrArten.Where(x => x.EnumID == (int)RefArt).Select(x => x.ID)
            .FirstOrDefault();
        var chk = Entity.Numbers.FirstOrDefault(a => a.ArtID == Art && !a.TechDaten.Geloescht);
        if (chk != null)
            return chk.Wert;
        return DefaultValue;
    }


    /// <summary>
    /// Updates the value of the single non-deleted number of that type, or adds a new one when none
    /// exists. SingleOrDefault throws if two non-deleted numbers share the type.
    /// </summary>
    public static void SetReferenzNr<T>(RefNrArten RefArt, T? Entity, string? Value) where T : ISupportReferenceNumbers
    {
        if (Entity == null)
            return;
        var Art = Enumerations.Listings.ReferenzNrArten.Where(x => x.EnumID == (int)RefArt).Select(x => x.ID)
            .FirstOrDefault();
        var chk = Entity.Numbers.Where(a => a.ArtID == Art && !a.TechDaten.Geloescht).SingleOrDefault();
        if (chk == null)
            Entity.Numbers.Add(new Referenznummern { ArtID = Art, Wert = Value });
        else
            chk.Wert = Value;
    }

    /// <summary>
    /// -1 means nothing is cached yet. The cache holds the reference-number types of one client and
    /// is reloaded whenever a different client ID is asked for.
    /// </summary>
    private static int RefNrIdCacheMandantId = -1;
    private static IEnumerable<Referenznummerarten> RefNrIdCache;

    /// <summary>
    /// For the client that is currently open it defers to GetReferenzNr and the global listing. For
    /// any other client it resolves the type ID from the cache of types that apply to all clients
    /// (MandantID null) or to that client. It returns the value of the single non-deleted number of
    /// that type, or DefaultValue.
    /// </summary>
    public static String? GetClientReferenzNr(int MandantId, RefNrArten RefArt, FirmenBase? Entity,
        string DefaultValue = null)
    {
        if (ActMandant != null && IdentityManager.ClientId == MandantId)
            return GetReferenzNr(RefArt, Entity, DefaultValue);
        if (Entity == null)
            return DefaultValue;
        Referenznummern pNr;
        if (RefNrIdCacheMandantId != MandantId)
        {
            RefNrIdCacheMandantId = MandantId;
            using (var context2 = ConnectionManager.NewDataContext("GetClientReferenzNr"))
            {
                RefNrIdCache = context2.Referenznummerarten.AsNoTracking().Where(l =>
                    !l.TechDaten.Geloescht && (l.MandantID == null || l.MandantID == RefNrIdCacheMandantId == true))
                    .OrderBy(l => l.Bezeichnung).ToArray();
            }
        }

        var Art = RefNrIdCache.Where(x => x.EnumID == (int)RefArt).Select(x => x.ID).FirstOrDefault();
        pNr = Entity.Referenznummern.Where(a => a.ArtID == Art && a.TechDaten.Geloescht == false).SingleOrDefault();
        if (pNr == null)
            return DefaultValue;
        return pNr.Wert;
    }

    /// <summary>
    /// Same type resolution as GetClientReferenzNr. It then updates or adds the number and marks
    /// both contact pages for reload so they show the new value. For the open client only the
    /// global path is taken and the pages are not flagged.
    /// </summary>
    public static void SetClientReferenzNr(int MandantId, RefNrArten RefArt, FirmenBase? Entity,
        string DefaultValue = null, string value = null)
    {
        if (ActMandant != null && IdentityManager.ClientId == MandantId)
        {
            SetReferenzNr(RefArt, Entity, value);
            return;
        }

        Referenznummern pNr;
        if (RefNrIdCacheMandantId != MandantId)
        {
            RefNrIdCacheMandantId = MandantId;
            using (var context2 = ConnectionManager.NewDataContext("SetClientReferenzNr"))
            {
                RefNrIdCache = context2.Referenznummerarten.AsNoTracking().Where(l =>
                    !l.TechDaten.Geloescht && (l.MandantID == null || l.MandantID == RefNrIdCacheMandantId))
                    .OrderBy(l => l.Bezeichnung).ToArray();
            }
        }

        var Art = RefNrIdCache.Where(x => x.EnumID == (int)RefArt).Select(x => x.ID).FirstOrDefault();
        pNr = Entity.Referenznummern.Where(a => a.ArtID == Art && a.TechDaten.Geloescht == false).SingleOrDefault();
        if (pNr == null)
            Entity.Referenznummern.Add(new Referenznummern { ArtID = Art, Wert = value });
        else
            pNr.Wert = value;
        BasePage.MustReload(typeof(SdKontaktPage));
        BasePage.MustReload(typeof(KontaktePage));
    }

    /// <summary>
    /// Every assignment notifies TeilnehmerOperations with "Active", even when the value does not
    /// change; the initial value is 1.
    /// </summary>
    public static int? ActiveGroupId
    {
        get => _ActiveGroupId;
        set
        {
            _ActiveGroupId = value;
            TeilnehmerOperations.Changed("Active");
        }
    }

    private static int? _ActiveGroupId = 1;

    /// <summary>
    /// Initially loads all licenses for external components.
    /// </summary>
    public static void LoadComponentLicenses()
    {
        // One embedded license resource is applied to six products. The stream position is reset
        // before each SetLicense call so every reader starts at the beginning. If one product
        // fails, the products after it in this block stay unlicensed. The user is warned with the
        // splash screen hidden, and it is shown again afterwards.
        try
        {
            using MemoryStream fs = new(My.Resources.Resources.Aspose_Total);
            new Aspose.Words.License().SetLicense(fs);

            Aspose.Cells.License licenseCells = new();
            fs.Position = 0;
            licenseCells.SetLicense(fs);

            Aspose.Pdf.License licensePdf = new();
            fs.Position = 0;
            licensePdf.SetLicense(fs);

            Aspose.Imaging.License licenseImaging = new();
            fs.Position = 0;
            licenseImaging.SetLicense(fs);

            Aspose.Email.License licenseEmaw = new();
            fs.Position = 0;
            licenseEmaw.SetLicense(fs);

            Aspose.Zip.License licenseZip = new();
            fs.Position = 0;
            licenseZip.SetLicense(fs);
        }
        catch (Exception ex)
        {
            DeactivateSplashScreen();
            Msg.Show("Interner Fehler", "Interner Fehler",
                "Es trat ein interner Lizenzfehler in der Office-Schnittstelle auf. Bitte wenden Sie sich an den Support. Sie können diese Meldung ignorieren und ggfs. problemlos arbeiten.",
                MsgButtons.OKCancel, MsgIcons.AdministratorWarning, MsgResult.OK, ex);
            ReactivateSplashScreen();
        }


        // The FinTS license is handled in its own try block, so a failure there does not affect
        // the licenses set above.
        try
        {
            Helper.SetLicense();
        }
        catch (Exception ex)
        {
            DeactivateSplashScreen();
            Msg.Show("Interner Fehler", "Interner Fehler",
                "Es trat ein interner Lizenzfehler in der FinTS-Schnittstelle auf. Bitte wenden Sie sich an den Support. Sie können diese Meldung ignorieren und ggfs. problemlos arbeiten. Die Online-Banking-Schnittstelle steht jedoch nicht zur Verfügung.",
                MsgButtons.OKCancel, MsgIcons.AdministratorWarning, MsgResult.OK, ex);
            ReactivateSplashScreen();
        }
    }

    /// <summary>
    /// Takes the rights manager from the navigator's PageManager; the cast throws if it is not a
    /// RightsGuard.
    /// </summary>
    public static RightsGuard RightManager()
    {
        return (RightsGuard)Priletra.Navigator.Navigator.PageManager.RightManager;
    }

    public static Mandanten? ActMandant { get; set; }

    public static Raldero.connect.core.Identity.QlUser? ActUser
    {
        get => IdentityManager.GetCompatibleUser();
    }

    /// <summary>
    /// Called from another thread, it reads the main window through a synchronous
    /// Dispatcher.Invoke, because the window may only be touched on the UI thread.
    /// </summary>
    public static Window? AppMainWindow
    {
        get
        {
            if (!System.Windows.Application.Current.CheckAccess())
                return System.Windows.Application.Current.Dispatcher.Invoke(GetMainWindowCore);
            return GetMainWindowCore();
        }
    }

    private static Window? GetMainWindowCore()
    {
        if (System.Windows.Application.Current?.MainWindow != null)
            return System.Windows.Application.Current.MainWindow;
        return null;
    }

    /// <summary>
    /// Null when there is no main window or it is not a MainWindow.
    /// </summary>
    public static MainWindow? GetMainWindow()
    {
        return AppMainWindow as MainWindow;
    }

    public static Priletra.Navigator.Navigator GetNavigator()
    {
        return GetMainWindow()?.Navigator;
    }
    
    /// <summary>
    /// Takes the rights manager from PageFrame.Manager instead of the navigator's PageManager.
    /// </summary>
    public static RightsGuard GetRightsManager()
    {
        return (RightsGuard)Priletra.Navigator.PageFrame.Manager.RightManager;
    }

    /// <summary>
    /// beim Start / Mandantenwechsel
    /// </summary>
    public static void LoadSettings()
    {
        var version = App.Info.Version.ToString();
        try
        {
            switch (Assembly.GetExecutingAssembly().GetCustomAttributes().OfType<AssemblyMetadataAttribute>()
                        .FirstOrDefault(x => x.Key == "VersionType")?.Value)
            {
                case "Pilot":
                    version += " - Vorschauversion";
                    break;
                case "Beta":
                    version += " - Betaversion";
                    break;
                case "Alpha":
                    version += " - Alphaversion";
                    break;
            }
        }
        catch (Exception ex)
        {
        }

        // Saving is allowed only for the version assignment itself and blocked again right after;
        // it is then allowed for good just below.
        if (App.Settings.SoftwareVersion != version)
        {
            App.Settings.PreventSaveSettings = false;
            App.Settings.SoftwareVersion = version;
            App.Settings.PreventSaveSettings = true;
        }

        App.Settings.PreventSaveSettings = false;
        App.UpgradeCommonSettings();
        QlDataContext.EnableAsyncExecution = App.Settings.EnableAsyncExecution2;

        QlDataContext.AllowParallelExecution = App.Settings.AllowParallelExecution2;
        // Stored values below 3 are replaced by 5, e.g. 2 becomes 5 while 3 stays 3.
        if (App.Settings.MaxExecutionAttempts < 3)
            App.Settings.MaxExecutionAttempts = 5;
        QlDataContext.MaxExecutionAttempts = App.Settings.MaxExecutionAttempts;

        // The static proxy settings are copied from the user settings. The password is rebuilt one
        // character at a time into a fresh SecureString from ProxyServerWebSec.
        WebProxy.UseWebProxy = App.Settings.ProxyServerWeb;
        WebProxy.UseAuthentication = App.Settings.ProxyServerWebAuthentication;
        WebProxy.ServerAddress = App.Settings.ProxyServerWebName;
        WebProxy.ServerPort = App.Settings.ProxyServerWebPort;
        WebProxy.Username = App.Settings.ProxyServerWebUser;
        WebProxy.Password = new SecureString();
        HttpClient.DefaultProxy = new WebProxy();
        if (!string.IsNullOrWhiteSpace(App.Settings.ProxyServerWebSec))
            foreach (var c in App.Settings.ProxyServerWebSec.ToCharArray())
                WebProxy.Password.AppendChar(c);
        WebProxyHandler.UserAgent = "Priletra.life/" + App.Settings.SoftwareVersion;
        WebProxyHandler.WebProxy = new WebProxy(App.GetService<Microsoft.Extensions.Logging.ILogger>());
        StaticData.ProductVersion = App.Settings.SoftwareVersion;
        StaticData.Product = "Priletra.life";
        StaticData.Producer = "Example Software GmbH";
        seltania.controlsWPF.ContentTab.AnimationIsEnabled = App.Settings.AnimationsEnabled;
        // A stored minimized state is turned into Normal so the main window does not open
        // minimized.
        if (App.Settings.MainWindowState == WindowState.Minimized)
            App.Settings.MainWindowState = WindowState.Normal;

        DevExpress.Xpf.Core.DXGridDataController.DisableThreadingProblemsDetection = true;
        DevExpress.Xpf.Grid.TreeList.TreeListDataController.DisableThreadingProblemsDetection = true;


        // kein ID-Check mehr (seit DevExp 15.2)
        BarManager.CheckBarItemNames = false;
        // Grid layouts are written back into the settings and saved whenever the grid control asks
        // to persist them.
        GridControl.SaveSettingsDelegate = () =>
        {
            App.Settings.GridAppeareancesLocal = GridControl.SettingsCollectionLocal;
            App.Settings.GridAppeareancesGlobal = GridControl.SettingsCollectionGlobal;
            App.Settings.Save();
        };

        GridCommands.RegisterClassCommandBindings();

        Priletra.renvaren.Settings.EnableHtmlCompression = App.Settings.EnableHtmlCompression;
        // Missing layout collections become empty ones, so the grid never works with null.
        GridControl.SettingsCollectionLocal = App.Settings.GridAppeareancesLocal ?? [];
        GridControl.SettingsCollectionGlobal = App.Settings.GridAppeareancesGlobal ?? [];

        PasswordEdit.PasswordGenerationAction =
            () => PasswordController.GenerateAsync();
    }

    public static void LoadMandantAndUserSettings()
    {
        // Needs a current user; support accounts get the fixed support address, all others their
        // own e-mail.
        Msg.EMail = ActUser.IsSeltaniaSupport ? "support@vendor.example" : ActUser.Email;
    }

    /// <summary>
    /// Takes the screen that contains the window's top-left corner and converts its work area from
    /// device pixels to WPF units. For example, 2560×1400 at a DPI scale of 1.25 gives 2048×1120;
    /// the returned Rect keeps X and Y at 0.
    /// </summary>
    public static Rect GetCurrentScreenWorkArea(this Window window)
    {
        var currentScreen = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int)window.Left, (int)window.Top));
        var dpi = VisualTreeHelper.GetDpi(window);
        return new Rect()
        {
            Width = currentScreen.WorkingArea.Width / dpi.DpiScaleX,
            Height = currentScreen.WorkingArea.Height / dpi.DpiScaleY
        };
    }

    internal static bool IsDBNull(object value)
    {
        return value is DBNull;
    }

    /// <summary>
    /// An ISupportsValidation object decides alone. Otherwise a false IsValid property found by
    /// reflection fails at once. Next, every validation rule on each locally bound property runs
    /// against its current value. Last, the visual children are checked recursively, and only
    /// invalid children that are visible count. Exceptions from the first check are swallowed, and
    /// the later checks then apply.
    /// </summary>
    public static bool IsValid(this DependencyObject Objekt)
    {
        try
        {
            if (Objekt is ISupportsValidation sVld)
                return sVld.AlwaysNotifyIsValid || sVld.IsControlValid;
        }
        catch (Exception) { }

        if (Objekt.GetType().GetProperty("IsValid") != null &&
            !(bool)Objekt.GetType().GetProperty("IsValid").GetValue(Objekt, null))
            return false;

        // Wenn spezielle Prüfungen wie ValidationRule.Validate in XAML existieren

        var localEnum = Objekt.GetLocalValueEnumerator();
        while (localEnum.MoveNext())
        {
            var sLe = localEnum.Current;

            if (BindingOperations.IsDataBound(Objekt, sLe.Property))
            {
                var bBase = BindingOperations.GetBinding(Objekt, sLe.Property);
                if (bBase != null)
                    foreach (var vRule in bBase.ValidationRules)
                    {
                        // The first failing rule marks its binding invalid, so WPF shows the error
                        // on the control, and the check ends.
                        var vRes = vRule.Validate(Objekt.GetValue(sLe.Property), null);
                        if (!vRes.IsValid)
                        {
                            var bndExp = BindingOperations.GetBindingExpression(Objekt, sLe.Property);
                            if (bndExp != null)
                                Validation.MarkInvalid(bndExp, new ValidationError(vRule, bndExp, vRes.ErrorContent, null));
                            return false;
                        }
                    }
            }
        }

        var prop = Objekt.GetType().GetProperty("IsValid");
        var type = prop?.PropertyType;
        if (type == typeof(bool) && !((bool)prop.GetValue(Objekt, null)))
            return false;

        // An invalid child that is hidden does not make the parent invalid.
        for (var i = 0; i != VisualTreeHelper.GetChildrenCount(Objekt); ++i)
        {
            var child = VisualTreeHelper.GetChild(Objekt, i);
            if (!child.IsValid())
            {
                if (child is UIElement elem && elem.IsVisible)
                    return false;
            }
        }

        return true;
    }


    /// <summary>
    /// Bietet dem Page-Objekt oder anderen Objekten die Möglichkeit auf einen relativ beliebigen GlobalEventAusdrucken wie zum Beispiel  Save oder Print
    /// zu reagieren, ohne selbst Events in Page einbauen zu müssen.
    /// 
    /// </summary>
    public delegate void
        GlobalEventEventHandler(PossibleGlobalEvents Eventtype, ref bool ContinueNavigate, object Parameter);

    public static event GlobalEventEventHandler GlobalEvent;

    public enum PossibleGlobalEvents
    {
        Print = 1,
        Schnelldruck,
        PrintPreview,
        Reportdesginer,
        Save,
        Mandant_opened,
        Mandant_closed,
        Wichtige_TNDaten_geändert,
        MitarbeiterDatenChanged,
        CurrentTeilnehmerChanged,
        RefreshPage,
        CurrentAuftragChanged,
        DbContextMustDetectChanges,
        RefreshSpecialDataType,
        OpenMandant,
        ReporthdesginerPreview
    }

    /// <summary>
    /// ContinueNavigate starts as true and is passed by reference, so each subscriber sees changes
    /// made by the ones invoked before it.
    /// </summary>
    public static void FireGlobalEvent(PossibleGlobalEvents EventType, object Parameter = null)
    {
        var continueWithNavigate = true;
        if (GlobalEvent != null)
            GlobalEvent(EventType, ref continueWithNavigate, Parameter);
    }

    public delegate void NavigationToEventEventHandler(Type NewPageType, object[] Params, string Bereich,
        string Title, bool InNewTab);

    public static event NavigationToEventEventHandler NavigationToEvent;

    /// <summary>
    /// Shows the wait cursor while subscribers handle the request synchronously. Bereich falls back
    /// to Title when not given.
    /// </summary>
    public static void NavigateTo(Type NewPageType, object[] Params, string Title, bool InNewTab = false,
        string Bereich = null)
    {
        Mouse.OverrideCursor = Cursors.Wait;
        NavigationToEvent?.Invoke(NewPageType, Params, Bereich ?? Title, Title, InNewTab);
        Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Erstellt einen Umbruch-String mit Titel und gequotetem Namen
    /// </summary>
    public static String GenerateNameWithTitel(NameType Name, bool WithoutNewLine = false)
    {
        // First name and last name are joined and trimmed. A title goes in front on its own line,
        // or separated by a space when WithoutNewLine is set. The salutation is added only when
        // there is neither first name nor title. For example, Titel "Dr.", Vorname "V", Nachname
        // "N" gives "Dr." newline "V N"; Anrede "Herr" with only Nachname "N" gives "Herr N".
        var Namenskette = string.Empty;
        if (!string.IsNullOrEmpty(Name.Vorname)) Namenskette = Name.Vorname;
        if (!string.IsNullOrEmpty(Name.Nachname))
        {
            Namenskette = Namenskette + " " + Name.Nachname;
            Namenskette = Namenskette.Trim();
        }

        if (!string.IsNullOrEmpty(Name.Titel))
            Namenskette = Name.Titel + (WithoutNewLine ? " " : Environment.NewLine) + Namenskette;

        if (string.IsNullOrEmpty(Name.Vorname) || Name.Vorname.Trim() == string.Empty)
            if (string.IsNullOrEmpty(Name.Titel) || Name.Titel.Trim() == string.Empty)
                if (!string.IsNullOrEmpty(Name.Anrede))
                    Namenskette = (Name.Anrede + " " + Namenskette).Trim();
        return Namenskette;
    }

    /// <summary>
    /// Erstellt einen Umbruch-String mit Titel und gequotetem Namen
    /// </summary>
    public static String GenerateAddressName(FirmenBase Debitor)
    {
        // Each non-empty company line and then the one-line person name are joined with newlines
        // through ConcatString.
        var Namenskette = string.Empty;
        if (!string.IsNullOrEmpty(Debitor.Firmenname.Name1))
            Namenskette = Namenskette.ConcatString(Debitor.Firmenname.Name1, Environment.NewLine);
        if (!string.IsNullOrEmpty(Debitor.Firmenname.Name2))
            Namenskette = Namenskette.ConcatString(Debitor.Firmenname.Name2, Environment.NewLine);
        Namenskette = Namenskette.ConcatString(GenerateNameWithTitel(Debitor.Name, true), Environment.NewLine);

        return Namenskette;
    }

    /// <summary>
    /// Füllt eine ComboBox für die Anzeigenameauswahl
    /// </summary>
    /// <param name="comboBox"></param>
    /// <param name="Address"></param>
    public static void PopulateAnzeigenameCombo(ref ComboBoxEdit comboBox, FirmenBase? Address)
    {
        // The combo is emptied first; a null address leaves it empty.
        comboBox.Items.Clear();
        if (Address != null)
        {
            // Entries that start with the company name are added only when Name1 is set. Title is
            // preferred over first name, which is preferred over salutation, in the bracketed
            // person part.
            if (!string.IsNullOrEmpty(Address.Firmenname.Name1))
            {
                comboBox.Items.Add(Address.Firmenname.Name1);
                if (!string.IsNullOrEmpty(Address.Firmenname.Name2))
                    comboBox.Items.Add(Address.Firmenname.Name1 + " " + Address.Firmenname.Name2);

                if (!string.IsNullOrEmpty(Address.Name.Nachname))
                {
                    if (!string.IsNullOrEmpty(Address.Name.Titel))
                        comboBox.Items.Add(Address.Firmenname.Name1 + " (" + Address.Name.Titel + " " +
                                           Address.Name.Nachname + ")");
                    else if (!string.IsNullOrEmpty(Address.Name.Vorname))
                        comboBox.Items.Add(Address.Firmenname.Name1 + " (" + Address.Name.Vorname + " " +
                                           Address.Name.Nachname + ")");
                    else if (!string.IsNullOrEmpty(Address.Name.Anrede))
                        comboBox.Items.Add(Address.Firmenname.Name1 + " (" + Address.Name.Anrede + " " +
                                           Address.Name.Nachname + ")");
                }
            }

            // One "last name, …" entry is added whenever a last name exists. It includes both
            // first name and title when both are set.
            if (!string.IsNullOrEmpty(Address.Name.Nachname))
            {
                if (!string.IsNullOrEmpty(Address.Name.Titel) & !string.IsNullOrEmpty(Address.Name.Vorname))
                    comboBox.Items.Add(Address.Name.Nachname + ", " + Address.Name.Vorname + " (" + Address.Name.Titel +
                                       ")");
                else if (!string.IsNullOrEmpty(Address.Name.Titel))
                    comboBox.Items.Add(Address.Name.Nachname + ", " + Address.Name.Titel);
                else if (!string.IsNullOrEmpty(Address.Name.Vorname))
                    comboBox.Items.Add(Address.Name.Nachname + ", " + Address.Name.Vorname);
                else
                    comboBox.Items.Add(Address.Name.Nachname);
            }
        }
    }

    public static int GetIdFromAnonymousType(object Obj)
    {
        try
        {
            // Returns -1 for null, a missing ID property, or any failure, including an ID that is
            // not an int, since unboxing a long to int throws.
            if (Obj == null) return -1;
            var pInfo = Obj.GetType().GetProperty("ID");
            if (pInfo == null) return -1;
            return (int)pInfo.GetValue(Obj, null);
        }
        catch (Exception ex)
        {
            return -1;
        }
    }

    /// <summary>
    /// Unlike GetIdFromAnonymousType this throws instead of returning -1, and Convert.ToInt64
    /// accepts any numeric ID type.
    /// </summary>
    public static long GetIdFromAnonymousTypeLong(object Obj)
    {
        if (Obj == null) throw new ArgumentNullException();
        var pInfo = Obj.GetType().GetProperty("ID");
        if (pInfo == null) throw new InvalidOperationException("DataObject must have a property named 'ID'");
        return Convert.ToInt64(pInfo.GetValue(Obj, null));
    }


    /// <summary>
    /// Enabled only for a string or Uri parameter. Running it replaces the {HelpUrl} placeholder
    /// and hands the address to the shell, so the registered default handler opens it.
    /// </summary>
    public static RelayCommand NavigateExternLinkCommand = new(NavigateExternLinkCommandExecuted,
        NavigateExternLinkCommandCanExecute);

    private static void NavigateExternLinkCommandExecuted(object Parameter)
    {
        var ParameterUri = Parameter as Uri;
        var url = ParameterUri != null
            ? ProcessLinkParameter(ParameterUri)
            : Parameter switch
            {
                string ParameterString => ProcessLinkParameter(ParameterString),
                null => throw new ArgumentException("Cannot navigate without an address."),
                _ => ProcessLinkParameter(Parameter.ToString()!)
            };

        var processInfo = new ProcessStartInfo(url) { UseShellExecute = true };
        Process.Start(processInfo);
    }

    private static string ProcessLinkParameter(Uri uri)
    {
        return ProcessLinkParameter(uri.AbsoluteUri);
    }

    private static string ProcessLinkParameter(string url)
    {
        // The placeholder is matched without regard to case and replaced by the absolute help URI.
        return url.Replace("{HelpUrl}", BrowserPage.HelpURI.AbsoluteUri, StringComparison.CurrentCultureIgnoreCase);
    }

    private static bool NavigateExternLinkCommandCanExecute(object Parameter)
    {
        return Parameter is string or Uri;
    }

    #region Rechtschreibprüfung

    /// <summary>
    /// Copies the spell-check switches and options from the settings. It installs a callback that
    /// writes changed options back and re-applies them to the text and rich-text editors.
    /// </summary>
    internal static void InitializeSpellChecking()
    {
        //initialize spell checking
        SpellCheckerHelper.IsSpellCheckingAllowed = App.Settings.SpellcheckingEnabled;
        SpellCheckerHelper.IsSpellCheckingAsYouType = App.Settings.SpellcheckingAsYouType;
        SpellCheckerHelper.SpellcheckingOptions = App.Settings.SpellcheckingOptions;
        SpellCheckerHelper.SpellcheckerApplyOptions = _ =>
        {
            App.Settings.SpellcheckingOptions = SpellCheckerHelper.SpellcheckingOptions;
            TextEdit.ApplySpellcheckingOptions();
            AdvancedRichEditControl.ApplySpellcheckingOptions();
        };
    }

    #endregion

    public static PersonOperations TeilnehmerOperations = new();

    /// <summary>
    /// Fixed list of fifteen documentation-type attributes, resolved once when the class is
    /// initialized.
    /// </summary>
    public static readonly IEnumerable<DokuTypAttribute> ListSubClassEntryBaseTypes = new[]
    {
        DokuTypAttribute.GetAttribute(DokuTyp.EintraegeAusbildungsdoku),
        DokuTypAttribute.GetAttribute(DokuTyp.EintraegeVerlaufsErfolgskontrolle),
        DokuTypAttribute.GetAttribute(DokuTyp.EintraegeSozpaedBetreuung),
        DokuTypAttribute.GetAttribute(DokuTyp.EintraegeGespraechsnotizen),
        DokuTypAttribute.GetAttribute(DokuTyp.EintraegeNotizen),
        DokuTypAttribute.GetAttribute(DokuTyp.Pruefungsergebnisse),
        DokuTypAttribute.GetAttribute(DokuTyp.Feinziele),
        DokuTypAttribute.GetAttribute(DokuTyp.Praktika),
        DokuTypAttribute.GetAttribute(DokuTyp.KontakteGesprächsnotizen),
        DokuTypAttribute.GetAttribute(DokuTyp.MassnahmeplanungTnSchritte),
        DokuTypAttribute.GetAttribute(DokuTyp.Testergebnisse),
        DokuTypAttribute.GetAttribute(DokuTyp.MassnahmeplanungTn),
        DokuTypAttribute.GetAttribute(DokuTyp.Unterrichtsdurchführung),
        DokuTypAttribute.GetAttribute(DokuTyp.Zeugnisse),
        DokuTypAttribute.GetAttribute(DokuTyp.ZeugnisseEintraege),
    };
}
