/*
 * Defines one column of a profile: its heading, variable name, description, integer codes for data
 * type, field type and aggregate, a formula, a format string and a position number.
 * Spalteneinstellungen hold per-list display settings for the column. Werte hold every value
 * entered under it across rows.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class GeldtransferlistenFelder : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
    {
		public GeldtransferlistenFelder () 
		{
			// Both collections start empty, so a new field can collect settings and values without
			// a null check.
			Spalteneinstellungen = new List<GeldtransferlistenSpalteneinstellungen>();
			Werte = new List<GeldtransferlistenWerte>();
		}
    
		[DataMember]
		[Key]
		public int ID { get; set; }

		[DataMember]
		public  int ProfilID { get; set; }

		[DataMember]
		public  string Überschrift { get; set; }

		[DataMember]
		public  string Variablenname { get; set; }

		[DataMember]
		public  string Beschreibung { get; set; }

		/// <summary>
		/// Datentyp, Feldtyp and AgregatTyp are plain ints, so nothing in this class limits their
		/// values.
		/// </summary>
		[DataMember]
		public  int Datentyp { get; set; }

		[DataMember]
		public  int Feldtyp { get; set; }

		[DataMember]
		public  string Formel { get; set; }

		[DataMember]
		public  int AgregatTyp { get; set; }

		[DataMember]
		public  string FormatString { get; set; }

		/// <summary>
		/// Reihenfolge is a plain int, and no ordering or uniqueness is enforced here.
		/// </summary>
		[DataMember]
		public  int Reihenfolge { get; set; }

		[DataMember]
		public  TechDatenType TechDaten { get; set; }

		[DataMember]
		public  string Eigenschaften { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual GeldtransferlistenProfile Profil { get; set; }

		[DataMember]
		public virtual List<GeldtransferlistenSpalteneinstellungen> Spalteneinstellungen { get; set; }

		[DataMember]
		public virtual List<GeldtransferlistenWerte> Werte { get; set; }

    }
}
