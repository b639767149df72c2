/*
 * Defines a plain lookup row of an Int32 key and a Bezeichnung label, with no links to other
 * entities.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class ControllingStatus : CommonEntityBase
    {
        public ControllingStatus()
        {
        }

        #region Primitive Properties

        /// <summary>
        /// As the [Key] Int32 this is the primary key, and a new instance holds 0 until it is
        /// assigned.
        /// </summary>
        [DataMember]
        [Key]
        public Int32 ID
        {
            get;
            set;
        }

        [DataMember]
		public string Bezeichnung
        {
			get;
			set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
