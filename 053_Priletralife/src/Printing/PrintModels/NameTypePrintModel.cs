/*
 * Copies the parts of a name plus three preformatted versions from NameType.ToString, so print
 * templates pick a layout instead of building one.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Printing.PrintModels
{
    public class NameTypePrintModel : PrintModelBase
    {
        public NameTypePrintModel(NameType item)
        {
            // A null name leaves every property null.
            if(item==null)
                return;
            Anrede = item.Anrede;
            Titel = item.Titel;
            Vorname = item.Vorname;
            Nachname = item.Nachname;
            NachnameVorname = item.ToString(NameType.NameFormat.NachnameVorname);
            VornameNachname = item.ToString(NameType.NameFormat.VornameNachname);
            AnredeNachname = item.ToString(NameType.NameFormat.AnredeNachname);
        }

        public string Anrede { get;}
        public string Titel { get;}
        public string Vorname { get;}
        public string Nachname { get;}
        public string NachnameVorname { get; }
        public string VornameNachname { get; }
        public string AnredeNachname { get; }
    }
}
