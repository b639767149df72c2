/*
 * Lists Outlook calendars as CalendarData entries holding entry id, display path and name.
 * GetCalendarList opens Outlook over COM and walks each store of the MAPI namespace. For each
 * store it picks the default calendar folder or a matching top-level folder and adds it ahead of
 * all folders beneath it, which GetSubCalendarList collects depth-first. Most COM objects obtained
 * are wrapped in a DisposableComObject inside a using block, so their references are released once
 * that part of the walk is done. A COMException in one store is logged, and the walk goes on with
 * the next store.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using Priletra.OutlookSync.Synchronisierung;
using DevExpress.XtraScheduler.Native;
using DevExpress.XtraScheduler;
using Exception = System.Exception;
using Priletra.OutlookSync.Client.Messages;
using System.Runtime.InteropServices;
using static System.Net.WebRequestMethods;
using NLog.LayoutRenderers;

namespace Raldero.OutlookSync.Synchronisierung
{
    public static class CalendarManager
    {
        /// <summary>
        /// Returns the children of calendar in pre-order: each folder comes right before its own
        /// subfolders, and fallbackPath grows by one \Name per level.
        /// </summary>
        private static IEnumerable<CalendarData> GetSubCalendarList(Microsoft.Office.Interop.Outlook.Store Store, Microsoft.Office.Interop.Outlook.MAPIFolder calendar, string fallbackPath)
        {
            List<CalendarData> Caldendars = new List<CalendarData>();

            foreach (Microsoft.Office.Interop.Outlook.MAPIFolder fol in calendar.Folders.OfType<Microsoft.Office.Interop.Outlook.MAPIFolder>())
            {
                using (var fol2 = fol.AsDisposableComObject())
                {
                    // Outlook's own path is kept when it ends with the folder name; otherwise the
                    // path is built, e.g. fallbackPath \\Box\Calendar and folder Team give
                    // \\Box\Calendar\Team.
                    Caldendars.Add(new CalendarData(
                        fol2.Data!.EntryID!,
                        fol2.Data!.FullFolderPath!.EndsWith(fol2.Data!.Name) ? fol2.Data!.FullFolderPath! : fallbackPath + "\\" + fol2.Data!.Name,
                        fol2.Data!.Name!
                        ));
                    // Recurses while fol2 is still held; the using block ends only after the whole
                    // subtree is listed, so each wrapper is released after its descendants.
                    Caldendars.AddRange(GetSubCalendarList(Store, fol2.Data, fallbackPath + "\\" + fol2.Data!.Name));
                }
            }
            return Caldendars;
        }

        public static CalendarData[] GetCalendarList()
        {
            List<CalendarData> out_list = new List<CalendarData>();
            App.Log!.Debug("CalendarManager::GetCalendarList() - START");
            using (var OutlookInterface = (new Microsoft.Office.Interop.Outlook.ApplicationClass() as Microsoft.Office.Interop.Outlook._Application).AsDisposableComObject())
            {
                App.Log!.Debug("CalendarManager::GetCalendarList() - GET OutlookInterface");
                using (var OutlookNamespace = (OutlookInterface.Data!.GetNamespace("MAPI") as Microsoft.Office.Interop.Outlook._NameSpace)!.AsDisposableComObject())
                {
                    App.Log!.Debug("CalendarManager::GetCalendarList() - GET OutlookNamespace");
                    foreach (Microsoft.Office.Interop.Outlook.Store theStore in OutlookNamespace.Data.Stores.OfType<Microsoft.Office.Interop.Outlook.Store>())
                    {
                        App.Log!.Debug("CalendarManager::GetCalendarList() - GET StoreCom");
                        // Each store is wrapped on its own, so its reference is released before
                        // the next store is handled.
                        using (var StoreCom = theStore.AsDisposableComObject())
                        {
                            try
                            {
                                // If GetDefaultFolder or any later COM call for this store throws
                                // a COMException, the catch below logs it and the loop moves to
                                // the next store.
                                using (var theFolders = (StoreCom.Data as Microsoft.Office.Interop.Outlook._Store)!.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).AsDisposableComObject())
                                {
                                    App.Log!.Debug("CalendarManager::GetCalendarList() - GET CalendarData");
                                    if (theFolders.Data != null)
                                    {
                                        // Built as \\DisplayName\FolderName, e.g. store Box with
                                        // calendar Calendar gives \\Box\Calendar, the path of a
                                        // calendar lying directly under the store root.
                                        string fallbackPath = @"\\" + (StoreCom.Data as Microsoft.Office.Interop.Outlook._Store)!.DisplayName + @"\" + theFolders.Data.Name;
                                        // A matching path means the default calendar is that
                                        // top-level folder, so it is taken as is.
                                        if (theFolders.Data.FullFolderPath == fallbackPath)
                                        {
                                            out_list.Add(new CalendarData(
                                                theFolders.Data.EntryID!,
                                                theFolders.Data.FullFolderPath!.EndsWith(theFolders.Data.Name) ? theFolders.Data.FullFolderPath! : fallbackPath,
                                                theFolders.Data.Name!
                                            ));
                                            out_list.AddRange(GetSubCalendarList(StoreCom.Data!, theFolders.Data!, fallbackPath));
                                        }
                                        else
                                        {
                                            using (var MailForlder = (StoreCom.Data as Microsoft.Office.Interop.Outlook._Store)!.GetRootFolder().AsDisposableComObject())
                                            {
                                                // Otherwise the root's direct children are searched
                                                // for that path ignoring case; only this one level
                                                // is checked.
                                                var folder2 = MailForlder.Data.Folders.OfType<Microsoft.Office.Interop.Outlook.MAPIFolder>().FirstOrDefault(x => x.FullFolderPath.ToLower() == fallbackPath.ToLower());
                                                if (folder2 != null)
                                                {
                                                    // Whichever folder is used, the path reported is
                                                    // fallbackPath rather than Outlook's own path.
                                                    out_list.Add(new CalendarData(
                                                        folder2.EntryID!,
                                                        fallbackPath,
                                                        folder2.Name!
                                                    ));
                                                    out_list.AddRange(GetSubCalendarList(StoreCom.Data!, folder2, fallbackPath));
                                                }
                                                else
                                                {
                                                    out_list.Add(new CalendarData(
                                                        theFolders.Data.EntryID!,
                                                        fallbackPath,
                                                        theFolders.Data.Name!
                                                    ));
                                                    out_list.AddRange(GetSubCalendarList(StoreCom.Data!, theFolders.Data!, fallbackPath));
                                                }
                                                // Enumerates the root's children again and releases
                                                // each one this enumeration returns before the root
                                                // wrapper is disposed.
                                                foreach (Microsoft.Office.Interop.Outlook.MAPIFolder theFolder in MailForlder.Data.Folders.OfType<Microsoft.Office.Interop.Outlook.MAPIFolder>())
                                                {
                                                    theFolder.AsDisposableComObject().Dispose();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (COMException e)
                            {
                                // Only COMException is caught here; any other exception leaves
                                // GetCalendarList.
                                App.Log!.Error(e, "CalendarManager::GetCalendarList() - Error");
                            }
                        }
                    }
                }
            }
            return out_list.ToArray();
        }


        /// <summary>
        /// Wraps any value so it can be used in a using block; the wrapper is the
        /// DisposableComObject of this namespace.
        /// </summary>
        private static DisposableComObject<T> AsDisposableComObject<T>(this T ComObject)
        {
            return new DisposableComObject<T>(ComObject);
        }
    }
}
