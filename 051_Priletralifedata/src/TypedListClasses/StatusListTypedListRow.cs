using System;
using System.Runtime.Serialization;

namespace Priletra.life.data.TypedListClasses
{
    /// <summary>
    /// Represents a row of the typed view 'StatusListTypedList'. <br/><br/>
    /// </summary>

    [DataContract(IsReference = true)]
    [Serializable()]
    public class StatusListTypedListRow
    {
        /// <summary>
        /// CTor
        /// </summary>
        public StatusListTypedListRow()
        {
        }


        #region Class Property Declarations

        /// <summary>
        /// Gets / sets the value of the TypedView / TypedList field Bezeichnung<br/><br/>
        /// 
        /// </summary>
        [DataMember]
        public System.String Bezeichnung { get; set; }

        /// <summary>
        /// Gets / sets the value of the TypedView / TypedList field Id<br/><br/>
        /// 
        /// </summary>
        [DataMember]
        public System.Int32 Id { get; set; }

        #endregion


    }
}
