/*
 * Adds the order-specific part of a responsibility assignment to ZustaendigkeitenBase: a required
 * order key, an optional Kursform code and the Auftrag navigation. It also reports fixed import
 * name and category strings.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]    
    [DataContract(IsReference=true)]
    public class AuftraegeZustaendigkeiten : ZustaendigkeitenBase, IImportable
    {
        [NotMapped]
        public string ImportName { get { return "Projekte (Zuständigkeiten)"; } }
        [NotMapped]
        public string ImportCategory { get { return "Organisation"; } }

        public AuftraegeZustaendigkeiten()
        {
		}

		/// <summary>
		/// Required foreign key behind Auftrag.
		/// </summary>
		[DataMember()]
		public int AuftragID { get; set; }

        /// <summary>
        /// Nullable, so an assignment need not name a Kursform.
        /// </summary>
        [DataMember()]
        public int? Kursform { get; set; }

		[DataMember()]
		[Browsable(false)]
		public virtual Auftraege Auftrag { get; set; }
	}
}
