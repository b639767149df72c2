/*
 * Builds one static table of postal codes, each with its place name and that name's comparison
 * form.
 */
using Priletra.Resources;
using System.Linq;

namespace Priletra.life {
	class KundenStatistikPlzOrtDataModel {

		/// <summary>
		/// int.Parse throws on any non-numeric code, which makes the class's static initialisation
		/// fail.
		/// </summary>
		internal static KundenStatistikPlzOrtDataModel[] PlzListe = [.. new PLZ().Postleitzahlen.Select(x => new KundenStatistikPlzOrtDataModel() { Plz = int.Parse(x.PLZ), Ort = x.Ort, CompareOrt = KundenStatistikStandortDataModel.ToCompareOrt(x.Ort) })];

		public int Plz;
		public string Ort;
		public string CompareOrt;
	}
}
