/*
 * Answers a caller's GetLogins pipe request with the login of this running instance. Instance
 * creates the single server object on first use. GetLogins reads the request fields from the pipe
 * in a fixed order, checks the requested client id against the logged-in user, and writes back an
 * XML list with zero or one login entry. Version "1.0" gets LoginList, every other version gets
 * LoginList11 with database, client, access token and process id.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Raldero.connect.core.NUserManagement;
using Raldero.InterCom;
using Raldero.InterCom.Server;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.Identity;
using Priletra.life.Managers;
using static Raldero.InterCom.Client.LoginShare;

namespace Beltalix.InterCom.Client
{
    public class LoginShare : ServerBase
    {
        public static LoginShare Singelton;

        public override string ServiceName => "Priletra.life TShare";
        public override string ServiceVersion => "1.1";

        /// <summary>
        /// Creates the object on first access and returns the same one afterwards; Singelton is
        /// public, so assigning it changes what Instance returns.
        /// </summary>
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

        private LoginShare() : base(ID)
        {
          
        }
      
        [PipeAction("GetLogins")]
        void GetLogins(ComProxy Pipe, string Version)
        {
            // Only the exact string "1.0" takes the short reply; any other value, null included,
            // also reads a user id message. Both paths first read the message id, an unused id and
            // the client id, and a non-numeric message id throws.
            if (Version == "1.0")
            {
                // MsgID
                uint.Parse(Pipe.ReadMessage());

                // MDB ID nicht mehr verwendet
                var MDBID = Pipe.ReadMessage();
               
                // MandantenID
                var MandantID = Pipe.ReadMessage();
                // Blank means no client filter; non-numeric text makes int.Parse throw before any
                // reply is written.
                int? mID = string.IsNullOrWhiteSpace(MandantID) ? (int?) null : int.Parse(MandantID);


                var r = new LoginList();
               
                // Adds the entry only when logged in and one of these holds: no client given, the
                // user is a global admin, the active client matches, or an access entry exists.
                // Otherwise an empty list is still sent.
                if (IdentityManager.IsLoggedIn && (!mID.HasValue || IdentityManager.User.IsGlobalAdmin || (MainModule.ActMandant != null && IdentityManager.ClientId == mID.Value) || MainModule.ActUser.ClientAccess.Any(x => x.Id == mID.Value)))
                    r.Data.Add(new LoginData
                    {
                        ID = MainModule.ActUser.UserId,
                        Username = MainModule.ActUser.UserName,
                        Quelle = "Priletra.life"
                    });

                StringWriter textWriter = new StringWriter();
                Priletra.common.ManagedXmlSerializer.ManagedFromType(typeof(LoginList)).Serialize(textWriter, r);
                Pipe.WriteMessage(textWriter.GetStringBuilder().ToString());
            }
            else
            {
                // MsgID
                uint.Parse(Pipe.ReadMessage());

                // MDB ID nicht mehr verwendet
                var MDBID = Pipe.ReadMessage();

                // MandantenID
                var MandantID = Pipe.ReadMessage();
                int? mID = string.IsNullOrWhiteSpace(MandantID) ? (int?)null : int.Parse(MandantID);

                // UserID
                var UserID = Pipe.ReadMessage();
                int? uID = null;
                if (!string.IsNullOrWhiteSpace(UserID))
                    uID = int.Parse(UserID);

                var r = new LoginList11();

                if (IdentityManager.IsLoggedIn)
                {
                    // Built before the client check, so the access token is fetched even when no
                    // entry is returned.
                    var data = new LoginData11
                    {
                        ID = MainModule.ActUser.UserId,
                        Username = MainModule.ActUser.UserName,
                        DbID = MainModule.ActUser.DbId,
                        DbName = MainModule.DbNummer,
                        Token = IdentityManager.GetAccessToken(),
                        Quelle = "Priletra.life",
                        ProcessID = Process.GetCurrentProcess().Id
                    };
                    // Queries the database only when a client id is given, the user is no global
                    // admin, and that id is not the active client.
                    if (!(!mID.HasValue || IdentityManager.User.IsGlobalAdmin ||
                        (MainModule.ActMandant != null && mID.Value == IdentityManager.ClientId)))
                    {
                        using (var db = ConnectionManager.NewDataContext())
                        {
                            // A found access row sets the requested client's id and Anzeigename on
                            // the entry; a null result leaves the list empty.
                            var validMandant = db.MandantAccess.Where(x => x.UserID == MainModule.ActUser.UserId && x.MandantID == mID.Value).Select(x =>  new { ID = x.MandantID, Name = x.Mandant.Anzeigename}).FirstOrDefaultSafe();
                            if (validMandant != null)
                            {
                                data.MandantID = validMandant.ID;
                                data.MandantName = validMandant.Name;
                                r.Data.Add(data);
                            }
                        }
                    }
                    else if (MainModule.ActMandant != null)
                    {
                        // Reports the active client, not the requested one: a global admin asking
                        // for 5 while client 3 is active gets 3 back.
                        data.MandantID = IdentityManager.ClientId;
                        data.MandantName = MainModule.ActMandant.Anzeigename;

                        r.Data.Add(data);
                    }
                    else
                    {
                        // With no active client the entry goes out without client fields.
                        r.Data.Add(data);
                    }
                    
                }
                    

                StringWriter textWriter = new StringWriter();
                Priletra.common.ManagedXmlSerializer.ManagedFromType(typeof(LoginList11)).Serialize(textWriter, r);
                Pipe.WriteMessage(textWriter.GetStringBuilder().ToString());
            }
        }
    }
}
