#pragma warning disable CS1591  // Fehlender XML-Kommentar für öffentlich sichtbaren Typ oder Element

using System;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Repräsentiert einen Sperreintrag.
	/// </summary>
	[Serializable]
	[DataContract(IsReference=true)]
	public class LockEntry : CommonEntityBase
	{
		#region Konstruktor
		/// <summary>
		/// A lock names its row by TableName plus PrimaryKey. PrimaryKey is a long, which holds
		/// both int and bigint keys. Time is non-nullable and is DateTime.MinValue until set.
		/// </summary>
		public LockEntry()
		{
		}
		#endregion
		/// <summary>
		/// Gib den Id der Zeile an.
		/// </summary>
		[DataMember]
		[System.ComponentModel.DataAnnotations.Key]
		public int Id { get; set; }/// <summary>
		/// Gib den Uid der Zeile an.
		/// </summary>
		[DataMember] public System.Guid UId { get; set; }/// <summary>
		/// Ein ganz kurze Übersicht oder Zusammenfassung des Inhalts.
		/// </summary>
		[DataMember] public string Data { get; set; }/// <summary>
		/// Gib den Namen der Tabelle an.
		/// </summary>
		[DataMember] public string TableName { get; set; }/// <summary>
		/// Gib den Schlüssel der Zeile an.
		/// </summary>
		[DataMember] public long PrimaryKey { get; set; }/// <summary>
		/// Gib das Datum und die Uhrzeit an.
		/// </summary>
		[DataMember] public System.DateTime Time { get; set; }
	}
}
