using System;
using System.Runtime.Serialization;

namespace Priletra.life.data.TypedViewClasses
{
    /// <summary>
    /// Represents a row of the typed view 'GetLeistungenByGroupIdResultTypedView'. <br/><br/>
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable()]
    public class GetLeistungenByGroupIdResultTypedViewRow
    {
        /// <summary>
        /// CTor
        /// </summary>
        public GetLeistungenByGroupIdResultTypedViewRow()
        {
        }


        #region Class Property Declarations

        /// <summary>
        /// Gets / sets the value of the TypedView field Bezeichnung<br/><br/>
        /// 
        /// </summary>
        [DataMember]
        public System.String Bezeichnung { get; set; }

        /// <summary>
        /// Gets / sets the value of the TypedView field Id<br/><br/>
        /// 
        /// </summary>
        [DataMember]
        public Nullable<System.Int32> Id { get; set; }

        /// <summary>
        /// Gets / sets the value of the TypedView field ParentId<br/><br/>
        /// 
        /// </summary>
        [DataMember]
        public Nullable<System.Int32> ParentId { get; set; }

        /// <summary>
        /// Gets / sets the value of the TypedView field Pfad<br/><br/>
        /// 
        /// </summary>
        [DataMember]
        public System.String Pfad { get; set; }




        #endregion


    }
}
