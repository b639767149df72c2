/*
 * Carries a Beziehungen entity together with the textbox content mode to use and the Name,
 * Fallbezeichnung and optional Geschlecht values.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.ViewModels.Items
{
	public record BeziehungData
    {
        /// <summary>
        /// Geschlecht defaults to null when omitted. The setters are private, so these values are
        /// fixed here.
        /// </summary>
        public BeziehungData(Beziehungen beziehung, TextboxWithChoosing.ContentModes tbContentMode, string name, string fallBezeichnung, int? geschlecht = null)
        {
            Beziehung = beziehung;
            TextboxContentMode = tbContentMode;
            Name = name;
            Fallbezeichnung = fallBezeichnung;
            Geschlecht = geschlecht;
        }
        public Beziehungen Beziehung { get; private set; }
        
        public TextboxWithChoosing.ContentModes TextboxContentMode { get; private set; }
        
        public string Name { get; private set; }
        public string Fallbezeichnung { get; private set; }
        public int? Geschlecht { get; private set; }
    }

}
