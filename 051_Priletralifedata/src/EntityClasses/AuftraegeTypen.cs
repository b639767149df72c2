/*
 * Defines the persisted, data-contract-serializable order-type entity and its links to its related
 * lists, such as termination reasons, stages, offers, orders and access rights. It also exposes a
 * typed view of the Eigenschaften text through EnhancedProps. That view is cached and rebuilt only
 * when the string's hash code changes. So reading EnhancedProps repeatedly does not call
 * PropertyManager again unless Eigenschaften was replaced with a string that hashes differently.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]    
	[DataContract(IsReference=true)]
    public class AuftraegeTypen : CommonEntityBase, ISupportsEnhancedProperties<AuftragstypEnhancedProperties>, ISupportsEnhancedProperties
    {
        /// <summary>
        /// Hash of the Eigenschaften value that enhPropsCache was built from, with -1 standing for
        /// null. It starts at 0, so the first read with a null Eigenschaften (-1) still triggers a
        /// load. NotMapped keeps it out of the database mapping, and without DataMember it is not
        /// part of the data contract.
        /// </summary>
        [NotMapped]
        private int lastPropsStringHash = 0;
        /// <summary>
        /// Last parsed result returned by EnhancedProps. It stays null until the first read of that
        /// property.
        /// </summary>
        [NotMapped]
        private AuftragstypEnhancedProperties enhPropsCache = null;

        [NotMapped]
        public AuftragstypEnhancedProperties EnhancedProps
        {
            get
            {
                // Example: Eigenschaften is null on the first read, so -1 differs from 0 and the
                // properties are loaded and -1 is stored. Later reads with null reuse the cache.
                // Assigning a new string with a different hash forces a reload.
                if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
                {
                    // The hash is recorded only after loading, so if GetEnhancedProperties throws,
                    // the next read tries again.
                    enhPropsCache = PropertyManager.GetEnhancedProperties<AuftragstypEnhancedProperties>(this, false);
                    lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
                }
                return enhPropsCache;
            }
        }

		/// <summary>
		/// Every navigation collection starts as an empty list, so a newly constructed instance
		/// exposes no null collections.
		/// </summary>
		public AuftraegeTypen()
        {
			this.Beendigungsgründe = new List<Beendigungsgruende>();
			this.Verbleibsgründe = new List<Verbleibsgruende>();
            this.Angebote = new List<Angebote>();
			this.Auftraege = new List<Auftraege>();
			this.Standardstufen = new List<AuftraegeTypenStandardstufen>();
			this.Ausschreibungen = new List<Ausschreibungen>();
			this.Produktgruppen = new List<Produktgruppen>();
			this.AnwesenheitsschluesselVorlagen = new List<AnwesenheitsschluesselVorlagen>();
			this.Berichtsprofile = new List<Berichtsprofile>();
            this.AccessRights = new List<AccessRights>();
		}

		/// <summary>
		/// Raw text that EnhancedProps parses. Replacing it invalidates the cached view.
		/// </summary>
		[DataMember()]
		public string Eigenschaften { get; set; }

		[DataMember()]
		[Key()]
		public int ID { get; set; }

		[DataMember()]
		public string Bezeichnung { get; set; }

		[DataMember()]
		public string Kuerzel { get; set; }

		[DataMember()]
		public string Kurzname { get; set; }

		[DataMember()]
		public string KurznameStartLuV { get; set; }

		[DataMember()]
		public string KurznameVerlaufLuV { get; set; }

		[DataMember()]
		public string KurznameAbschlussLuV { get; set; }

		[DataMember()]
		public string Verfahrenszweig { get; set; }

		[DataMember()]
		public bool Stufenverwendung { get; set; }

		[DataMember()]
		public bool EmawUnterstuetzung { get; set; }

		[DataMember()]
		public bool InGeUnterstuetzung { get; set; }

		[DataMember()]
		public bool LUVerforderlich { get; set; }

		[DataMember()]
		public bool AWerforderlich { get; set; }

		[DataMember()]
		public bool FWerforderlich { get; set; }

		[DataMember()]
		public int AWArt { get; set; }

		[DataMember()]
		public string GesetzlicheGrundlage { get; set; }

		[DataMember()]
		public string KürzelAnzeige { get; set; }

		[DataMember()]
		public virtual List<Beendigungsgruende> Beendigungsgründe { get; set; }

		[DataMember()]
		public virtual List<Verbleibsgruende> Verbleibsgründe { get; set; }

		[DataMember()]
		public virtual List<Angebote> Angebote { get; set; }

		[DataMember()]
		public virtual List<Auftraege> Auftraege { get; set; }

		[DataMember()]
		public virtual List<AuftraegeTypenStandardstufen> Standardstufen { get; set; }

		[DataMember()]
		public virtual List<Ausschreibungen> Ausschreibungen { get; set; }

		[DataMember()]
		public virtual List<Produktgruppen> Produktgruppen { get; set; }

		[DataMember()]
		public virtual List<AnwesenheitsschluesselVorlagen> AnwesenheitsschluesselVorlagen { get; set; }

		[DataMember()]
		public virtual List<Berichtsprofile> Berichtsprofile { get; set; }

		[DataMember()]
		public virtual List<AccessRights> AccessRights { get; set; }
	}
}
