/*
 * Codes the contract form as a combination of fixed-term or permanent with full-time or part-time,
 * as 1 to 4, plus 9 for no information.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Resources.TS2010Enumerations;

      //https://www.tk.de/resource/blob/2023028/6ed34de4b8213e6021290b85c5f2fe74/Downkode-Kennzeichenkatalog-2015-2016-data.pdf page 98
      public enum Vertragsformen
      {
          /// <summary>
          /// Each value sets only a Display name, and its Description is empty.
          /// </summary>
          [Display(
              Name = "Unbefristet, Vollzeit" ,
              Description = "")]
          UnbefristetVollzeit = 1,

          [Display(
              Name =  "Unbefristet, Teilzeit" ,
              Description = "")]
          UnbefristetTeilzeit = 2,

          [Display(
              Name = "Befristet, Vollzeit",
              Description = "")]
          BefristetVollzeit = 3,

          [Display(
              Name = "Befristet, Teilzeit",
              Description = "")]
          BefristetTeilzeit = 4,
      
          /// <summary>
          /// Code 9 stands for no information and is labelled for the LBR context.
          /// </summary>
          [Display(
              Name = "keine Angabe (LBR)",
              Description = "")]
          kA = 9
      }
