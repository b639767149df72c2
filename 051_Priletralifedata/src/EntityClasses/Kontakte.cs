/*
 * Models a contact organisation built on FirmenBase. It is bound to one Mandanten record through
 * the required MandantenId and also exposes a Betriebe navigation. Most of the class is
 * collections of related entities, and several share an element type: three hold PersonenInfos and
 * seven hold TeilnehmerInfos, each kept as a separate list. Links to Kontaktefilter categories go
 * through KontaktefilterReg rows rather than a direct list. The class also carries fixed import
 * labels for IImportable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Priletra.life.data.EntityClasses
{
        /// <summary>
        /// Kontakte
        /// </summary>
        [System.Serializable]
        [System.Runtime.Serialization.DataContract(IsReference=true)]
	public class Kontakte : Priletra.life.data.EntityClasses.FirmenBase, Priletra.life.data.EntityClasses.IImportable
        {
          /// <summary>
          /// All twenty-six collections start empty, so a new contact can receive related items in
          /// any of them without null checks. A collection property added later needs its own line
          /// here, or it starts as null.
          /// </summary>
          public Kontakte()
          {
			this.Filterfelder = new List<Priletra.life.data.EntityClasses.FilterfelderKontakte>();
			this.FilterkategorienReg = new List<Priletra.life.data.EntityClasses.KontaktefilterReg>();
			this.AuftraegeUnterbrechungen = new List<Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen>();
			this.Ansprechpartner = new List<Priletra.life.data.EntityClasses.KontakteAnsprechpartner>();
			this.PersonenWeitereInfos = new List<Priletra.life.data.EntityClasses.PersonenInfos>();
			this.PersonenInfos = new List<Priletra.life.data.EntityClasses.PersonenInfos>();
			this.PersonenInfosVAmt = new List<Priletra.life.data.EntityClasses.PersonenInfos>();
			this.TeilnahmeverlaufBetreuung = new List<Priletra.life.data.EntityClasses.Teilnahmeverlauf>();
			this.TeilnehmerInfosAmtsgericht = new List<Priletra.life.data.EntityClasses.TeilnehmerInfos>();
			this.TeilnehmerInfosBezugsperson = new List<Priletra.life.data.EntityClasses.TeilnehmerInfos>();
			this.TeilnehmerInfosKostenträgerWerkstatt = new List<Priletra.life.data.EntityClasses.TeilnehmerInfos>();
			this.TeilnehmerInfosKostenträgerWohnheim = new List<Priletra.life.data.EntityClasses.TeilnehmerInfos>();
			this.TeilnehmerInfosSorgerecht = new List<Priletra.life.data.EntityClasses.TeilnehmerInfos>();
			this.TeilnehmerInfosUnterbringung = new List<Priletra.life.data.EntityClasses.TeilnehmerInfos>();
			this.TeilnehmerInfosZivilrechtlicherBetreuer = new List<Priletra.life.data.EntityClasses.TeilnehmerInfos>();
			this.TeilnehmerZustaendigkeiten = new List<Priletra.life.data.EntityClasses.ZustaendigkeitenBase>();
			this.AuftraegeDebitoren = new List<Priletra.life.data.EntityClasses.AuftraegeDebitoren>();
			this.GeldtransferlistenBuchungen = new List<Priletra.life.data.EntityClasses.GeldtransferlistenBuchungen>();
			this.BerufsdatenAusbildungen = new List<Priletra.life.data.EntityClasses.BerufsdatenAusbildungen>();
			this.BerufsdatenWerdegang = new List<Priletra.life.data.EntityClasses.BerufsdatenWerdegang>();
			this.Massnahmeergebnisse = new List<Priletra.life.data.EntityClasses.Massnahmeergebnisse>();
			this.MedDatUntersuchungen = new List<Priletra.life.data.EntityClasses.MedDatUntersuchungen>();
			this.Praktika = new List<Priletra.life.data.EntityClasses.Praktika>();
			this.SchuldatenBamfTräger = new List<Priletra.life.data.EntityClasses.Schuldaten>();
			this.SchuldatenBase = new List<Priletra.life.data.EntityClasses.SchuldatenBase>();
			this.Zeugnisse = new List<Priletra.life.data.EntityClasses.Zeugnisse>();
			#region UserCode
                        #endregion
          }

		/// <summary>
		/// These are fixed import labels, and NotMapped keeps them out of the database columns.
		/// ImportCategory is the same value used by KontakteAnsprechpartner,
		/// KontakteGesprächsnotizen and both filter classes.
		/// </summary>
		[NotMapped]	
		public string ImportName { get { return "Kontakte"; } }

		[NotMapped]	
		public string ImportCategory { get { return "Organisation"; } }

		/// <summary>
		/// A required int, unlike the nullable MandantID on Kompetenzen. Every contact therefore
		/// carries a Mandant value, and an unset one reads as 0.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int MandantenId { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public virtual List<FilterfelderKontakte> Filterfelder { get; set; }

		/// <summary>
		/// Records membership in Kontaktefilter categories. Each KontaktefilterReg item pairs this
		/// contact with one category, and the same row type also fills that category's Kontakte
		/// list.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public virtual List<KontaktefilterReg> FilterkategorienReg { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<AuftraegeUnterbrechungen> AuftraegeUnterbrechungen { get; set; }

		/// <summary>
		/// Browsable(false) hides this navigation from property grids. It still carries DataMember
		/// and so still serializes.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual Betriebe Betrieb { get; set; }

		/// <summary>
		/// Ansprechpartner entries point back here through KontakteAnsprechpartner.Kontakt and its
		/// KontakteId.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public virtual List<KontakteAnsprechpartner> Ansprechpartner { get; set; }

		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; }

		/// <summary>
		/// PersonenWeitereInfos, PersonenInfos and PersonenInfosVAmt all hold PersonenInfos. An
		/// item belongs to whichever list it is added to, so code must choose the list by role, not
		/// by element type.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public virtual List<PersonenInfos> PersonenWeitereInfos { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<PersonenInfos> PersonenInfos { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<PersonenInfos> PersonenInfosVAmt { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<Teilnahmeverlauf> TeilnahmeverlaufBetreuung { get; set; }

		/// <summary>
		/// The seven TeilnehmerInfos lists that follow work the same way, one list per role such as
		/// Amtsgericht, Sorgerecht or Bezugsperson.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public virtual List<TeilnehmerInfos> TeilnehmerInfosAmtsgericht { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<TeilnehmerInfos> TeilnehmerInfosBezugsperson { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<TeilnehmerInfos> TeilnehmerInfosKostenträgerWerkstatt { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<TeilnehmerInfos> TeilnehmerInfosKostenträgerWohnheim { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<TeilnehmerInfos> TeilnehmerInfosSorgerecht { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<TeilnehmerInfos> TeilnehmerInfosUnterbringung { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<TeilnehmerInfos> TeilnehmerInfosZivilrechtlicherBetreuer { get; set; }

		/// <summary>
		/// Typed by the base class ZustaendigkeitenBase, so the list accepts instances of any type
		/// derived from it.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public virtual List<ZustaendigkeitenBase> TeilnehmerZustaendigkeiten { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<AuftraegeDebitoren> AuftraegeDebitoren { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<GeldtransferlistenBuchungen> GeldtransferlistenBuchungen { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<BerufsdatenAusbildungen> BerufsdatenAusbildungen { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<BerufsdatenWerdegang> BerufsdatenWerdegang { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<Massnahmeergebnisse> Massnahmeergebnisse { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<MedDatUntersuchungen> MedDatUntersuchungen { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<Praktika> Praktika { get; set; }

		/// <summary>
		/// SchuldatenBamfTräger holds Schuldaten while SchuldatenBase holds SchuldatenBase. They
		/// are two separate lists with different element types.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public virtual List<Schuldaten> SchuldatenBamfTräger { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<SchuldatenBase> SchuldatenBase { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<Zeugnisse> Zeugnisse { get; set; }
			#region UserCode
                #endregion
	}
}
