/*
 * Describes one entry under a Laender record (LandID), with an optional LsbNr, a name and a key
 * string. It lists the AdressenBase and FeiertageBundesländer rows that refer to it. Its ToString
 * yields the trimmed name for display.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class Bundeslaender : CommonEntityBase
    {
        public Bundeslaender()
        {
            // Both lists start empty, so a new record can take addresses and holiday rows at once.
            this.AdressenBase = new List<AdressenBase>();
            this.Feiertage = new List<FeiertageBundesländer>();
        }

        #region Primitive Properties

        [DataMember]
        [Key]
        public Int32 ID
        {
            get;
            set;
        }

        [DataMember]
        public Int32 LandID
        {
            get;
            set;
        }

        [DataMember]
        public Int32? LsbNr
        {
            get;
            set;
        }

        [DataMember]
		public string Name
        {
			get;
			set;
        }

        [DataMember]
		public string Schlüssel
        {
			get;
			set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        [Browsable(false)]
        public virtual Laender Land
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<AdressenBase> AdressenBase
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<FeiertageBundesländer> Feiertage
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code

		/// <summary>
		/// Returns null, not an empty string, when Name is null or empty; otherwise it returns the
		/// trimmed name. For example, "  Hessen " gives "Hessen", and a name of only spaces gives
		/// an empty string.
		/// </summary>
		public override string ToString()
		{
			if (string.IsNullOrEmpty(this.Name))
		    {
				return null;
		    }
		
		    return this.Name.Trim(); 
		}
		#endregion //Custom Code
    }

}
