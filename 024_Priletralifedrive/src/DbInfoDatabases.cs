/*
 * Holds one database entry as plain settable properties with no checks or logic between them:
 * database name, customer name and number, an optional activation range, long and short names, and
 * a connection string. It is marked Serializable so the runtime's serializers accept it.
 */
using System;

namespace Priletra.life.drive
{
  
  
  [Serializable()]
  public class DbInfoDatabases
  {
    #region Variablen

    private string _Databasename;
    private string _CustomerName;
    private int _CustomerNo;
    /// <summary>
    /// Both activation bounds are nullable, with null meaning unset, and nothing here checks that
    /// From comes before To.
    /// </summary>
    private DateTime? _ActivationFrom;
    private DateTime? _ActivationTo;
    private string _Longname;
    private string _Shortname;
    private string _ConnectionString;

    #endregion

    #region Konstruktoren

    /// <summary>
    /// Leaves the strings null, CustomerNo at 0 and both dates null.
    /// </summary>
    public DbInfoDatabases()
    {
    }

    #endregion

    #region Eigenschaften
    public string Databasename
    {
      get
      {
        return _Databasename;
      }
      set
      {
        _Databasename = value;
      }
    }
    public string CustomerName
    {
      get
      {
        return _CustomerName;
      }
      set
      {
        _CustomerName = value;
      }
    }
    public int CustomerNo
    {
      get
      {
        return _CustomerNo;
      }
      set
      {
        _CustomerNo = value;
      }
    }
    public DateTime? ActivationFrom
    {
      get
      {
        return _ActivationFrom;
      }
      set
      {
        _ActivationFrom = value;
      }
    }
    public DateTime? ActivationTo
    {
      get
      {
        return _ActivationTo;
      }
      set
      {
        _ActivationTo = value;
      }
    }
    public string Longname
    {
      get
      {
        return _Longname;
      }
      set
      {
        _Longname = value;
      }
    }
    public string Shortname
    {
      get
      {
        return _Shortname;
      }
      set
      {
        _Shortname = value;
      }
    }
    
    public string ConnectionString
    {
      get
      {
        return _ConnectionString;
      }
      set
      {
        _ConnectionString = value;
      }
    }

    #endregion
  }

}
