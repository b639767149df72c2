/*
 * LehrpläneAusbildungsbausteine is a Lehrpläne with extra vocational fields (job title, position
 * within the whole training, training year, scope of use) and its own import labels. Because it
 * lists IImportable again, calls through that interface reach its new ImportName and
 * ImportCategory. Code holding a Lehrpläne reference still sees the base labels.
 */
#region Usings

using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.Interfaces;

#endregion

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// LehrpläneAusbildungsbausteine
	/// </summary>
	[Serializable, DataContract(IsReference = true)]
	public partial class LehrpläneAusbildungsbausteine : Lehrpläne, IImportable
	{
		public LehrpläneAusbildungsbausteine() : base()
		{
		}

		#region IImportable Members
		[NotMapped]
		public new string ImportName
		{
			get { return "Ablaufpläne (Ausbildungsbausteine)"; }
		}

		[NotMapped]
		public new string ImportCategory
		{
			get { return "Organisation"; }
		}
		#endregion


		#region Model
		[DataMember]
		public string Berufsbezeichnung { get; set; }
		[DataMember]
		public string StellungGesamtausbildung { get; set; }
		[DataMember]
		public int? Ausbildungsjahr { get; set; }
		[DataMember]
		public string Anwendungsbereich { get; set; }

		#endregion
	}
}
