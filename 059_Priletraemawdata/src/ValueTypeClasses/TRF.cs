/*
 * Represents a number made of AANr, LfdNr, Quelle and an optional two-digit Verfahrenszweig.
 * Assigning non-null Text runs Validate, which fills the fields from the static regex and, on
 * failure, restores the prior text and rethrows. Equality and hashing compare only AANr, LfdNr and
 * Quelle, ignoring Verfahrenszweig and the text.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;

namespace Priletra.emaw.data.ValueTypeClasses
{
  [DataContract(IsReference = true)]
  [Serializable()]
  public class TRF : CommonValueTypeBase
  {
    #region Konstruktoren

    public TRF()
    {
    }

    public TRF(string TrfText)
    {
      Text = TrfText;
    }

    public TRF(TRF Trf)
    {
      // The copy leaves _Text null, so Text is rebuilt from ToString on first read.
      this.AANr = Trf.AANr;
      this.LfdNr = Trf.LfdNr;
      this.Quelle = Trf.Quelle;
      this.Verfahrenszweig = Trf.Verfahrenszweig;
    }

    #endregion Konstruktoren

    #region Eigenschaften

    [DataMember]
    public int AANr { get; set; }
    [DataMember]
    public int LfdNr { get; set; }
    [DataMember]
    public int Quelle { get; set; }
    [NotMapped]
    public string Verfahrenszweig { get; set; }

    [NotMapped]
    public string Text
    {
      get
      {
        if (_Text == null)
          _Text = this.ToString();
        return _Text;
      }
      set
      {
        string altText = _Text;
        _Text = value;

        // A null assignment skips validation and keeps the fields, so the next read rebuilds the
        // text from them.
        if (_Text != null)
        {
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
    }

    #endregion Eigenschaften

    #region Methoden

    public override string ToString()
    {
      // Quelle is always written and Verfahrenszweig never: AANr 7, LfdNr 12, Quelle 1 gives
      // 007/12/1.
      return $"{this.AANr:000}/{this.LfdNr}/{this.Quelle}";
    }
    public void Validate()
    {
      // The leading and trailing non-digit checks let the number sit inside longer text as long as
      // no digit touches it.
      Match m = _TrfRegEx.Match(_Text);

      if (!m.Success)
      {
        throw new ArgumentException("Die Trägerreferenznummer stimmt nicht mit dem vorgegebenen Format (AA-Nr./lfd. Nr./Quelle oder AA-Nr./lfd. Nr./Quelle/Verfahrenszweig) überein.");
      }
      else
      {
        this.AANr = int.Parse(m.Groups["AANr"].Value);
        this.LfdNr = int.Parse(m.Groups["LfdNr"].Value);
        // A third part of two digits is read as Verfahrenszweig, not Quelle: 123/45/07 gives
        // Quelle 1 and Verfahrenszweig "07".
        this.Quelle = m.Groups["Quelle"].Success ? int.Parse(m.Groups["Quelle"].Value) : 1;
        this.Verfahrenszweig = m.Groups["Vz"].Success ? m.Groups["Vz"].Value : null;
      }
    }

    #endregion Methoden

    #region Operatoren

    public static bool operator ==(TRF Trf1, TRF Trf2)
    {
      if (ReferenceEquals(Trf1, Trf2))
        return true;

      if (((object)Trf1 == null) || ((object)Trf2 == null))
        return false;

      return (Trf1.AANr == Trf2.AANr) && (Trf1.LfdNr == Trf2.LfdNr) && (Trf1.Quelle == Trf2.Quelle);
    }

    public static bool operator !=(TRF Trf1, TRF Trf2)
    {
      return !(Trf1 == Trf2);
    }

    public override bool Equals(object O)
    {
      return this == (O as TRF);
    }

    public override int GetHashCode()
    {
      return this.AANr ^ this.LfdNr ^ this.Quelle;
    }

    #endregion Operatoren

    #region private Objekte

    private string _Text;

    static private Regex _TrfRegEx = new Regex(@"(?:[^0-9]|^)(?<AANr>[0-9]{3})/(?<LfdNr>[0-9]{1,6})(?:/(?<Quelle>[0-9]))?(?:/(?<Vz>[0-9]{2}))?(?:[^0-9]|$)", RegexOptions.Compiled);

    #endregion
  }
}
