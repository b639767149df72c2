/*
 * Holds a section's id, status, optional default type-level id, short code, name, period and
 * technical data, and builds a display label from them.
 */
using DevExpress.XtraRichEdit.Model;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public class AbschnittModel
    {
        public int ID;
        public AbschnittStatus Status;
        public int? DefaultTypStufeID;

        public string Kürzel;

        /// <summary>
        /// Gives e.g. "Name (K)", plus " (Gelöscht)" when TechDaten marks it deleted; TechDaten
        /// must be set first.
        /// </summary>
        public string DisplayText => $"{Name} ({Kürzel})" + (TechDaten.Geloescht ? " (Gelöscht)" : "");

        public string Name { get; set; }

        public ZeitraumType Zeitraum { get; set; }

        public TechDatenType TechDaten { get; set; }
    }

}
