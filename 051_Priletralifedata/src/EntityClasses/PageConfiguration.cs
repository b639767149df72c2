/*
 * Stores the settings of one configurable page, keyed by a string ID. They cover ribbon placement
 * (RibbonCategory, RibbonGroup, RibbonTitle, RibbonProperties), page texts and Icon, a
 * CustomPageStates State, and int DataCategory and PageLayout codes. They also include an
 * AvailableFormula string, an optional PrintDefinitionID and a LastSaveAppVersion string.
 * MandantID is nullable and matches the int? type argument of ISupportClientReference, so a page
 * can belong to one Mandanten row through the Mandant navigation or to none. PrintDefinitionID has
 * no navigation here, so only the number is held.
 */
namespace Priletra.life.data.EntityClasses
{
	using System;
    using Priletra.life.data.ValueTypeClasses;
    using Raldero.Types.Enums;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;


    /// <summary>
    /// Implements both ISupportOptionalClientReference and ISupportClientReference&lt;int?&gt;,
    /// with MandantID as the nullable client reference. IsReference=true lets several pages share
    /// one serialized Mandant object.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class PageConfiguration : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportClientReference<System.Nullable<System.Int32>>
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// Every member keeps its type default. ID, the texts, MandantID and PrintDefinitionID are
		/// null, DataCategory and PageLayout are 0, and State is the enum's zero value, which need
		/// not be a named member.
		/// </summary>
		public PageConfiguration()
		{
		}
		#region Standard Property Declarations

		/// <summary>PageConfiguration.ID / PageConfiguration</summary>
		[DataMember]
		[Key]
		public System.String ID { get; set; }

		/// <summary>PageConfiguration.RibbonCategory / PageConfiguration</summary>
		[DataMember]
		public System.String RibbonCategory { get; set; }

		/// <summary>PageConfiguration.RibbonGroup / PageConfiguration</summary>
		[DataMember]
		public System.String RibbonGroup { get; set; }

		/// <summary>PageConfiguration.RibbonTitle / PageConfiguration</summary>
		[DataMember]
		public System.String RibbonTitle { get; set; }

		/// <summary>PageConfiguration.DataCategory / PageConfiguration</summary>
		[DataMember]
		public System.Int32 DataCategory { get; set; }

		/// <summary>PageConfiguration.AvailableFormula / PageConfiguration</summary>
		[DataMember]
		public System.String AvailableFormula { get; set; }

		/// <summary>PageConfiguration.PageTitle / PageConfiguration</summary>
		[DataMember]
		public System.String PageTitle { get; set; }

		/// <summary>PageConfiguration.PageDescription / PageConfiguration</summary>
		[DataMember]
		public System.String PageDescription { get; set; }

		/// <summary>PageConfiguration.PageToolTip / PageConfiguration</summary>
		[DataMember]
		public System.String PageToolTip { get; set; }

		/// <summary>PageConfiguration.Icon / PageConfiguration</summary>
		[DataMember]
		public System.String Icon { get; set; }

		/// <summary>PageConfiguration.State / PageConfiguration</summary>
		[DataMember]
		public Raldero.Types.Enums.CustomPageStates State { get; set; }

		/// <summary>PageConfiguration.TechDaten / PageConfiguration</summary>
		[DataMember]
		public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

		/// <summary>PageConfiguration.MandantID / PageConfiguration</summary>
		[DataMember]
		public System.Int32? MandantID { get; set; }

		/// <summary>PageConfiguration.PrintDefinitionID / PageConfiguration</summary>
		[DataMember]
		public System.Int32? PrintDefinitionID { get; set; }

		/// <summary>PageConfiguration.UserInfoText / PageConfiguration</summary>
		[DataMember]
		public System.String UserInfoText { get; set; }

		/// <summary>PageConfiguration.PageLayout / PageConfiguration</summary>
		[DataMember]
		public System.Int32 PageLayout { get; set; }

		/// <summary>PageConfiguration.LastSaveAppVersion / PageConfiguration</summary>
		[DataMember]
		public System.String LastSaveAppVersion { get; set; }

		/// <summary>PageConfiguration.RibbonProperties / PageConfiguration</summary>
		[DataMember]
		public System.String RibbonProperties { get; set; }

		/// <summary>PageConfiguration.PageInternalName / PageConfiguration</summary>
		[DataMember]
		public System.String PageInternalName { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'Mandanten'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; }

		#endregion
	}
}
