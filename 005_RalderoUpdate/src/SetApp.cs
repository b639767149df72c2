/*
 * Named pipe service for the update application, built on the InterCom ServerBase and registered
 * under the SetApp client ID. The CanStart action reads a product name from the pipe and answers
 * "true" unless it matches the product currently being updated. The Close action shuts the
 * application down. SetAppException carries an extra Details string that survives serialization.
 */
using System;
using System.Text;

namespace Raldero.Update
{
    using System.Windows;
    using Raldero.InterCom;

    public class SetApp : Raldero.InterCom.Server.ServerBase
    {
        /// <summary>
        /// Hides the base class's static members; Instance creates the single server on first
        /// access, without locking.
        /// </summary>
        public new static SetApp Singelton;
        public static new SetApp Instance
        {
            get
            {
                if (Singelton == null)
                {
                    Singelton = new SetApp();
                }
                return Singelton;
            }
        }

        public override string ServiceName { get; } = nameof(SetApp);
        public override string ServiceVersion { get; } = "1.0";

        private SetApp() : base(Raldero.InterCom.Client.SetApp.ID)
        {
        }

        [PipeAction("CanStart")]
        void CanStart(ComProxy Pipe, string Version)
        {
            // The comparison ignores case and surrounding spaces, with null read as empty: "Tool "
            // against "tool" answers "false", and any other name answers "true".
            Pipe.WriteMessage((Pipe.ReadMessage()?.Trim().ToLower() ?? "") != (MainViewModel.GetCurrentUpdateProdukt?.Trim().ToLower() ?? "") ? "true" : "false");            
        }

        [PipeAction("Close")]
        void Close(string Version)
        {
            Application.CloseApplication();
        }
    }
    [Serializable]
    public class SetAppException : Exception
    {   
        public String Details { get; set; }

        public SetAppException(string Mesage, Exception innerException = null)
            : base(Mesage, innerException)
        {
            // Details holds the inner exception's full ToString text, including its stack trace,
            // or an empty string when there is none.
            Details = innerException != null ? $"{innerException}" ?? string.Empty : string.Empty;
        }

        public SetAppException(string Mesage, string Details)
            : base(Mesage)
        {
            this.Details = Details ?? string.Empty;
        }

        protected SetAppException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Reads back the key that GetObjectData writes; both sides must use the name
            // "Details".
            Details = info.GetString("Details");
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Details", Details);
        }
    }
}
