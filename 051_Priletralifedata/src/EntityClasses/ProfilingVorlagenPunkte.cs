using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	using Priletra.life.data.EnhancedProperties;
	// _ProfilingVorlagenPunkte class has been created in order to make it possible to overwrite the 
	// ProfilingVorlagenPunkte class without removing the base attributes. 
	// even if the ProfilingVorlagenPunkte class file gets deleted and a new one generated!

	[Serializable]
	[DataContract(IsReference=true)]
	public partial class ProfilingVorlagenPunkte : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<ProfilingVorlagenPunkteEnhancedProperties>
	{
	    [NotMapped]                      // Though it has a (self) reference count of 0, it was still picked up in the graph resolving somewhere, and thus if we don't decorate the property with NonMapped then the EF context will crash on save
        private Int32 lastPropsStringHash;
	    
        [NotMapped]                      // Though it has a (self) reference count of 0, it was still picked up in the graph resolving somewhere, and thus if we don't decorate the property with NonMapped then the EF context will crash on save
        private ProfilingVorlagenPunkteEnhancedProperties enhPropsCache = null;

		/// <summary> 
		/// Initializes a new instance of the <see cref="ProfilingVorlagenPunkte"/> class.
		/// </summary>
		public ProfilingVorlagenPunkte()
		{
			// ProfilingTnWerte starts empty rather than null, so values can be attached to a new
			// scoring point directly.
			ProfilingTnWerte = new  List<ProfilingTnWerte>();
			this.InitClassMembers();
		}


		#region Class Property Declarations

        /// <summary>
        /// This is the parsed form of Eigenschaften, kept until the string's hash changes. It is
        /// not stored.
        /// </summary>
        [NotMapped]
        public ProfilingVorlagenPunkteEnhancedProperties EnhancedProps
	    { get
	        {
	            // A null string hashes to -1 here, so clearing Eigenschaften invalidates the
	            // cache. The value is per process only.
	            Int32 propsHash = (Eigenschaften == null ? -1 : Eigenschaften.GetHashCode());
	            if (lastPropsStringHash != propsHash)
	            {
	                enhPropsCache = PropertyManager.GetEnhancedProperties<ProfilingVorlagenPunkteEnhancedProperties>(this, false);
	                // This is set after loading, so an exception in GetEnhancedProperties leaves
	                // the cache stale but makes the next read try again.
	                lastPropsStringHash = propsHash;
	            }
	            return enhPropsCache;
	        }
	    }

		[DataMember]
		public System.String Eigenschaften {get; set; }

		[DataMember]
		[Key]
		public System.Int32 ID {get; set; }

		/// <summary>
		/// This is the template the point belongs to, reached through Vorlage.
		/// </summary>
		[DataMember]
		public System.Int32 VorlageID {get; set; }

		/// <summary>
		/// Kuerzel is kept apart from Bezeichnung, so a point has both a short and a full label.
		/// </summary>
		[DataMember]
		public System.String Kuerzel {get; set; }

		[DataMember]
		public System.String Bezeichnung {get; set; }

		[DataMember]
		public System.Int32 Reihenfolge {get; set; }

		[DataMember]
		public TechDatenType TechDaten {get; set; }


		#region Navigation Properties

		/// <summary>
		/// Navigation Property to related ProfilingTnWerte
		/// </summary>
		[DataMember]
		public virtual List<ProfilingTnWerte> ProfilingTnWerte { get; set; }


		/// <summary>
		/// Navigation Property to related referenced ProfilingVorlagen
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual ProfilingVorlagen Vorlage { get; set; }

		#endregion
		#endregion
	}
}
