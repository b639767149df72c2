/*
 * Holds the choices of a print request: the preview and design flags, the chosen period and date,
 * and the list of periods offered for selection.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Priletra.note.common.Models
{
    public class BerichtsheftPrintParameter
    {
        public bool IsPreview { get; set; }
        public bool IsDesign { get; set; }

        private ZeitraumType _SelectedZeitraum;
        public ZeitraumType SelectedZeitraum
        {
            get => _SelectedZeitraum;
            // Setting the period also rewrites SelectedZeitraumText as Von and Bis joined by "|",
            // the same format as BerichtsheftZeitraumauswahlModel.ZeitraumText. Setting the text
            // directly does not update SelectedZeitraum.
            set { _SelectedZeitraum = value; SelectedZeitraumText = value.Von.ToString() + "|" + value.Bis.ToString(); }
        }
        
        public string SelectedZeitraumText { get; set; }

        private DateTime _SelectedDatum;

        /// <summary>
        /// Marks the value as a date shown as "Zeitraum", required, with the German error message
        /// given.
        /// </summary>
        [DataType(DataType.Date), Display(Name = "Zeitraum"), Required(ErrorMessage = "Bitte den Zeitraum auswählen.")]
        public DateTime SelectedDatum
        {
            get => _SelectedDatum;
            set
            {
                _SelectedDatum = value;
            }
        }

        public List<BerichtsheftZeitraumauswahlModel> Zeitraumauswahl { get; set; } = new List<BerichtsheftZeitraumauswahlModel>();


    }
}
