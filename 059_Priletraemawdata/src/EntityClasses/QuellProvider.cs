/*
 * Data entity for a source-side provider that extends ExterneProvider with three lists: download
 * logs, source metadata records and Traeger entries. The constructor fills every list, so a new
 * instance can take items straight away.
 */
namespace Priletra.emaw.data.EntityClasses
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    using Priletra.emaw.data;

    /// <summary>
    /// With IsReference set, the DataContract serializer writes an instance shared by several lists
    /// once and refers to it elsewhere.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class QuellProvider: ExterneProvider
    {
        #region Constructor

        public QuellProvider()
        {
            this.Downloads = new List<DownloadLog>();
            this.MetadatenQuelle = new List<Metadaten>();
            this.Traeger = new List<Traeger>();
        }

        #endregion

        #region Public Properties

        [DataMember]        
        public virtual List<DownloadLog> Downloads { get; set; }
        [DataMember]        
        public virtual List<Metadaten> MetadatenQuelle { get; set; }
        [DataMember]        
        public virtual List<Traeger> Traeger { get; set; }

        #endregion
    }
}
