/*
 * Holds one login record with username, password and TechDaten, keyed by UserID and linked to a
 * User. It offers itself to import code through IImportable.
 */
using Priletra.life.data.ValueTypeClasses;
using System.Runtime.Serialization;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class DeBeVUsers : CommonEntityBase, ISupportTechDaten, IImportable
    {
        public DeBeVUsers()
        {
        }
        #region Import
        /// <summary>
        /// NotMapped keeps ImportName and ImportCategory out of the database mapping, and without
        /// DataMember they also stay out of the data contract. Both return fixed text.
        /// </summary>
        [NotMapped]
		public string ImportName { get { return "DeBeV-Nutzer"; } }
		[NotMapped]
		public string ImportCategory { get { return "Personen"; } }
		#endregion //Import
        #region Primitive Properties

        /// <summary>
        /// UserID is the primary key here, which allows one row per user id.
        /// </summary>
        [DataMember]
        [Key]
        public Int32 UserID
        {
            get;
            set;
        }

        [DataMember]
		public string Password
        {
			get;
			set;
        }

        [DataMember]
		public string Username
        {
			get;
			set;
        }

        [DataMember]
        public TechDatenType TechDaten
        {
            get;
            set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        [Browsable(false)]
        public virtual User User
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
