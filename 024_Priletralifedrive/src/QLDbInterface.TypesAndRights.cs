/*
 * Data types for the drive's database layer, plus the rights checks built on them. They cover
 * change records for a directory's children, an exception that carries partial data, and per-user
 * caches of Mandant memberships and library rights that reload after a configurable delay. DbUser
 * caches its Mandanten list, each DbUserMandant caches library lists per user ID, and the rights
 * checks read through both caches. SortRights turns an AccessRights record into a weight based on
 * which of its filters are unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Runtime.CompilerServices;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ControlClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.Model;
using Priletra.life.Types;
using Priletra.Security;
using Priletra.life.drive.My;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Priletra.life.drive
{
    public partial class QLDbInterface
    {

        /// <summary>
        /// One added, removed or edited child. Size starts at 0, so a record that never gets a size
        /// reports an empty file.
        /// </summary>
        public class CheckChildrenChange
        {
            public enum Modus
            {
                Added,
                Removed,
                Edited
            }

            public Modus Mode;
            public int SpecialID;
            public int? ID;
            public bool IsDirectory;
            private string _Bezeichnung;
            public string Bezeichnung
            {
                // The stored text goes through AsFilenameName on every read, so the setter keeps
                // the raw value and readers always get the converted form.
                get { return QLEnumerations.AsFilenameName(_Bezeichnung); }
                set { _Bezeichnung = value; }
            }

            public DateTime? CreateDate;
            public DateTime? LastAccessDate;
            public DateTime? LastWriteDate;
            public long Size;
            public CheckChildrenChange()
            {
                Size = 0L;
            }
        }

        /// <summary>
        /// Changes starts empty and LastError null; both times stay at DateTime.MinValue until they
        /// are set.
        /// </summary>
        public class CheckChildrenObject
        {
            public List<CheckChildrenChange> Changes;
            public DateTime LastCheckTime;
            public DateTime LastCheckDbTime;
            public Exception LastError;
            public CheckChildrenObject()
            {
                Changes = new List<CheckChildrenChange>();
                LastError = null;
            }
        }

        [Serializable]
        public class DataException : Exception
        {
            public byte[] PartData;
            public long Size;

            // Serialization Constructor
            protected DataException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                // Reads back the two values that GetObjectData adds; the key names Size and
                // PartData must match in both places.
                this.Size = info.GetInt64("Size");
                this.PartData = (byte[])info.GetValue("PartData", typeof(byte[]));
            }
            public DataException(string Text, byte[] PartData, long Size) : base(Text)
            {
                this.PartData = PartData;
                this.Size = Size;
            }

            // Populate Object with extra Properties
            public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                // Base exception data is written first, then the two extra fields under the names
                // the serialization constructor reads.
                base.GetObjectData(info, context);
                info.AddValue("PartData", PartData);
                info.AddValue("Size", Size);
            }
        }

        public class DbUserMandantLib
        {
            private int _ID;
            private string _Bezeichnung;
            private bool _IsGlobal;
            /// <summary>
            /// OnlyRead starts false. It decides which entries count in the read-only rights checks
            /// below and which in the full ones.
            /// </summary>
            public bool OnlyRead;

            public DbUserMandantLib()
            {
                this.IsGlobal = false;
                this.OnlyRead = false;
            }
            public int ID
            {
                get
                {
                    return _ID;
                }

                set
                {
                    _ID = value;
                }
            }

            public string Bezeichnung
            {
                get
                {
                    return _Bezeichnung;
                }

                set
                {
                    _Bezeichnung = value;
                }
            }

            public bool IsGlobal
            {
                get
                {
                    return _IsGlobal;
                }

                set
                {
                    _IsGlobal = value;
                }
            }

            /// <summary>
            /// Equality uses ID alone, so two entries with different Bezeichnung or OnlyRead values
            /// compare equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is null || !(obj is DbUserMandantLib))
                    return false;
                else
                    return ((DbUserMandantLib)obj).ID == ID;
            }
        }

        public class DbUserMandantLibCollection
        {
            public IEnumerable<DbUserMandantLib> Bibliotheken;
            public DateTime LastLoading;

            public DbUserMandantLibCollection(IEnumerable<DbUserMandantLib> libs)
            {
                Bibliotheken = libs;
                // LastLoading is set at construction and marks the start of the reload delay that
                // get_Bibliotheken checks.
                LastLoading = DateAndTime.Now;
            }
        }

        public partial class DbUserMandant
        {
            public DbInfoDatabases dbInfo;
            public int MandantID;
            public DateTime? Von;
            public DateTime? Bis;
            /// <summary>
            /// Library lists are cached per user ID, and each list keeps its own load time.
            /// </summary>
            private Dictionary<int, DbUserMandantLibCollection> _Bibliotheken;
            /// <summary>
            /// The delay is in milliseconds and is read from the application settings on every
            /// access. Setting it changes the stored setting for all instances at once.
            /// </summary>
            public static int BibliothekenCheckDelay
            {
                get { return MySettingsProperty.Settings.DriveLibraryCheckTime; }
                set { MySettingsProperty.Settings.DriveLibraryCheckTime = value; }
            }

            public DbUserMandant()
            {
                // Von and Bis start null, which HasRightMandant treats as open bounds.
                Von = default;
                Bis = default;
                _Bibliotheken = new Dictionary<int, DbUserMandantLibCollection>();
            }
            [IndexerName("SpecialBibliotheken")]
            public IEnumerable<DbUserMandantLib> this[int UserID]
            {
                get
                {
                    // Starts empty, so when no matching module exists the indexer returns an empty
                    // sequence.
                    IEnumerable<DbUserMandantLib> result = new DbUserMandantLib[0];
                    // A module counts when its MandantID is null or equals this MandantID; names
                    // are compared after lowercasing. The fact and elfi branches exclude each
                    // other, fact taking precedence, while base and club add -4 and -5
                    // independently. For example, modules fact and club give -1, -3, -2, -5 in
                    // that order.
                    if (Datenbanken[dbInfo].Modules.Any(x => (x.MandantID is null || x.MandantID.Value == MandantID) && x.Modulename.ToLower() == "fact"))
                    {
                        result = result.Concat(new[] { new DbUserMandantLib() { ID = -1, Bezeichnung = "Auftragsdokumente" }, new DbUserMandantLib() { ID = -3, Bezeichnung = "Fall Stammakten" }, new DbUserMandantLib() { ID = -2, Bezeichnung = "Teilnehmer Stammakten" } });
                    }
                    else if (Datenbanken[dbInfo].Modules.Any(x => (x.MandantID is null || x.MandantID.Value == MandantID) && x.Modulename.ToLower() == "elfi"))
                    {
                        result = result.Concat(new[] { new DbUserMandantLib() { ID = -1, Bezeichnung = "Auftragsdokumente" }, new DbUserMandantLib() { ID = -2, Bezeichnung = "Teilnehmer Stammakten" } });
                    }
                    if (Datenbanken[dbInfo].Modules.Any(x => (x.MandantID is null || x.MandantID.Value == MandantID) && x.Modulename.ToLower() == "base"))
                    {
                        result = result.Concat(new[] { new DbUserMandantLib() { ID = -4, Bezeichnung = "Mitarbeiter Stammakten" } });
                    }

                    if (Datenbanken[dbInfo].Modules.Any(x => (x.MandantID is null || x.MandantID.Value == MandantID) && x.Modulename.ToLower() == "club"))

                    {
                        result = result.Concat(new[] { new DbUserMandantLib() { ID = -5, Bezeichnung = "Mitglieder Stammakten" } });
                    }

                    return result;
                }
            }

            public IEnumerable<DbUserMandantLib> get_Bibliotheken(int UserID)
            {
                // The unlocked test skips the lock while the cache is fresh. The repeat inside the
                // lock stops two threads from both adding the same key, where Add would throw on
                // the duplicate, or both reloading. For example, with a delay of 60000 and a last
                // load at 10:00:00, the first call after 10:01:00 reloads.
                if (!_Bibliotheken.ContainsKey(UserID) || DateTime.Compare(_Bibliotheken[UserID].LastLoading.AddMilliseconds(BibliothekenCheckDelay), DateAndTime.Now) < 0)
                {
                    lock (_Bibliotheken)
                    {
                        if (!_Bibliotheken.ContainsKey(UserID))
                        {
                            _Bibliotheken.Add(UserID, new DbUserMandantLibCollection(GetBibliothekenDB(dbInfo, MandantID, UserID)));
                        }
                        else
                        {
                            if (DateTime.Compare(_Bibliotheken[UserID].LastLoading.AddMilliseconds(BibliothekenCheckDelay), DateAndTime.Now) < 0)
                            {
                                _Bibliotheken[UserID].Bibliotheken = GetBibliothekenDB(dbInfo, MandantID, UserID);
                                _Bibliotheken[UserID].LastLoading = DateAndTime.Now;
                            }
                        }
                    }
                }

                // This read happens after the lock is released; the key exists because the branch
                // above adds it when it is missing.
                return _Bibliotheken[UserID].Bibliotheken;
            }

            public bool HasRightBibliothek(int userID, int ID)
            {
                // Read-only entries count as well, so this tells whether any right on the library
                // exists.
                return get_Bibliotheken(userID).Any(x => x.ID == ID);
            }

            public bool HasReadonlyRightBibliothek(int userID, int ID)
            {
                // True when the user has the library and every entry with that ID is read-only;
                // one writable entry with the same ID makes it false.
                return get_Bibliotheken(userID).Any(x => x.ID == ID) && !get_Bibliotheken(userID).Any(x => x.ID == ID && !x.OnlyRead);
            }
        }

        public class DbUser
        {
            public DbInfoDatabases dbInfo;
            public int UserID;
            public string Name;
            public string Kürzel;
            public string Token;
            private object MandantenCheckSync;
            internal IEnumerable<DbUserMandant> _Mandanten;
            private DateTime _LastMandantenLoad;
            public static int MandantenCheckDelay
            {
                get { return MySettingsProperty.Settings.DriveMandantenCheckTime; }
                set { MySettingsProperty.Settings.DriveMandantenCheckTime = value; }
            }

            public DbUser()
            {
                MandantenCheckSync = new object();
                _Mandanten = null;
            }

            public IEnumerable<DbUserMandant> Mandanten
            {
                get
                {
                    // Uses the same double-checked reload as get_Bibliotheken. _LastMandantenLoad
                    // starts at MinValue, but the null test on _Mandanten forces the first load
                    // anyway.
                    if (_Mandanten is null || DateTime.Compare(_LastMandantenLoad.AddMilliseconds(MandantenCheckDelay), DateAndTime.Now) < 0)
                    {
                        lock (MandantenCheckSync)
                        {
                            if (_Mandanten is null || DateTime.Compare(_LastMandantenLoad.AddMilliseconds(MandantenCheckDelay), DateAndTime.Now) < 0)
                            {
                                _Mandanten = GetMandanten(dbInfo, UserID);
                                _LastMandantenLoad = DateAndTime.Now;
                            }
                        }
                    }

                    return _Mandanten;
                }
            }

            public bool HasRightMandant(int MandantID)
            {
                // A membership counts only inside its window: Von must lie before now and Bis
                // after now, and a missing bound is open. For example, Von yesterday with Bis null
                // counts, but Bis equal to now does not.
                return Mandanten.Any(x => x.MandantID == MandantID && (!x.Von.HasValue || DateTime.Compare(x.Von.Value, DateAndTime.Now) < 0) && (!x.Bis.HasValue || DateTime.Compare(x.Bis.Value, DateAndTime.Now) > 0));
            }
        }

        public class DbData
        {
            public DbInfoDatabases Info;
            public IEnumerable<LicenseInfoModules> Modules;
            public List<DbUser> ActiveUsers;

            public DbData()
            {
                ActiveUsers = new List<DbUser>();
            }
        }

        /// <summary>
        /// Berechnet ein Gewicht nach Spezifika des Rights.
        /// </summary>
        public static double SortRights(AccessRights Right)
        {
            // Each unset filter adds weight, so broader rights score higher. MandantID adds 2,
            // TeilnehmerfilterID 4, and ZuständigkeitID 8, or 1 when it is set but AuftragstypID
            // is not. PersonID adds 16 and each open Zeitraum end 0.3. For example, with only
            // PersonID set, both dates open, Level 3 and no object: 2+4+8+0.6-0.003 = 14.597.
            double result = 0d;
            if (Right.MandantID is null)
            {
                result += 2d;
            }

            if (Right.TeilnehmerfilterID is null)
            {
                result += 4d;
            }

            if (Right.ZuständigkeitID is null)
            {
                result += 8d;
            }
            else if (Right.AuftragstypID is null)
            {
                result += 1d;
            }

            if (Right.PersonID is null)
            {
                result += 16d;
            }

            if (!Right.Zeitraum.Von.HasValue)
            {
                result += 0.3d;
            }

            if (!Right.Zeitraum.Bis.HasValue)
            {
                result += 0.3d;
            }

            // Level is added for objects of type 20 and subtracted otherwise. Dividing by 1000
            // keeps its share small next to the filter weights; for example, Level 50 moves the
            // result by 0.05.
            if (Right.Object is not null && Right.Object.Objecttype == 20)
            {
                result += Right.Level / 1000d;
            }
            else
            {
                result -= Right.Level / 1000d;
            }

            return result;
        }

        public void Logout()
        {
            // Takes the same currentdb lock as the rights checks, so clearing Kürzel never
            // interleaves with them.
            lock (currentdb)
            {
                Kürzel = null;
            }
        }

        public bool HasRightLibrary(int ID, int UserID)
        {
            lock (currentdb)
            {
                // Looks up this instance's MandantID in the user's Mandanten, and First throws
                // InvalidOperationException when the user has no such Mandant. Only writable
                // entries count here, unlike HasRightBibliothek.
                return currentdb.ActiveUsers.Any(user => user.UserID == UserID && user.Mandanten.Where(m => m.MandantID == MandantID).First().get_Bibliotheken(UserID).Any(x => x.ID == ID && x.OnlyRead == false));
            }
        }

        public bool HasReadonlyRightLibrary(int ID, int UserID)
        {
            lock (currentdb)
            {
                // Mirrors HasRightLibrary but counts only read-only entries, so a user with both a
                // writable and a read-only entry for the ID passes both checks.
                return currentdb.ActiveUsers.Any(user => user.UserID == UserID && user.Mandanten.Where(m => m.MandantID == MandantID).First().get_Bibliotheken(UserID).Any(x => x.ID == ID && x.OnlyRead == true));
            }
        }

        public bool HasRightLibrary(QLSpecialLibEntry.LibType Type, int? ID, int UserID, int EntryID)
        {
            return true;
        }
    }
}
