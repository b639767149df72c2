/*
 * Turns one placement result record into a DataClass report row, with one builder for each record
 * shape, from records that carry Verbleib, Tätigkeit and Beginn down to the bare
 * EinrichtungErgebnis. Every builder copies the Vermittlung date and the Anzeigename, copies
 * whichever optional columns its record type has, and sets a matching Show_ flag for each column.
 * Each flag comes from the record's Vermittlungsart code and the module's visibility properties.
 * Codes 1, 2 and 3 pair with the AV, BV and MV properties, while Verbleib pairs code 0 with NV and
 * code 3 with MV. Each builder then stores the code as an int and as description text, with a null
 * code read as 0.
 */
using System;
using DevExpress.Data;
using Priletra.life.Enumerations;

namespace Priletra.life
{
  public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
  {
    #region ErzeugeMitVerbleibTätigkeitBeginn

    /// <summary>
    /// Fullest record shape, filling all four value columns. Example: with Vermittlungsart 2 and
    /// IsEinrichtungSichtbarBV true, Show_Einrichtung is true whatever the AV and MV properties
    /// hold, because only the clause whose code matches can be true.
    /// </summary>
    private BerichtVermittlungsergebnisModule.DataClass ErzeugeMitVerbleibTätigkeitBeginn(EinrichtungMitVerbleibTätigkeitBeginn<int?, DateTime?, string, string, string, DateTime?> erg)
    {
      // Since && binds tighter than ||, each clause pairs one visibility property with one code. A
      // null Vermittlungsart fails every HasValue test, so it leaves every Show_ flag false.
      BerichtVermittlungsergebnisModule.DataClass dataClass = new BerichtVermittlungsergebnisModule.DataClass()
      {
        Vermittlungsdatum = erg.VermittlungDatum, 
        Einrichtung = erg.Anzeigename, 
        Show_Einrichtung = this.IsEinrichtungSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsEinrichtungSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsEinrichtungSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3, 
        Verbleib = erg.AussagenVerbleib
      };
      // Verbleib is the only column tied to code 0. With code 0 the flag follows
      // IsVerbleibSichtbarNV, with code 3 it follows IsVerbleibSichtbarMV, and with code 1 or 2
      // this expression is false.
      dataClass.Show_Verbleib = this.IsVerbleibSichtbarNV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 0 || this.IsVerbleibSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3;
      // Copied unchanged from the record's Taetigkeit field; a null stays null.
      dataClass.Tätigkeit = erg.Taetigkeit;
      // Checks the same codes 1, 2 and 3 as Show_Einrichtung but against the Tätigkeit properties,
      // so a code 0 row never gets Show_Tätigkeit true.
      dataClass.Show_Tätigkeit = this.IsTätigkeitSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsTätigkeitSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsTätigkeitSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3;
      // Beginn takes VermittlungWirksamAb, a separate date from the VermittlungDatum stored in
      // Vermittlungsdatum.
      dataClass.Beginn = erg.VermittlungWirksamAb;
      // Same 1/2/3 pattern, read against the Beginn visibility properties.
      dataClass.Show_Beginn = this.IsBeginnSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsBeginnSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsBeginnSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3;
      // Here a null code becomes 0, while the flags above treated null as matching nothing. A
      // record without a code therefore reports kind 0 but, unlike a real 0 with
      // IsVerbleibSichtbarNV set, gets Show_Verbleib false.
      dataClass.VermittlungsartInt = erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0;
      // The text is the description of the same defaulted value in the Vermittlungsarten enum, so
      // VermittlungsartInt and Vermittlungsart always describe one code.
      dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0, typeof (Raldero.Types.Enums.Vermittlungsarten), true);
      return dataClass;
    }

    #endregion // ErzeugeMitVerbleibTätigkeitBeginn

    #region ErzeugeMitVerbleibTätigkeit

    /// <summary>
    /// Same steps as the full builder but without Beginn. Beginn and Show_Beginn are not assigned,
    /// so they keep what a new DataClass holds.
    /// </summary>
    private BerichtVermittlungsergebnisModule.DataClass ErzeugeMitVerbleibTätigkeit(EinrichtungMitVerbleibTätigkeit<int?, DateTime?, string, string, string> erg)
    {
      BerichtVermittlungsergebnisModule.DataClass dataClass = new BerichtVermittlungsergebnisModule.DataClass()
      {
        Vermittlungsdatum = erg.VermittlungDatum, 
        Einrichtung = erg.Anzeigename, 
        Show_Einrichtung = this.IsEinrichtungSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsEinrichtungSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsEinrichtungSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3, 
        Verbleib = erg.AussagenVerbleib
      };
      // As in every Verbleib builder here, codes 1 and 2 never set this flag.
      dataClass.Show_Verbleib = this.IsVerbleibSichtbarNV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 0 || this.IsVerbleibSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3;
      dataClass.Tätigkeit = erg.Taetigkeit;
      // The AV, BV and MV Tätigkeit properties decide visibility for codes 1, 2 and 3
      // respectively.
      dataClass.Show_Tätigkeit = this.IsTätigkeitSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsTätigkeitSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsTätigkeitSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3;
      // A null code is stored as 0, as in the other builders.
      dataClass.VermittlungsartInt = erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0;
      dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0, typeof (Raldero.Types.Enums.Vermittlungsarten), true);
      return dataClass;
    }

    #endregion // ErzeugeMitVerbleibTätigkeit

    #region ErzeugeMitVerbleibBeginn

    /// <summary>
    /// Covers Verbleib and Beginn without Tätigkeit. Tätigkeit and Show_Tätigkeit are left as the
    /// new DataClass holds them.
    /// </summary>
    private BerichtVermittlungsergebnisModule.DataClass ErzeugeMitVerbleibBeginn(EinrichtungMitVerbleibBeginn<int?, DateTime?, string, string, DateTime?> erg)
    {
      BerichtVermittlungsergebnisModule.DataClass dataClass = new BerichtVermittlungsergebnisModule.DataClass()
      {
        Vermittlungsdatum = erg.VermittlungDatum, 
        Einrichtung = erg.Anzeigename, 
        Show_Einrichtung = this.IsEinrichtungSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsEinrichtungSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsEinrichtungSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3, 
        Verbleib = erg.AussagenVerbleib
      };
      // Code 0 is shown through NV and code 3 through MV; a null code shows nothing.
      dataClass.Show_Verbleib = this.IsVerbleibSichtbarNV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 0 || this.IsVerbleibSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3;
      // The begin date is again taken from VermittlungWirksamAb.
      dataClass.Beginn = erg.VermittlungWirksamAb;
      dataClass.Show_Beginn = this.IsBeginnSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsBeginnSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsBeginnSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3;
      // The int and the text use the same null-to-0 default, so they stay in step.
      dataClass.VermittlungsartInt = erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0;
      dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0, typeof (Raldero.Types.Enums.Vermittlungsarten), true);
      return dataClass;
    }

    #endregion // ErzeugeMitVerbleibBeginn

    #region ErzeugeMitVerbleib

    /// <summary>
    /// Only Verbleib is added beside the Einrichtung columns. Tätigkeit, Beginn and their flags are
    /// not assigned.
    /// </summary>
    private BerichtVermittlungsergebnisModule.DataClass ErzeugeMitVerbleib(EinrichtungMitVerbleib<int?, DateTime?, string, string> erg)
    {
      BerichtVermittlungsergebnisModule.DataClass dataClass = new BerichtVermittlungsergebnisModule.DataClass()
      {
        Vermittlungsdatum = erg.VermittlungDatum, 
        Einrichtung = erg.Anzeigename, 
        Show_Einrichtung = this.IsEinrichtungSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsEinrichtungSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsEinrichtungSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3, 
        Verbleib = erg.AussagenVerbleib
      };
      // For a code 0 record, this may be the only Show_ flag set true, since Show_Einrichtung
      // needs code 1, 2 or 3.
      dataClass.Show_Verbleib = this.IsVerbleibSichtbarNV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 0 || this.IsVerbleibSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3;
      dataClass.VermittlungsartInt = erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0;
      dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0, typeof (Raldero.Types.Enums.Vermittlungsarten), true);
      return dataClass;
    }

    #endregion // ErzeugeMitVerbleib

    #region ErzeugeMitTätigkeitBeginn

    /// <summary>
    /// Covers Tätigkeit and Beginn without Verbleib, with all value columns set in the initializer.
    /// Show_Verbleib is not assigned, so even a code 0 row gets no Verbleib flag from this builder.
    /// </summary>
    private BerichtVermittlungsergebnisModule.DataClass ErzeugeMitTätigkeitBeginn(
      EinrichtungMitTätigkeitBeginn<int?, DateTime?, string, string, DateTime?> erg)
    {
      BerichtVermittlungsergebnisModule.DataClass dataClass = new BerichtVermittlungsergebnisModule.DataClass()
      {
        Vermittlungsdatum = erg.VermittlungDatum, 
        Einrichtung = erg.Anzeigename, 
        Show_Einrichtung = this.IsEinrichtungSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsEinrichtungSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsEinrichtungSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3, 
        Tätigkeit = erg.Taetigkeit, 
        Show_Tätigkeit = this.IsTätigkeitSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsTätigkeitSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsTätigkeitSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3, 
        Beginn = erg.VermittlungWirksamAb, 
        Show_Beginn = this.IsBeginnSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsBeginnSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsBeginnSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3
      };
      // The code and its text are set after the initializer, each reading a null code as 0.
      dataClass.VermittlungsartInt = erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0;
      dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0, typeof (Raldero.Types.Enums.Vermittlungsarten), true);
      return dataClass;
    }

    #endregion // ErzeugeMitTätigkeitBeginn

    #region ErzeugeMitTätigkeit

    /// <summary>
    /// Covers Tätigkeit alone beside the Einrichtung columns. Beginn and Verbleib are not assigned.
    /// </summary>
    private BerichtVermittlungsergebnisModule.DataClass ErzeugeMitTätigkeit(
      EinrichtungMitTätigkeit<int?, DateTime?, string, string> erg)
    {
      BerichtVermittlungsergebnisModule.DataClass dataClass = new BerichtVermittlungsergebnisModule.DataClass()
      {
        Vermittlungsdatum = erg.VermittlungDatum, 
        Einrichtung = erg.Anzeigename, 
        Show_Einrichtung = this.IsEinrichtungSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsEinrichtungSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsEinrichtungSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3, 
        Tätigkeit = erg.Taetigkeit, 
        Show_Tätigkeit = this.IsTätigkeitSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsTätigkeitSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsTätigkeitSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3
      };
      // The stored int is what the enum description below is looked up by.
      dataClass.VermittlungsartInt = erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0;
      dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0, typeof (Raldero.Types.Enums.Vermittlungsarten), true);
      return dataClass;
    }

    #endregion // ErzeugeMitTätigkeit

    #region ErzeugeMitBeginn

    /// <summary>
    /// Covers Beginn alone beside the Einrichtung columns. Tätigkeit and Verbleib are not assigned.
    /// </summary>
    private BerichtVermittlungsergebnisModule.DataClass ErzeugeMitBeginn(
      EinrichtungMitBeginn<int?, DateTime?, string, DateTime?> erg)
    {
      BerichtVermittlungsergebnisModule.DataClass dataClass = new BerichtVermittlungsergebnisModule.DataClass()
      {
        Vermittlungsdatum = erg.VermittlungDatum, 
        Einrichtung = erg.Anzeigename, 
        Show_Einrichtung = this.IsEinrichtungSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsEinrichtungSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsEinrichtungSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3, 
        Beginn = erg.VermittlungWirksamAb, 
        Show_Beginn = this.IsBeginnSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsBeginnSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsBeginnSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3
      };
      // A null code is stored as 0, so the row carries a number even when the record had none.
      dataClass.VermittlungsartInt = erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0;
      dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0, typeof (Raldero.Types.Enums.Vermittlungsarten), true);
      return dataClass;
    }

    #endregion // ErzeugeMitBeginn

    #region ErzeugeDataClass

    /// <summary>
    /// Smallest shape, with only the date, the Anzeigename and the code. Show_Einrichtung is the
    /// only flag set, so a code 0 or null row gets no Show_ flag set true by this builder.
    /// </summary>
    private BerichtVermittlungsergebnisModule.DataClass ErzeugeDataClass(EinrichtungErgebnis<int?, DateTime?, string> erg)
    {
      BerichtVermittlungsergebnisModule.DataClass dataClass = new BerichtVermittlungsergebnisModule.DataClass()
      {
        Vermittlungsdatum = erg.VermittlungDatum, 
        Einrichtung = erg.Anzeigename, 
        Show_Einrichtung = this.IsEinrichtungSichtbarAV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 1 || this.IsEinrichtungSichtbarBV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 2 || this.IsEinrichtungSichtbarMV && erg.Vermittlungsart.HasValue && erg.Vermittlungsart.GetValueOrDefault() == 3
      };
      // The same defaulting as every builder applies, so rows from all record shapes carry a
      // non-null code.
      dataClass.VermittlungsartInt = erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0;
      // The third argument, true, is passed in every builder alike, so all rows get their
      // description text the same way.
      dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart.HasValue ? erg.Vermittlungsart.Value : 0, typeof (Raldero.Types.Enums.Vermittlungsarten), true);
      return dataClass;
    }

    #endregion // ErzeugeDataClass
  }
}
