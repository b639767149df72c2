/*
 * Bundles what a print job needs: the document and temp paths, the participant, the report model,
 * a version string and a user name. The class is marked serializable.
 */
using System;

namespace Priletra.note.common.Models
{
    [Serializable]
    public class PrintFileViewModel
    {
        public PrintFileViewModel()
        {

        }

        /// <summary>
        /// The DocumentPath argument is stored in DocumentFilename. Username is not set here and
        /// stays null until assigned.
        /// </summary>
        public PrintFileViewModel(string DocumentPath, string TempPath, Teilnehmer Tn, BerichtsheftPrintModel Model, string Version)
        {
            this.TempPath = TempPath;
            this.Tn = Tn;
            this.Model = Model;
            this.Version = Version;
            this.DocumentFilename = DocumentPath;
        }

        public string TempPath { get; set; }
        public string DocumentFilename { get; set; }
        public Teilnehmer Tn { get; set; }
        public BerichtsheftPrintModel Model { get; set; }
        public string Version { get; set; }
        public string Username { get; set; }
    }
}
