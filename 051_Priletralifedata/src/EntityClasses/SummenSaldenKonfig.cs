using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	///SummenSaldenKonfig (Konfigurationen für Summen- und Saldenliste im Gewinn- und Verlustrechnung GuV)
	/// </summary>
	#region Class SummenSaldenKonfig
	[Serializable()]
	[DataContract(IsReference = true)]

	public class SummenSaldenKonfig : CommonEntityBase
	{
		#region Class Member Declarations
		/// <inheritdoc />
		[DataMember]
		[Key]
		public int ID { get; set; }
		/// <inheritdoc />
		[DataMember]
		public int WirtschaftsjahrID { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string Bezeichnung { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string Beschreibung { get; set; }
		/// <inheritdoc />
		[DataMember]
		public int KontoVon { get; set; }
		/// <inheritdoc />
		[DataMember]
		public int KontoBis { get; set; }
		/// <inheritdoc />
		[DataMember]
		public int EA { get; set; }

		#endregion

		#region Class Relations
		/// <summary>
		/// This is the navigation to the fiscal year that owns this range. It is hidden from
		/// property grids and is expected to agree with WirtschaftsjahrID. Because the contract
		/// uses IsReference, a year shared by several configurations is serialized once and then
		/// referenced.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Wirtschaftsjahre Wirtschaftsjahr { get; set; } // SummenSaldenKonfig_Wirtschaftsjahre
		#endregion

		#region Class Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="SummenSaldenKonfig"/> class.
		/// </summary>
		public SummenSaldenKonfig()
		{
		}
		#endregion

	}
	#endregion

}
