/*
 * Describes a named position that belongs to a Mandanten record through MandantID and the Mandant
 * property, and holds a list of PersonenBase entries in Personen. It implements
 * ISupportClientReference in both its plain and int-typed forms, next to TechDaten and the fixed
 * import labels. The constructor prepares Personen as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;

using System.ComponentModel;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// IsReference=true lets objects reachable through Personen and Mandant appear once in
    /// serialized output, even if they point back here.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    public class Positionen : CommonEntityBase, ISupportTechDaten, IImportable, ISupportClientReference, ISupportClientReference<int>
    {
		public Positionen()
        {
			this.Personen = new List<PersonenBase>();
        }
        #region IImportable Members

        [NotMapped]
        public string ImportName 
        {
            get
            {
                return "Positionen";
            }
        }

        [NotMapped]
        public string ImportCategory 
        {
            get
            {
                return "Allgemein";
            }
        }
        #endregion
    
        #region Class Property Declarations
		/// <summary>Gibt die ID an.</summary>
		[DataMember]
		[Key]
		public int ID { get; set; }
		[DataMember]
		public System.String Bezeichnung { get; set; }
		[DataMember]
		public TechDatenType TechDaten { get; set; }
		[DataMember]
		public System.String Beschreibung { get; set; }
		/// <summary>
		/// MandantID is non-nullable, so each position carries a key beside the Mandant navigation
		/// property, 0 when never assigned.
		/// </summary>
		[DataMember]
		public System.Int32 MandantID { get; set; }





        #region 1:n related EntityCollections

        #endregion

        #region n:m related EntityCollections

        #endregion

        #region 1:1 related Entities
        /// <summary>Maps relationship Mandant-->(_child)Positionen(relations), where Positionen is the child side. This reference is a simple reference entity.</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; }
		/// <summary>
		/// Personen is a plain List set up by the constructor; this class does not say which side
		/// of the link to PersonenBase stores the relation.
		/// </summary>
		[DataMember]
		public virtual List<PersonenBase> Personen { get; set; }

        #endregion
		#endregion
	}
}
