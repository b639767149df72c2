using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace Priletra.life.data.EntityClasses
{
	// _PriletraInstallations class has been created in order to make it possible to overwrite the 
	// PriletraInstallations class without removing the base attributes. 
	// even if the PriletraInstallations class file gets deleted and a new one generated!

	[Serializable]
	[DataContract(IsReference=true)]
	public partial class PriletraInstallations : CommonEntityBase
	{

		/// <summary> 
		/// Initializes a new instance of the <see cref="PriletraInstallations"/> class.
		/// </summary>
		public PriletraInstallations()
		{
			this.InitClassMembers();
		}


		#region Class Property Declarations

		[DataMember]
		[Key]
		public System.Int32 ID {get; set; }

		[DataMember]
		public System.String Produkt {get; set; }

		[DataMember]
		public System.String Bezeichnung {get; set; }

		[DataMember]
		public System.String Beschreibung {get; set; }

		[DataMember]
		public System.Int32 Status {get; set; }

		[DataMember]
		public System.Int32 Modus {get; set; }

		[DataMember]
		public System.Int32 Priorität {get; set; }

		/// <summary>
		/// Freigabedatum is nullable, so a package can exist unreleased. Statusdatum is not
		/// nullable and always holds a date.
		/// </summary>
		[DataMember]
		public System.Nullable<System.DateTime> Freigabedatum {get; set; }

		[DataMember]
		public System.DateTime Statusdatum {get; set; }

		[DataMember]
		public System.String Statusgrund {get; set; }

		[DataMember]
		public System.String DownloadUrl {get; set; }

		[DataMember]
		public PlatformArchitektur PlatformArchitektur {get; set; }

		[DataMember]
		public System.String BeschreibungUrl {get; set; }

		/// <summary>
		/// The CRC, the hash and the size are all optional and independent, so a package may carry
		/// any subset of them.
		/// </summary>
		[DataMember]
		public System.Nullable<System.Int32> DownloadCrc {get; set; }

		[DataMember]
		public System.String DownloadHash {get; set; }

		/// <summary>
		/// Int64 is used so that sizes above 2,147,483,647 bytes, the Int32 limit and about 2 GB,
		/// still fit.
		/// </summary>
		[DataMember]
		public System.Nullable<System.Int64> DownloadGröße {get; set; }

		/// <summary>
		/// Version and MinVersion are separate value types stored inline. Nothing here enforces
		/// MinVersion being at most Version.
		/// </summary>
		[DataMember]
		public VersionType Version {get; set; }

		[DataMember]
		public VersionType MinVersion {get; set; }

		[DataMember]
		public System.String MsiCommandLine {get; set; }

		[DataMember]
		public System.Nullable<System.Int32> KundenNr {get; set; }

		/// <summary>
		/// RequiredIDs is stored as one string, not as a relation, so the database does not check
		/// the IDs it lists.
		/// </summary>
		[DataMember]
		public System.String RequiredIDs {get; set; }

		[DataMember]
		public System.String DownloadUrlAlternativ {get; set; }

		[DataMember]
		public System.String Bemerkung {get; set; }

		[DataMember]
		public System.String RegistryCondition {get; set; }
		#endregion
	}
}
