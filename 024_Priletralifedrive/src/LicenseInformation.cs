/*
 * Describes a license result for one database: a status flag with a message, an allowed database
 * version range with a text for violations, and a list of per-module entries. LicenseInfo owns a
 * list of LicenseInfoModules that both of its constructors create empty, so Modules is not null
 * right after construction. Both classes are marked Serializable and hold plain properties with no
 * validation.
 */
using System.Collections.Generic;

namespace Priletra.life.drive
{
  [System.Serializable()]
  public class LicenseInfo
  {

    #region Variablen
    private string _Databasename;

    private bool _Status;

    private string _StatusMessage;

    /// <summary>
    /// MinDbVersion and MaxDbVersion default to 0, and nothing here checks Min &lt;= Max or
    /// compares them with an actual version.
    /// </summary>
    private int _MinDbVersion;

    private int _MaxDbVersion;

    private string _VersionViolationText;

    /// <summary>
    /// The Modules setter accepts null or a shared list and replaces the one the constructor
    /// created.
    /// </summary>
    private List<LicenseInfoModules> _Modules;
    #endregion

    #region Konstruktoren
    /// <summary>
    /// Standardkonstruktor
    /// </summary>
    public LicenseInfo()
    {
      // The list is created through the property, so a fresh object can have modules added at
      // once.
      Modules = new List<LicenseInfoModules>();
    }
    
    public LicenseInfo(string Databasename)
    {
      // The empty list is created before the name is stored, and a null name is stored as is.
      Modules = new List<LicenseInfoModules>();
      
      this.Databasename = Databasename;
    }
    #endregion

    #region Eigenschaften
    /// <summary>
    /// Property für <see cref="LicenseInfo.Databasename"/>
    /// </summary>
    public string Databasename
    {
      get { return _Databasename; }
      set { _Databasename = value; }
    }

    /// <summary>
    /// Property für <see cref="LicenseInfo.Status"/>
    /// </summary>
    public bool Status
    {
      get { return _Status; }
      set { _Status = value; }
    }

    /// <summary>
    /// Property für <see cref="LicenseInfo.StatusMessage"/>
    /// </summary>
    public string StatusMessage
    {
      get { return _StatusMessage; }
      set { _StatusMessage = value; }
    }

    /// <summary>
    /// Property für <see cref="LicenseInfo.MinDbVersion"/>
    /// </summary>
    public int MinDbVersion
    {
      get { return _MinDbVersion; }
      set { _MinDbVersion = value; }
    }

    /// <summary>
    /// Property für <see cref="LicenseInfo.MaxDbVersion"/>
    /// </summary>
    public int MaxDbVersion
    {
      get { return _MaxDbVersion; }
      set { _MaxDbVersion = value; }
    }

    /// <summary>
    /// Property für <see cref="LicenseInfo.VersionViolationText"/>
    /// </summary>
    public string VersionViolationText
    {
      get { return _VersionViolationText; }
      set { _VersionViolationText = value; }
    }

    /// <summary>
    /// Property für <see cref="LicenseInfo.Modules"/>
    /// </summary>
    public List<LicenseInfoModules> Modules
    {
      get { return _Modules; }
      set { _Modules = value; }
    }
    #endregion

  }

  /// <summary>
  /// One module entry in LicenseInfo.Modules; no constructor takes MandantID, so it stays null
  /// unless set afterwards.
  /// </summary>
  [System.Serializable()]
  public class LicenseInfoModules
  {

    #region Variablen
    private string _Modulename;

    private int _Berechnungsgrundlage;

    /// <summary>
    /// Stored as a double although the overloaded constructor takes an int, so a value passed there
    /// is whole, for example 5 becomes 5.0; only the setter can give it a fraction.
    /// </summary>
    private double _MinBerechnungsgrundlage;
    
    /// <summary>
    /// Defaults to 0 through the field default or the optional constructor parameter.
    /// </summary>
    private int _SpeicherplatzMB;

    private int? _MandantID;
    #endregion

    #region Konstruktoren
    /// <summary>
    /// Standardkonstruktor
    /// </summary>
    public LicenseInfoModules()
    {
    }

    /// <summary>
    /// Überladener Konstruktor
    /// </summary>
    /// <param name="Modulename">Setzt <see cref="LicenseInfoModules.Modulename"/></param>
    /// <param name="Berechnungsgrundlage">Setzt <see cref="LicenseInfoModules.Berechnungsgrundlage"/></param>
    /// <param name="MinBerechnungsgrundlage">Setzt <see cref="LicenseInfoModules.MinBerechnungsgrundlage"/></param>
    /// <param name="SpeicherplatzMB">Setzt <see cref="LicenseInfoModules.SpeicherplatzMB"/></param> 
    public LicenseInfoModules(string Modulename, int Berechnungsgrundlage, int MinBerechnungsgrundlage, int SpeicherplatzMB = 0)
    {
      // Each value goes through its property setter, and MandantID is left null.
      this.Modulename = Modulename;
      this.Berechnungsgrundlage = Berechnungsgrundlage;
      this.MinBerechnungsgrundlage = MinBerechnungsgrundlage;
      this.SpeicherplatzMB = SpeicherplatzMB;
    }
    #endregion

    #region Eigenschaften
    /// <summary>
    /// Property für <see cref="LicenseInfoModules.Modulename"/>
    /// </summary>
    public string Modulename
    {
      get { return _Modulename; }
      set { _Modulename = value; }
    }

    /// <summary>
    /// Property für <see cref="LicenseInfoModules.Berechnungsgrundlage"/>
    /// </summary>
    public int Berechnungsgrundlage
    {
      get { return _Berechnungsgrundlage; }
      set { _Berechnungsgrundlage = value; }
    }

    /// <summary>
    /// Property für <see cref="LicenseInfoModules.MinBerechnungsgrundlage"/>
    /// </summary>
    public double MinBerechnungsgrundlage
    {
      get { return _MinBerechnungsgrundlage; }
      set { _MinBerechnungsgrundlage = value; }
    }
    
    /// <summary>
    /// Property für <see cref="LicenseInfoModules.SpeicherplatzMB"/>
    /// </summary>
    public int SpeicherplatzMB
    {
      get { return _SpeicherplatzMB; }
      set { _SpeicherplatzMB = value; }
    }

    /// <summary>
    /// Property für <see cref="LicenseInfoModules.MandantID"/>
    /// </summary>
    public int? MandantID
    {
      get { return _MandantID; }
      set { _MandantID = value; }
    }
    #endregion

  }

}
