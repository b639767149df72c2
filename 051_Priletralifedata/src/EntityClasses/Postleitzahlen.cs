/*
 * Holds one row of place data with an integer key and three strings: Ortsname, Postleitzahl and
 * Vorwahl. It implements no further interfaces and has no relations.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;


namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference=true)]
    public class Postleitzahlen : CommonEntityBase
    {
		public Postleitzahlen()
        {
        }
    
        #region Class Property Declarations
		/// <summary>Primary key field. </summary>
		[DataMember]
		[Key]
		public System.Int32 ID { get; set; }
		[DataMember]
		public System.String Ortsname { get; set; }
		/// <summary>
		/// As strings, Postleitzahl and Vorwahl keep leading zeros; an int would turn "01067" into
		/// 1067.
		/// </summary>
		[DataMember]
		public System.String Postleitzahl { get; set; }
		[DataMember]
		public System.String Vorwahl { get; set; }




		#endregion
	}
}
