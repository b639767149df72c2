/*
 * Codes the highest vocational or academic qualification from 1 (none) up to 6 (doctorate), plus 9
 * for unknown, with explicit numbers that are stored as they stand. The values rise with the level
 * of the qualification, and each carries a Display name and a German verbatim description whose
 * line breaks and indentation are kept in the text.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Resources.TS2010Enumerations;

      //TS-Only
      //Ausbildung 
      public enum HöchsteBeruflicheAusbildungsabschlüsse
      {
          /// <summary>
          /// Code 1 also applies to people still in BBiG or HWO training without an earlier
          /// qualification, to dropouts, to on-the-job instruction and a completed BGJ, and to
          /// add-on courses such as languages or IT skills.
          /// </summary>
          [Display(
              Name = "Ohne beruflichen Ausbildungsabschluss",
              Description = @"Kein Ausbildungsabschluss liegt vor bei
                               Beschäftigten, die sich in einer betrieblichen oder überbetrieblichen Ausbildung nach
                               dem Berufsbildungsgesetz (BBiG) oder der Handwerksordnung (HWO) befinden und noch
                               über keinen anderen bzw. weiteren beruflichen Ausbildungsabschluss verfügen, 
                               vorzeitigem Abbruch der Ausbildung, 
                               betrieblichen Anlerntätigkeiten, 
                               Abschluss eines Berufsgrundbildungsjahres (BGJ), 
                               und Weiterbildungskursen, die die bisherige Ausbildung lediglich ergänzen, wie z.B. IT-Kenntnisse,
                               Fremdsprachen, Bilanzbuchhaltung, Controlling, Marketing.")]
          OhneBeruflichenAusbildungsabschluss = 1,

          /// <summary>
          /// Code 2 covers recognized dual training and full-qualification vocational schools, for
          /// example elderly-care schools.
          /// </summary>
          [Display(
              Name = "Abschluss einer anerkannten Berufsausbildung",
              Description = @"Betriebliche oder außerbetriebliche Ausbildung nach dem BBiG, der HWO oder auch eine Berufsausbildung
                               an einer vollqualifizierenden Berufsfachschule (z.B. Altenpflege, Assistenten
                               in unterschiedlichen Bereichen) bzw. an entsprechenden Berufskollegs.")]
          AbschlussEinerAnerkanntenBerufsausbildung = 2,

          /// <summary>
          /// Code 3 covers master craftsman exams, technician schools and other non-academic
          /// further-training titles that build on a first qualification.
          /// </summary>
          [Display(
              Name = "Meister-/Techniker- oder gleichwertiger Fachschulabschluss",
              Description = @"Abschluss durch Meisterprüfung vor einer Kammer (z.B. Handwerkskammer);
                               an einer Fach-/Technikerschule (Staatlich geprüfter Techniker in unterschiedlichen Bereichen)
                               sowie sonstige Abschlüsse in nicht akademischen Fortbildungsberufen, die auf
                               einer Erstausbildung aufbauen, z.B. Fachwirt, Fachkaufmann, Betriebswirt IHK/HWK oder
                               Abschlüsse an den Fachschulen der ehemaligen DDR.")]
          MeisterTechnikerOderGleichwertigerFachschulabschluss = 3,

          /// <summary>
          /// Code 4 is the first academic degree, whatever kind of institution awards it.
          /// </summary>
          [Display(
              Name = "Bachelor",
              Description = @"Bachelor ist der erste akademische Grad nach Abschluss einer wissenschaftlichen Ausbildung.
                               Ein Bachelor-Abschluss wird z.B. an einer Hochschule, Universität, Technischen Hochschule,
                               Fachhochschule oder Berufsakademie erworben. Beispiele: Bachelor of Arts (B.A.),
                               Bachelor of Science (B. Sc.), Bachelor of Engineering (B. Eng.).")]
          Bachelor = 4,

          /// <summary>
          /// Code 5 merges the Diplom, Magister, Master and Staatsexamen into one value.
          /// </summary>
          [Display(
              Name = "Diplom/Magister/Master/Staatsexamen",
              Description = @"Abschluss z.B. an einer Hochschule, Universität, Technischen Hochschule, Fachhochschule,
                               Kunsthochschule, Pädagogischen Hochschule, ehemaligen Ingenieursschule.")]
          DiplomMagisterMasterStaatsexamen = 5,

          /// <summary>
          /// Code 6 covers the doctorate and also the habilitation.
          /// </summary>
          [Display(
              Name = "Promotion",
              Description = @"Abschluss des akademischen Grades eines Doktortitels oder Habilitation.")]
          Promotion = 6,

          /// <summary>
          /// Code 9 should be avoided; with partial information the closest alternative is to be
          /// chosen.
          /// </summary>
          [Display(
              Name = "Abschluss unbekannt",
              Description = @"Die Schlüsselzahl 9 ist möglichst zu vermeiden und sollte nur gewählt werden, wenn überhaupt
                               keine Informationen zum Ausbildungsabschluss vorliegen. In den Fällen, in denen
                               Unsicherheit zwischen zwei Alternativen besteht, ist auf jeden Fall die am ehesten zutreffende
                               Alternative zu wählen.")]
          AbschlussUnbekannt = 9
      }
