using System;
using System.Linq;

namespace Priletra.life.Resources;
public class TS2010
{
    /// <summary>
    /// Positions 0-4 hold Tätigkeit, 5 school level, 6 vocational training, 7 AÜG and 8 contract
    /// form.
    /// </summary>
    private char[] _Stellen = new char[9];

    public char[] Stellen
    {
        get
        {
            // Fills each position that is still '\0', that is, not yet written to, with '9'.
            if (_Stellen.Contains('\0'))
            {
                for (int i = 0; i <= 8; i++)
                {
                    if (_Stellen[i] == 0)
                    {
                        _Stellen[i] = '9';
                    }
                }
            }

            return _Stellen;
        }
    }
    /// <summary>
    /// "Tätigkeit" (Abschnitt I der TS 2010)
    /// </summary>
    public string Tätigkeit
    {
        get
        {
            // Reads through ToString so that unset positions come back as '9'.
            return ToString().Substring(0, 5);
        }

        set
        {
            // A null value throws NullReferenceException here instead of ArgumentException.
            if (value.Length != 5)
            {
                throw new ArgumentException("The length of property Tätigkeit must be 5.");
            }

            char[] chars = value.ToCharArray();
            for (int i = 0; i <= 4; i++)
            {
                _Stellen[i] = chars[i];
            }
        }
    }
    /// <summary>
    /// "höchste Schulausbildung" (Abschnitt II Tabelle 2 der TS 2010)
    /// </summary>
    public string HöchsterSchulabschluss
    {
        get
        {
            return ToString().Substring(5, 1);
        }

        set
        {
            if (value.Length != 1)
            {
                throw new ArgumentException("The length of property HöchsterSchulabschluss must be 1.");
            }

            char[] chars = value.ToCharArray();
            _Stellen[5] = value.ToCharArray()[0];
        }
    }

    /// <summary>
    /// "höchste Berufsausbildung" (Abschnitt III Tabelle 3 der TS 2010)
    /// </summary>
    public string HöchsteBerufsausbildung
    {
        get
        {
            return ToString().Substring(6, 1);
        }

        set
        {
            if (value.Length != 1)
            {
                throw new ArgumentException("The length of property HöchsteBerufsausbildung must be 1.");
            }

            char[] chars = value.ToCharArray();
            _Stellen[6] = value.ToCharArray()[0];
        }
    }
    /// <summary>
    /// "Arbeitnehmerüberlassung" (Abschnitt IV Tabelle 4 der TS 2010)
    /// </summary>
    public string AÜG
    {
        get
        {
            return ToString().Substring(7, 1);
        }

        set
        {
            if (value.Length != 1)
            {
                throw new ArgumentException("The length of property AÜG must be 1.");
            }

            char[] chars = value.ToCharArray();
            _Stellen[7] = value.ToCharArray()[0];
        }
    }
    /// <summary>
    /// "Vertragsdauer" (Abschnitt V Tabelle 5 der TS 2010)
    /// </summary>
    public string Vertragsform
    {
        get
        {
            return ToString().Substring(8, 1);
        }

        set
        {
            if (value.Length != 1)
            {
                throw new ArgumentException("The length of property Vertragsform must be 1.");
            }

            char[] chars = value.ToCharArray();
            _Stellen[8] = value.ToCharArray()[0];
        }
    }
    /// <summary>
    /// setzt den Wert der Kennziffer nach der Taetigkeitsschluessel 2010, fehlende Stellen werden mit 9 aufgefüllt
    /// </summary>
    /// <param name="value"></param>
    public void SetValue(string value)
    {
        // Pads with nine '9's and keeps the first nine characters, so "12345" becomes "123459999"
        // and longer input is cut to nine. A null value concatenates as empty and yields
        // "999999999".
        _Stellen = (value + "999999999").Substring(0, 9).ToCharArray();
    }
    /// <summary>
    /// Liefert den Wert der Kennziffer nach der Taetigkeitsschluessel 2010
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        string result = "";
        // Join over a single string returns that string unchanged, so the result is always nine
        // characters.
        return String.Join(result, new string(Stellen));
    }
}

/// <summary>
/// stellt ein paar in den Projektressourcen definierte Resourcen bereit
/// </summary>
public static class Resources
{
    /// <summary>
    /// These fields are assigned from the project resources once, when the class is first used.
    /// </summary>
    public static byte[] BA_Logo_vector = My.Resources.Resources.LogoBA_Farbe_svg;
    public static byte[] BA_Logo_SW_vector = My.Resources.Resources.LogoBA_SW_svg;
    public static byte[] BA_Logo = My.Resources.Resources.LogoBA_Farbe;
    public static byte[] BA_Logo_SW = My.Resources.Resources.LogoBA_SW;
    public static byte[] BAMF_Logo = My.Resources.Resources.LogoBAMF_Farbe;
}
