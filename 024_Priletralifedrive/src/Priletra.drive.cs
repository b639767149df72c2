/*
 * Runs the QDrive InterCom service, whose one pipe action, StartTime, reports when the QDrive type
 * was initialized in this process. The class is reached through the lazily created Instance. The
 * caller sends its session ID and receives the start time as text, or an empty string when the ID
 * does not match APIFunctions.SessionID.
 */
using System;
using System.Security.Cryptography;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Priletra.sdk.DataAccess.Models.Drive.In;
using Raldero.InterCom.Client;
using Priletra.life.Types.Api;
using Priletra.sdk.DataAccess.Services.Drive;
using Priletra.sdk.DataAccess.Models.Life.In;
using Priletra.life.Types.Helper;
using Raldero.InterCom.Client.API_Structs;
using Priletra.life.Types.Api.Treasury;
using Priletra.life.Types.Api.Enums;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.life.Types.Types;
using static Raldero.InterCom.Client.LoginShare;
using Priletra.life.Types.AssemblyInfo;
using Priletra.life.Types.BLL;
using System.Runtime.CompilerServices;
using Priletra.Life.Types.BLL.Extensions;

namespace Priletra.life.drive
{
    public class QDrive : Raldero.InterCom.Server.ServerBase
    {
        private string _ServiceName = "QDrive";

        public override string ServiceName
        {
            get
            {
                return _ServiceName;
            }
        }

        private string _ServiceVersion = "1.0";

        public override string ServiceVersion
        {
            get
            {
                return _ServiceVersion;
            }
        }



        /// <summary>
        /// Filled on the first read of Instance and reused after that.
        /// </summary>
        public static QDrive Singelton;

        public static QDrive Instance
        {
            get
            {
                if (Singelton == null)
                {
                    Singelton = new QDrive();
                }
                return Singelton;
            }
        }

        /// <summary>
        /// Captured once from the local clock when the type is initialized, not per request, so
        /// every reply returns the same moment.
        /// </summary>
        private static DateTime _StartTime = DateAndTime.Now;

        private QDrive() : base(Raldero.InterCom.Client.QDrive.ID)
        {

        }

        [Raldero.InterCom.PipeAction("StartTime")]
        private void StartTime(Raldero.InterCom.ComProxy Pipe,string Version)
        {
            // uint.Parse throws on non-numeric or negative input, in which case nothing is written
            // back.
            var SessionID = uint.Parse(Pipe.ReadMessage());
            if (SessionID == APIFunctions.SessionID)
            {
                // DateTime.ToString formats the value with the current culture's default date and
                // time pattern.
                Pipe.WriteMessage(_StartTime.ToString());
            }
            else
            {
                // An empty message on mismatch still gives the client one reply to read.
                Pipe.WriteMessage(string.Empty);
            }
        }
    }


}
