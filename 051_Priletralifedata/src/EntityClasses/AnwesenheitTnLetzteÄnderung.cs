/*
 * Defines a serializable record whose composite key is TeilnahmeverlaufID, Datum and Herkunft, and
 * which carries the same data and navigation properties as AnwesenheitTn. Two unmapped properties
 * return fixed import labels. An implicit operator turns an instance into a new AnwesenheitTn by
 * copying every data and navigation property declared here, so code expecting AnwesenheitTn can
 * take this type directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses {

	[Serializable]
	[DataContract(IsReference = true)]

	public class AnwesenheitTnLetzteÄnderung : CommonEntityBase {

		/// <summary>
		/// Texte starts as an empty list; the conversion passes this same list instance on to the
		/// new AnwesenheitTn.
		/// </summary>
		public AnwesenheitTnLetzteÄnderung() {
			Texte = new List<AnwesenheitTnTexte>();

		}

		#region Properties

		/// <summary>
		/// NotMapped keeps both label properties out of the storage mapping; they have no
		/// DataMember, so they are also not serialized.
		/// </summary>
		[NotMapped]
		public string ImportName {
			get {
				return "Tn-Anwesenheiten";
			}
		}

		[NotMapped]
		public string ImportCategory {
			get {
				return "Anwesenheiten";
			}
		}

		/* -------- Keys -------- */

		[DataMember]
		[Key]
		public int TeilnahmeverlaufID { get; set; }

		/// <summary>
		/// With Datum and Herkunft also marked as keys, one row exists per Teilnahmeverlauf, day
		/// and source; a second entry with the same three values collides on the key.
		/// </summary>
		[DataMember]
		[Key]
		public DateTime Datum { get; set; }

		[DataMember]
		[Key]
		public int Herkunft { get; set; }

		/* -------- also persistent fields -------- */

		[DataMember]
		public int? AnwesenheitsschluesselID { get; set; }

		/// <summary>
		/// The Planungsschluessel IDs and the Plan minutes hold the planned side next to the
		/// recorded Anwesenheitsschluessel and minute values.
		/// </summary>
		[DataMember]
		public int? PlanungsschluesselID { get; set; }

		[DataMember]
		public int? AwMinuten { get; set; }

		[DataMember]
		public int? FehlMinuten { get; set; }

		[DataMember]
		public int? PlanAwMinuten { get; set; }

		[DataMember]
		public DateTime LetzteAenderung { get; set; }

		[DataMember]
		public int LetzteAenderungUser { get; set; }

		[DataMember]
		public long? HerkunftID { get; set; }

		[DataMember]
		public int? AnwesenheitsschluesselSekundärID { get; set; }

		[DataMember]
		public int? PlanungsschluesselSekundärID { get; set; }

		[DataMember]
		public int? AwMinutenSekundär { get; set; }

		[DataMember]
		public int? FehlMinutenSekundär { get; set; }

		[DataMember]
		public int? PlanAwMinutenSekundär { get; set; }

		/* -------- navigation properties -------- */

		[DataMember()][Browsable(false)]

		public virtual Teilnahmeverlauf? Teilnahmeverlauf { get; set; }
		/// <summary>
		/// The navigation properties are declared nullable here, while AnwesenheitTn declares them
		/// with nullable checks switched off.
		/// </summary>
		[DataMember()][Browsable(false)]

		public virtual Anwesenheitsschluessel? Anwesenheitsschluessel { get; set; }


		[DataMember()][Browsable(false)]
		public virtual Anwesenheitsschluessel? AnwesenheitsschluesselSekundär { get; set; }

		[DataMember()][Browsable(false)]

		public virtual Anwesenheitsschluessel? Planungsschluessel { get; set; }

		[DataMember()][Browsable(false)]

		public virtual Anwesenheitsschluessel? PlanungsschluesselSekundär { get; set; }

		/// <summary>
		/// This list is a DataMember but not hidden from property grids, unlike the reference
		/// properties above.
		/// </summary>
		[DataMember()]
		public virtual List<AnwesenheitTnTexte> Texte { get; set; }

		#endregion properties

		#region Conversion operator

		/// <summary>
		/// A null source throws a NullReferenceException on the first property read, because tn is
		/// dereferenced without a check.
		/// </summary>
		public static implicit operator AnwesenheitTn(AnwesenheitTnLetzteÄnderung tn) {

			// Related objects and the Texte list are assigned by reference, so edits to them
			// through the result also show through the source.
			return new AnwesenheitTn() {

				TeilnahmeverlaufID = tn.TeilnahmeverlaufID,
				Datum = tn.Datum,
				Herkunft = tn.Herkunft,
				AnwesenheitsschluesselID = tn.AnwesenheitsschluesselID,
				PlanungsschluesselID = tn.PlanungsschluesselID,
				AnwesenheitsschluesselSekundärID = tn.AnwesenheitsschluesselSekundärID,
				PlanungsschluesselSekundärID = tn.PlanungsschluesselSekundärID,
				AwMinutenSekundär = tn.AwMinutenSekundär,
				FehlMinutenSekundär = tn.FehlMinutenSekundär,
				PlanAwMinutenSekundär = tn.PlanAwMinutenSekundär,

				Teilnahmeverlauf = tn.Teilnahmeverlauf,
				Anwesenheitsschluessel = tn.Anwesenheitsschluessel,
				AnwesenheitsschluesselSekundär = tn.AnwesenheitsschluesselSekundär,
				Planungsschluessel = tn.Planungsschluessel,
				PlanungsschluesselSekundär = tn.PlanungsschluesselSekundär,
				Texte = tn.Texte,
				AwMinuten = tn.AwMinuten,
				FehlMinuten = tn.FehlMinuten,
				PlanAwMinuten = tn.PlanAwMinuten,

				LetzteAenderung = tn.LetzteAenderung,
				LetzteAenderungUser = tn.LetzteAenderungUser,

				HerkunftID = tn.HerkunftID
			};
		}

		#endregion

	}

}
