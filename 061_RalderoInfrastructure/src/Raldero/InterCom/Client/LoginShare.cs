/*
 * Collects the logins published by every running program that serves LoginShare. GetAllLogins
 * finds each pipe under ID and calls version 1.1 of "GetLogins" on it. It then sends four messages
 * and reads back one XML LoginList11, whose entries are merged into a single array.
 */
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.InterCom.Client;

/// <summary>
/// The logins that the running programs share (their service "GetLogins").
/// </summary>
public class LoginShare : ClientBase
{
    public const string ID = "Raldero.InterCom.LoginShare";

    private LoginShare(string PipeName) : base(PipeName)
    {
    }

    public class LoginData
    {
        public int ID { get; set; }
        public string Username { get; set; }
        public string Quelle { get; set; }
    }

    /// <summary>
    /// A login as version 1.1 of the service tells it.
    /// </summary>
    public class LoginData11 : LoginData
    {
        public int? MandantID { get; set; }
        public string MandantName { get; set; }
        public string DbName { get; set; }
        public int? DbID { get; set; }
        public string Token { get; set; }
        public int ProcessID { get; set; }
    }

    public class LoginList
    {
        public List<LoginData> Data { get; set; } = new List<LoginData>();
    }

    public class LoginList11
    {
        public List<LoginData11> Data { get; set; } = new List<LoginData11>();
    }

    /// <summary>
    /// The logins of all running programs of this Windows session, for one database and/or
    /// client (Mandant) where given. Programs that end meanwhile add none.
    /// </summary>
    public static LoginData11[] GetAllLogins(string DataBase = null, int? MandantID = null)
    {
        var Logins = new List<LoginData11>();
        foreach (var PipeName in GetPipeNames(ID))
        {
            // A pipe that fails with an IO error or a timeout, for example because its program has
            // ended, is skipped, and the remaining pipes are still asked.
            try
            {
                using var Pipe = new LoginShare(PipeName).Call("GetLogins", "1.1");
                // The requests go in a fixed order: session ID, database name, Mandant ID, then an
                // empty fourth message; a missing filter is sent as an empty string.
                Pipe.WriteMessage(Process.GetCurrentProcess().SessionId.ToString());
                Pipe.WriteMessage(DataBase ?? string.Empty);
                Pipe.WriteMessage(MandantID?.ToString() ?? string.Empty);
                Pipe.WriteMessage(string.Empty);
                // The reply must be the XmlSerializer form of LoginList11; an error while
                // deserializing it is not caught and ends the whole call.
                var List = (LoginList11)new XmlSerializer(typeof(LoginList11)).Deserialize(new StringReader(Pipe.ReadMessage()));
                Logins.AddRange(List.Data);
            }
            catch (Exception ex) when (ex is IOException or TimeoutException)
            {
            }
        }
        return Logins.ToArray();
    }
}
