#pragma warning disable CS1591  // Fehlender XML-Kommentar für öffentlich sichtbaren Typ oder Element

using System;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Repräsentiert Logdateieinträge für Änderungen and den DB-Schemeas.
	/// </summary>
	[Serializable]
	[DataContract(IsReference=true)]
	public class LogChanges : CommonEntityBase
	{
		#region Konstruktor
		/// <summary>
		/// ID is a decimal key, so code that compares or converts it must not assume int or long.
		/// The string fields carry no length or format rules here. XML holds the change document as
		/// text and is not parsed by this class.
		/// </summary>
		public LogChanges()
		{
		}
		#endregion
		/// <summary>
		/// Gib die eindeutige ID an.
		/// </summary>
		[DataMember]
		[System.ComponentModel.DataAnnotations.Key]
		public decimal ID { get; set; }/// <summary>
		/// Gib das Datum und die Uhrzeit an.
		/// </summary>
		[DataMember] public System.DateTime Date { get; set; }/// <summary>
		/// Gib die Art der Änderung an.
		/// </summary>
		[DataMember] public string ChangeType { get; set; }/// <summary>
		/// Der Nutzer, der die Änderung vorgenommen hat.
		/// </summary>
		[DataMember] public string ChangeBy { get; set; }/// <summary>
		/// Gib den Namen der Anwendung an.
		/// </summary>
		[DataMember] public string AppName { get; set; }/// <summary>
		/// Gib den Namen des Hosts an.
		/// </summary>
		[DataMember] public string HostName { get; set; }/// <summary>
		/// Gib den Name des Schemas an.
		/// </summary>
		[DataMember] public string SchemaName { get; set; }/// <summary>
		/// Gib den Namen des DB-Objekts an.
		/// </summary>
		[DataMember] public string ObjectName { get; set; }/// <summary>
		/// Gib das Dokument im XML-Format an.
		/// </summary>
		[DataMember] public string XML { get; set; }
	}
}
