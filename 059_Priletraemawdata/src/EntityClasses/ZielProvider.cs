/*
 * Data entity for a target-side provider that extends ExterneProvider with target metadata
 * records, Traeger entries and upload logs. It has the same shape as QuellProvider, with uploads
 * where that class has downloads.
 */
namespace Priletra.emaw.data.EntityClasses
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    using Priletra.emaw.data;

    [Serializable]
    [DataContract(IsReference = true)]
    public class ZielProvider: ExterneProvider
    {
        #region Constructor

        /// <summary>
        /// The lists start empty, not null, but the public setters can still replace them with
        /// null.
        /// </summary>
        public ZielProvider()
        {
            this.MetadatenZiel = new List<Metadaten>();
            this.Traeger = new List<Traeger>();
            this.UploadLog = new List<UploadLog>();
        }

        #endregion

        #region Public Properties

        [DataMember]        
        public virtual List<Metadaten> MetadatenZiel { get; set; }
        [DataMember]        
        public virtual List<Traeger> Traeger { get; set; }
        [DataMember]        
        public virtual List<UploadLog> UploadLog { get; set; }

        #endregion
    }
}
