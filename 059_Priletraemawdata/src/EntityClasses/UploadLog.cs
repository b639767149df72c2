/*
 * Logs an upload to a target provider, with its date, final and temporary file names, status, and
 * the linked DateienClientProvider entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.emaw.data.EntityClasses
{
	[Serializable, DataContract(IsReference = true)]
	public class UploadLog: CommonEntityBase
	{
		[DataMember]	public int ID { get; set; }	
		[DataMember]	public DateTime Datum { get; set; }	
		[DataMember]	public string Dateiname { get; set; }	
		[DataMember]	public string DateinameTemp { get; set; }	
		[DataMember]	public int ZielProviderID { get; set; }	
		[DataMember]	public int Status { get; set; }	

		[DataMember] public virtual List<DateienClientProvider> Dateien { get; set; }
		[DataMember] public virtual ZielProvider ZielProvider { get; set; }

		/// <summary>
		/// The file list and both names start empty rather than null, while Datum stays
		/// DateTime.MinValue and Status stays 0 until set.
		/// </summary>
		public UploadLog()
		{
			Dateien = new List<DateienClientProvider>();
			Dateiname = string.Empty;
			DateinameTemp = string.Empty;
		}
	}
}
