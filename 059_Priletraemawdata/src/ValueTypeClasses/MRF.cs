/*
 * Represents a number made of AANr, LfdNr, Quelle and Jahr, parsed from text and formatted in an
 * old and a new layout. Assigning Text runs Validate, which matches the static regex and fills the
 * four integers; on failure the prior text is restored and the exception rethrown, leaving the
 * fields unchanged. Equality and hashing use only the four integers, never the text.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;

namespace Priletra.emaw.data.ValueTypeClasses
{
  [DataContract(IsReference = true)]
  [Serializable()]
  public class MRF : CommonValueTypeBase
  {
    #region Konstruktoren

    public MRF()
    {
    }

    public MRF(string MrfText)
    {
      Text = MrfText;
    }

    #endregion Konstruktoren

    #region Eigenschaften

    [DataMember]
    public int AANr { get; set; }
    [DataMember]
    public int LfdNr { get; set; }
    [DataMember]
    public int Quelle { get; set; }
    [DataMember]
    public int Jahr { get; set; }

    [NotMapped]
    public string Text
    {
      [Obsolete("Altes MRF-Format für das neue Format: ToStringNew([optional] Teilverfahren)")]
      get
      {
        // The text is built from ToString only while it is null; once set or built, the stored
        // string is returned as is.
        if (_Text == null)
          _Text = this.ToString();
        return _Text;
      }
      set
      {
        // Keeps the prior text so a failed Validate, including Regex.Match throwing on null,
        // leaves the object as it was.
        string altText = _Text;
        _Text = value;
        try
        {
          Validate();
        }
        catch
        {
          _Text = altText;
          throw;
        }
      }
    }

    #endregion Eigenschaften

    #region Methoden

    public override string ToString()
    {
      // Quelle 1 is the default and is left out: AANr 7, LfdNr 12, Jahr 5 gives 007/12/05, and
      // Quelle 3 gives 007/12/3/05.
      if (this.Quelle != 1)
        return $"{this.AANr:000}/{this.LfdNr}/{this.Quelle}/{this.Jahr:00}";
      else
        return $"{this.AANr:000}/{this.LfdNr}/{this.Jahr:00}";
    }

    [Obsolete("Altes MRF-Format für das neue Format: ToStringNew([optional] Teilverfahren)")]
    public string ToStringExtended()
    {
      return $"{this.AANr:000}/{this.LfdNr}/{this.Quelle}/{this.Jahr:00}";
    }

    public string ToStringNew(string Teilverfahren = null)
    {
      int iTeilverfahren;

      // Quelle always follows Jahr here, and a numeric Teilverfahren is appended with two digits:
      // "4" gives 007/12/05/1/04, while blank or non-numeric input adds nothing.
      return $"{this.AANr:000}/{this.LfdNr}/{this.Jahr:00}/{this.Quelle}" + (string.IsNullOrWhiteSpace(Teilverfahren) || !int.TryParse(Teilverfahren, out iTeilverfahren) ? "" : "/" + iTeilverfahren.ToString("00"));
    }

    public void Validate()
    {
      Match m = _MrfRegEx.Match(_Text);

      // A match also needs a two-digit Jahr before or after the one-digit Quelle; 123/45/2/4
      // matches the pattern but holds only Quelle digits, so it is rejected.
      if (!m.Success || (!m.Groups["JahrVorOderOhneQuelle"].Success && !m.Groups["JahrNachQuelle"].Success))
      {
        throw new ArgumentException("Die Maßnahmenummer stimmt nicht mit dem vorgegebenen Format (AA-Nr./lfd. Nr./Jahr oder AA-Nr./lfd. Nr./Jahr/Quelle) überein.");
      }

      this.AANr = int.Parse(m.Groups["AANr"].Value);
      this.LfdNr = int.Parse(m.Groups["LfdNr"].Value);
      // Without any Quelle digit, as in 123/45/24, Quelle becomes 1.
      this.Quelle = m.Groups["QuelleVorJahr"].Success ? int.Parse(m.Groups["QuelleVorJahr"].Value) : m.Groups["QuelleNachJahr"].Success ? int.Parse(m.Groups["QuelleNachJahr"].Value) : 1;
      this.Jahr = m.Groups["JahrVorOderOhneQuelle"].Success ? int.Parse(m.Groups["JahrVorOderOhneQuelle"].Value) : int.Parse(m.Groups["JahrNachQuelle"].Value);
    }

    #endregion Methoden

    #region Operatoren

    public static bool operator ==(MRF Mrf1, MRF Mrf2)
    {
      if (ReferenceEquals(Mrf1, Mrf2))
        return true;

      if (((object)Mrf1 == null) || ((object)Mrf2 == null))
        return false;

      return (Mrf1.AANr == Mrf2.AANr) && (Mrf1.LfdNr == Mrf2.LfdNr) && (Mrf1.Quelle == Mrf2.Quelle) && (Mrf1.Jahr == Mrf2.Jahr);
    }

    public static bool operator !=(MRF Mrf1, MRF Mrf2)
    {
      return !(Mrf1 == Mrf2);
    }

    public override bool Equals(object O)
    {
      return this == (O as MRF);
    }

    public override int GetHashCode()
    {
      return this.AANr ^ this.LfdNr ^ this.Quelle ^ this.Jahr;
    }

    #endregion Operatoren

    #region private Objekte

    private string _Text;

    static private Regex _MrfRegEx = new Regex(@"(?:[^0-9]|^)(?<AANr>[0-9]{3})/(?<LfdNr>[0-9]{1,6})/(?:(?<QuelleVorJahr>[0-9])|(?<JahrVorOderOhneQuelle>[0-9]{2}))(?:/(?:(?<QuelleNachJahr>[0-9])|(?<JahrNachQuelle>[0-9]{2})))?(?:/(?<Vz>[0-9]{2}))?(?:[^0-9]|$)", RegexOptions.Compiled);

    #endregion
  }
}
