/*
 * Codes the highest general school-leaving qualification as 1 to 4, plus 9 for unknown, with
 * explicit numbers that are stored as they stand. Each value has a Display name and a German
 * description saying which certificates count as equivalent.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Resources.TS2010Enumerations;

      /// <summary>
      /// Verbatim descriptions keep their line breaks and source indentation, so displayed text
      /// contains those spaces unless a caller normalizes them.
      /// </summary>
      public enum HöchsteAllgemeinbildendeSchulabschlüsse
      {
          /// <summary>
          /// Code 1 covers schooling that was abandoned or ended without success.
          /// </summary>
          [Display(
              Name = "Ohne Schulabschluss",
              Description = "Schule wurde vorzeitig abgebrochen bzw. ohne erfolgreichen Abschluss beendet.")]
          OhneSchulabschluss = 1,

          /// <summary>
          /// Code 2 also takes special-school leaving certificates, a completed BVJ, and grade 8 or
          /// 9 certificates from GDR polytechnic schools.
          /// </summary>
          [Display(
              Name = "Haupt-/Volksschulabschluss",
              Description = @"Abschlusszeugnis der Hauptschule. 
                               Gleichwertig sind Sonderschulabschluss, erfolgreicher Abschluss eines Berufsvorbereitungsjahres (BVJ) und 
                               Abschluss der 8. oder 9. Klasse an einer allgemeinbildenden polytechnischen Oberschule der ehemaligen Deutschen Demokratischen Republik (DDR).")]
          HauptVolksschulabschluss = 2,

          /// <summary>
          /// Code 3 also takes promotion into grade 11 of a Gymnasium and GDR grade 10
          /// certificates.
          /// </summary>
          [Display(
              Name = "Mittlere Reife oder gleichwertiger Abschluss",
              Description = @"Mittlere Reife: Abschlusszeugnis einer Realschule (oder Mittelschule), eines Realschulzweiges an einer Gesamtschule oder einer Abendrealschule. 
                               Gleichwertig sind Versetzungszeugnis in die 11. Klasse eines Gymnasiums, das Abschlusszeugnis einer Berufsaufbau- oder einer teilqualifizierenden 
                               Berufsfachschule und Abschluss der 10. Klasse einer allgemeinbildenden polytechnischen Oberschule der ehemaligen DDR.")]
          MittlereReifeOderGleichwertigerAbschluss = 3,

          /// <summary>
          /// Code 4 groups the general and the subject-restricted higher-education entrance
          /// qualification under one value.
          /// </summary>
          [Display(
              Name = "Abitur/Fachabitur",
              Description = @"Das Abitur bzw. die allgemeine Hochschulreife wird an einem Gymnasium oder einer integrierten
                               Gesamtschule erworben. Gleichwertig ist der Abschluss der erweiterten Oberschule
                               in der ehemaligen DDR.
                               Das Fachabitur (fachgebundene Hochschulreife oder Fachhochschulreife) wird u.a. durch Abschluss
                               einer Fachoberschule, Berufsoberschule, einer Höheren Handelsschule oder an einem
                               Berufskolleg erworben (in den Bundesländern unterschiedlich geregelt).")]
          AbiturFachabitur = 4,

          /// <summary>
          /// Code 9 is a last resort; when unsure between two choices, the description asks for the
          /// closest one instead.
          /// </summary>
          [Display(
              Name = "Abschluss unbekannt",
              Description = @"Die Schlüsselzahl 9 ist möglichst zu vermeiden und sollte nur gewählt werden, wenn überhaupt
                               keine Informationen zum Schulabschluss vorliegen. In den Fällen, in denen Unsicherheit
                               zwischen zwei Alternativen besteht, ist auf jeden Fall die am ehesten zutreffende Alternative
                               zu wählen.")]
          AbschlussUnbekannt = 9
      }
