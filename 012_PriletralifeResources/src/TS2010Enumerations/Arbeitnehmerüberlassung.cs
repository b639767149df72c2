/*
 * Codes whether an employee is leased out to third parties, with a Display name and description on
 * each value. The numbers 1, 2 and 9 are the stored codes, not ordinal positions.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Resources.TS2010Enumerations;

      //TS-Values
      //https://www.tk.de/resource/blob/2023028/6ed34de4b8213e6021290b85c5f2fe74/Downkode-Kennzeichenkatalog-2015-2016-data.pdf page 97ff
      public enum Arbeitnehmerüberlassung
      {
          [Display(
              Name = "Nein",
              Description = "Das Stammpersonal (z.B. in der Verwaltung) wird mit '1' verschlüsselt.")]
          Nein = 1,

          [Display(
              Name = "Ja",
              Description = "Arbeitnehmer, die an Dritte verliehen werden, sind mit '2' zu verschlüsseln.")]
          Ja = 2,

          /// <summary>
          /// Code 9 means no information; its description says to choose it in the LBR context.
          /// </summary>
          [Display(
              Name = "keine Angabe (LBR)",
              Description = "keine Angabe (im Rahmen LBR immer auszuwählen)")]
          kA = 9
      }
