/*
 * Holds one profiling form entry for a picker: profile and form ids, analysis and form names,
 * state and date, displayed as the form name with the analysis in parentheses.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using System;
using Raldero.Components.Editors;
using Raldero.Types.Enums;

namespace Priletra.life.Controls.SelectEdit
{
    public class ProfilingSelectEditModel : SelectEditBaseModel
    { 
      public long ProfileId { get; set; }
      public long FormularId { get; set; }
      public string Analyse { get; set; }
      public string Formular { get; set; }
      public ProfilingFormState Status { get; set; }
      public DateTime Datum { get; set; }



      /// <summary>
      /// For example, Formular "A" with Analyse "B" gives "A (B)". A null part becomes empty text.
      /// </summary>
      public override string ToString() => Formular + " (" + Analyse + ")";
    }
        
}
