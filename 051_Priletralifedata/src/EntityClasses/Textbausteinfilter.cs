/*
 * Extends FilterCategoriesBase with an optional ParentID and the TextbausteinfilterReg rows that
 * connect it to Textbausteine. It is importable as "Textbausteine (Kategorien)" under "Allgemein",
 * the same category as Textbausteine.
 */
namespace Priletra.life.data.EntityClasses
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using Priletra.life.data.ValueTypeClasses;

    [Serializable()]
    [DataContract(IsReference=true)]
    public class Textbausteinfilter : FilterCategoriesBase, IImportable
    {
        public Textbausteinfilter()
        {
            this.TextbausteinfilterReg = new List<TextbausteinfilterReg>();
        }
        [NotMapped]
        public string ImportName { get { return "Textbausteine (Kategorien)"; } }

        [NotMapped]
        public string ImportCategory { get { return "Allgemein"; } }

        /// <summary>
        /// Nullable, so a category may have no parent value.
        /// </summary>
        [DataMember]
        public int?ParentID{get;set;}

        [DataMember]
        public virtual List<TextbausteinfilterReg> TextbausteinfilterReg{ get; set; }
    }
}
