using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	///Straßen
	/// </summary>
	#region Class Straßen
	[Serializable()]
	[DataContract(IsReference = true)]

	public class Straßen : CommonEntityBase
	{
		#region Class Member Declarations
		/// <inheritdoc />
		[DataMember]
		public string BUNDESLAND_NAME { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string BUNDESLAND_NUTSCODE { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string GEMEINDE_AGS { get; set; }
		/// <inheritdoc />
		[DataMember]
		public double GEMEINDE_LAT { get; set; }
		/// <inheritdoc />
		[DataMember]
		public double GEMEINDE_LON { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string GEMEINDE_NAME { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string GEMEINDE_RS { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string GEMEINDE_TYP { get; set; }
		/// <inheritdoc />
		[DataMember]
		[Key]
		public int Id { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string KREIS_NAME { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string KREIS_NUTSCODE { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string KREIS_TYP { get; set; }
		/// <inheritdoc />
		[DataMember]
		public int ORT_ID { get; set; }
		/// <inheritdoc />
		[DataMember]
		public double ORT_LAT { get; set; }
		/// <inheritdoc />
		[DataMember]
		public double ORT_LON { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string ORT_NAME { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string POSTLEITZAHL { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string REGIERUNGSBEZIRK_NAME { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string REGIERUNGSBEZIRK_NUTSCODE { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string STRASSE_NAME { get; set; }

		#endregion

		#region Class Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="Straßen"/> class.
		/// </summary>
		public Straßen()
		{
		}
		#endregion

	}
	#endregion

}
