/*
 * Stores one child entry attached to a PersonenInfos record: PersonenInfosPersonID holds the
 * parent's key and the PersonenInfos property holds the parent object. The IImportable members
 * return fixed labels. The reference-preserving data contract lets a child and its parent
 * serialize together without looping.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;

using System.ComponentModel;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference=true)]
    public class PersonenInfosKinder : CommonEntityBase, ISupportTechDaten, IImportable
    {
		/// <summary>
		/// The constructor is empty because, unlike in PersonenInfos, there is no collection to
		/// prepare.
		/// </summary>
		public PersonenInfosKinder()
        {
        }
        #region IImportable Members

        [NotMapped]
        public string ImportName 
        {
            get
            {
                return "Weitere Informationen (Kinder)";
            }
        }

        [NotMapped]
        public string ImportCategory 
        {
            get
            {
                return "Personenstammdaten";
            }
        }
        #endregion
    
        #region Class Property Declarations
		[DataMember]
		[Key]
		public int ID { get; set; }
		/// <summary>
		/// PersonenInfosPersonID is a non-nullable int, so a child always has a parent key value, 0
		/// if never assigned. Its name joins the navigation name PersonenInfos with the parent's
		/// key name PersonID.
		/// </summary>
		[DataMember]
		public System.Int32 PersonenInfosPersonID { get; set; }
		[DataMember]
		public NameType Name { get; set; }
		[DataMember]
		public System.DateTime? Geburtsdatum { get; set; }
		/// <summary>
		/// Status is a plain int; this class gives it no range or meaning.
		/// </summary>
		[DataMember]
		public System.Int32 Status { get; set; }
		[DataMember]
		public TechDatenType TechDaten { get; set; }





        #region 1:n related EntityCollections

        #endregion

        #region n:m related EntityCollections

        #endregion

        #region 1:1 related Entities
        /// <summary>Maps relationship PersonenInfos-->(_child)PersonenInfosKinder(relations), where PersonenInfosKinder is the child side. This reference is a simple reference entity.</summary>
		[DataMember]
		[Browsable(false)]
		public virtual PersonenInfos PersonenInfos { get; set; }

        #endregion
		#endregion
	}
}
