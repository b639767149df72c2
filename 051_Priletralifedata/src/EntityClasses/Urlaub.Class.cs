using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Eine Abbildung einer Urlaubszeit im Rahmen der Teilnahme
	/// </summary>
	[Serializable]
	[DataContract(IsReference = true)]
    public class Urlaub :  CommonEntityBase, IImportable, ISupportTechDaten, ISupportsEnhancedProperties<UrlaubEnhancedProperties>
	{
		/// <summary>
		/// Both cache fields are NotMapped, so they are not persisted and start at 0 and null in a
		/// new instance.
		/// </summary>
		[NotMapped]
       private int lastPropsStringHash;

		[NotMapped]
       private UrlaubEnhancedProperties enhPropsCache;

       public Urlaub()
       {               
       }

		/// <summary>
		/// Der Name des Imports
		/// </summary>
		[NotMapped]
		public string ImportName { get { return "Urlaub"; } }

		/// <summary>
		/// Der Name der Importkategorie
		/// </summary>
		[NotMapped]
		public string ImportCategory { get { return "Teilnahmen"; } }

		[NotMapped]
       public UrlaubEnhancedProperties EnhancedProps
       {
           get
           {
               // rudimentäres Caching:
               // wir speichern uns den letzten Hashwert der Struktur und liefern zurück, was noch in der Property liegt, wenn der Hashwert identisch ist                        
               if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1)) 
               {
                   //Eigenschaften des Objektes auslesen
                   enhPropsCache = PropertyManager.GetEnhancedProperties<UrlaubEnhancedProperties>(this, false);
                   // The hash is stored only after the rebuild, so a failing read leaves the old
                   // hash and is retried on the next access.
                   lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;                   
               }
               return enhPropsCache;               
           }
       }


       [DataMember]
       public string Eigenschaften { get; set; }

       [DataMember]
       [Key]
       public int ID { get; set; }

       [DataMember]
       public ZeitraumType Zeitraum { get; set; }

       /// <summary>
       /// Tage is a whole number of days, while Tage2 allows fractional days and may be null.
       /// </summary>
       [DataMember]
       public int Tage { get; set; }

       [DataMember]
       public int Richtung { get; set; }

       [DataMember]
       public string Grund { get; set; }

       [DataMember]
       public TechDatenType TechDaten { get; set; }

       [DataMember]
       public int TeilnahmeverlaufID { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }

		[DataMember]
		public double? Tage2 { get; set; }
	}
}
