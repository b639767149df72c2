/*
 * Carries one named extra property whose stored text is reshaped on read according to the numeric
 * DatenTyp code, while entries flagged as links pass through unchanged.
 */
using Priletra.life.ValueConverter;

namespace Priletra.life.Content.Allgemein
{
    public class AdditionalPropertyEntryViewModel
    {
        public AdditionalPropertyEntryViewModel() { }
        public string Bezeichnung { get; set; }
        private string _Eintrag;
        public string Eintrag
        {
            get
            {
                // A null IsLink counts as not a link; for code 2, "TRUE" yields the key name "Ja",
                // "false" yields "Nein", and anything else or null yields empty text.
                if (!IsLink.HasValue || IsLink == false)
                {
                    if (DatenTyp == 2)
                        return _Eintrag == null ? "" : _Eintrag.ToLower() == "true" ? nameof(Resources.Strings.Ja) : _Eintrag.ToLower() == "false" ? nameof(Resources.Strings.Nein) : "";
                    else if(DatenTyp == 4)
                        return StringToDoubleConverter.Instance.Convert(_Eintrag).ToString();
                }

                return _Eintrag;
            }
            set
            {
                _Eintrag = value;
            }
        }
        public int DatenTyp { get; set; }
        public bool? IsLink { get; set; }
    }
}
