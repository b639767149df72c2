#pragma warning disable CS1591  // Fehlender XML-Kommentar für öffentlich sichtbaren Typ oder Element

using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Die von allen Anwendungen geschriebenen Protokolldaten.
	/// </summary>
	[Serializable]
	[DataContract(IsReference=true)]
	public class Log : CommonEntityBase
	{
		#region Konstruktor
		/// <summary>
		/// ID is a long key. Datum is the only other required value. EreignisID, TnID, SessionID
		/// and TnvID are nullable, so a log row need not refer to any event, participant, session
		/// or participation history. Session is the navigation for SessionID.
		/// </summary>
		public Log()
		{
		}
		#endregion
		/// <summary>
		/// Gib die Protokoll-Id an.
		/// </summary>
		[DataMember]
		[System.ComponentModel.DataAnnotations.Key]
		public long ID { get; set; }/// <summary>
		/// Gib die Ereignis-Id an.
		/// </summary>
		[DataMember] public Nullable<int> EreignisID { get; set; }/// <summary>
		/// Gib die Teilnehmer-Id an.
		/// </summary>
		[DataMember] public Nullable<int> TnID { get; set; }/// <summary>
		/// Gib das Datum und die Uhrzeit an.
		/// </summary>
		[DataMember] public System.DateTime Datum { get; set; }/// <summary>
		/// Gib Details zur Nachricht an.
		/// </summary>
		[DataMember] public string Details { get; set; }/// <summary>
		/// Gib die Sitzungs-Id an.
		/// </summary>
		[DataMember] public Nullable<int> SessionID { get; set; }/// <summary>
		/// Gib die Teilnahmeverlauf-Id an.
		/// </summary>
		[DataMember] public Nullable<int> TnvID { get; set; }
		/// <summary>
		/// Gib die Sitzung an.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Sessions Session { get; set; }
	}
}
