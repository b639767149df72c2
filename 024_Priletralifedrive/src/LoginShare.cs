/*
 * Serves the GetLogins pipe request of the InterCom login-share service by reporting which users
 * are logged in through the mandant entries of MainWindow.Singelton.ViewModel.Mandanten. The
 * client sends separate pipe messages, and the handler reads them in this order: session ID,
 * database name, optional mandant ID and, for any version other than 1.0, an optional user ID. It
 * filters the mandant entries by these values and writes back one XML-serialized LoginList or
 * LoginList11. If the session ID does not equal APIFunctions.SessionID, the reply is still sent
 * but holds an empty list. The class is reached through the lazily created Instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.sdk.DataAccess.Models.Drive.Out;
using Priletra.sdk.DataAccess.Services.Drive;
using Raldero.InterCom.Code.ProxyParser;
using ManagedXmlSerializer = Priletra.common.ManagedXmlSerializer;

using Priletra.life.drive.Properties;
using Raldero.InterCom.Client;
using Raldero.InterCom;
using Priletra.sdk.DataAccess.Models.Shared;
using Priletra.sdk.DataAccess.Models.Drive.In;
using Priletra.sdk.DataAccess.Models.Priletra.life.Models;
using Priletra.sdk.DataAccess.Models.Common;
using Raldero.InterCom.Server;
using Microsoft.VisualBasic.CompilerServices;
using System.Diagnostics;
using System.Net.NetworkInformation;

namespace Priletra.life.drive
{
    public class LoginShare : Raldero.InterCom.Server.ServerBase
    {
        private string _ServiceName = "Priletra.drive TShare";

        public override string ServiceName
        {
            get
            {
                return _ServiceName;
            }
        }

        private string _ServiceVersion = "1.1";

        public override string ServiceVersion
        {
            get
            {
                return _ServiceVersion;
            }
        }


        /// <summary>
        /// Created on the first read of Instance and reused after that; being public, it can also
        /// be assigned directly.
        /// </summary>
        public static LoginShare Singelton;

        public static LoginShare Instance
        {
            get
            {
                if (Singelton == null)
                {
                    Singelton = new LoginShare();
                }
                return Singelton;
            }
        }

        /// <summary>
        /// Private, so callers get the object only through Instance; ServerBase receives the ID
        /// defined on the client-side LoginShare type.
        /// </summary>
        private LoginShare() : base(Raldero.InterCom.Client.LoginShare.ID)
        {
                    
        }

        /// <summary>
        /// Version picks the request layout: exactly "1.0" uses three messages and LoginList, while
        /// any other value, including null, falls to the default branch.
        /// </summary>
        [Raldero.InterCom.PipeAction("GetLogins")]
        private void GetLogins(ComProxy Pipe,string Version)
        {
            switch (Version)
            {
                
                case "1.0":
                    {
                        // Messages must be read in the order the client writes them. uint.Parse
                        // throws on non-numeric or negative text, and then no reply is written.
                        var SessionID = uint.Parse(Pipe.ReadMessage());
                        var DataBase = Pipe.ReadMessage();
                        var _mID = Pipe.ReadMessage();
                        // A blank or whitespace mandant ID means no mandant filter; "12" keeps
                        // only entries whose MandantId is 12.
                        int? MandantID = !string.IsNullOrWhiteSpace(_mID) ? int.Parse(_mID) : null;
                        var LL = new Raldero.InterCom.Client.LoginShare.LoginList();
                        // On a session mismatch the list stays empty but is still serialized and
                        // sent, so the client gets exactly one reply.
                        if (SessionID == APIFunctions.SessionID)
                        {
                            
                            // Here a database name is required; both sides are trimmed and
                            // lower-cased, so " Main " matches "main". Grouping by user ID and
                            // keeping the first of each group lists a user logged in under several
                            // mandants only once.
                            var Logins = MainWindow.Singelton.ViewModel.Mandanten
                            .Where(x => 
                            x.IsLoggedIn 
                            && x.dbAccess is not null 
                            && x.dbAccess.IsLoggedIn().OK 
                            && x.DbInfo.Databasename.Trim().ToLower() == DataBase.Trim().ToLower()
                            && x.userID.HasValue
                            && (!MandantID.HasValue || MandantID.Value == x.MandantId)
                            )
                            .Select(x => new Raldero.InterCom.Client.LoginShare.LoginData() { ID = x.userID.Value, Username = x.UserName, Quelle = "Priletra.drive" }).GroupBy(x => x.ID).Select(x => x.First()).ToArray();
                            LL.Data.AddRange(Logins);
                        }
                        
                        

                        // The whole list goes out as a single XML message built with the
                        // serializer for LoginList.
                        var SW = new StringWriter();
                        ManagedXmlSerializer.ManagedFromType(typeof(Raldero.InterCom.Client.LoginShare.LoginList)).Serialize(SW, LL);

                        Pipe.WriteMessage(SW.GetStringBuilder().ToString());

                        break;
                    }
                default:
                    {
                        var SessionID = uint.Parse(Pipe.ReadMessage());
                        var DataBase = Pipe.ReadMessage();
                        var _mID = Pipe.ReadMessage();
                        // This layout adds a fourth message, the user ID; blank or whitespace
                        // means any user.
                        var _sID = Pipe.ReadMessage();

                        int? MandantID = !string.IsNullOrWhiteSpace(_mID) ? int.Parse(_mID) : null;
                        int? UserID = !string.IsNullOrWhiteSpace(_sID) ? int.Parse(_sID) : null;

                        var LL = new Raldero.InterCom.Client.LoginShare.LoginList11();
                        if (SessionID == APIFunctions.SessionID)
                        {

                            // Null-conditional access yields null instead of throwing when the
                            // window, view model or list is absent, which is why Logins is checked
                            // for null below. A blank database name matches every database here.
                            var Logins = MainWindow.Singelton
                            ?.ViewModel
                            ?.Mandanten
                            ?.Where(x =>
                            x.IsLoggedIn
                            && x.dbAccess is not null
                            && x.dbAccess.IsLoggedIn().OK
                            && (string.IsNullOrWhiteSpace(DataBase) || x.DbInfo.Databasename.Trim().ToLower() == DataBase.Trim().ToLower())
                            && x.userID.HasValue
                            && (!UserID.HasValue || UserID.Value == x.userID.Value)
                            && (!MandantID.HasValue || MandantID.Value == x.MandantId)
                            )
                            .ToArray();
                            
                            // If even one match has no MandantName, names are looked up for every
                            // match from that login's own dbAccess. Single needs exactly one
                            // mandant with a matching ID and throws otherwise.
                            if (Logins is not null && Logins.Any(x => x.MandantName is null))
                            {
                                foreach (var l in Logins)
                                {
                                    l.MandantName = l.dbAccess
                                    .GetMandanten().Single(x=>x.ID.Value == l.MandantId)
                                    .Name;
                                }
                            }

                            // Each match becomes a LoginData11 carrying mandant, database and
                            // token details. DbName falls back to DbInfo.Databasename when the
                            // DbInfo cast of dbAccess gives null or has no DbName. ProcessID is
                            // the ID of this process.
                            var LoginsEX = (Logins is not null ? Logins : new MandantViewModel[0])?.Select(x =>
                            new Raldero.InterCom.Client.LoginShare.LoginData11()
                            {
                                ID = x.userID.Value,
                                Username = x.UserName,
                                MandantID = x.MandantId,
                                MandantName = x.MandantName,
                                DbName = ((Priletra.sdk.DataAccess.Models.Common.DbInfo)x.dbAccess)?.DbName ?? x.DbInfo.Databasename,
                                DbID = ((Priletra.sdk.DataAccess.Models.Common.DbInfo)x.dbAccess)?.ID,
                                Token = x.dbAccess?.Token,
                                Quelle = "Priletra.drive",
                                ProcessID = Process.GetCurrentProcess().Id,
                            }
                            ).Distinct().ToArray();
                            LL.Data.AddRange(LoginsEX);
                        }



                        // Uses the LoginList11 serializer to match the list type built in this
                        // branch.
                        var SW = new StringWriter();
                        ManagedXmlSerializer.ManagedFromType(typeof(Raldero.InterCom.Client.LoginShare.LoginList11)).Serialize(SW, LL);

                        Pipe.WriteMessage(SW.GetStringBuilder().ToString());

                        break;
                    }
            }
            
        }

    }
}
