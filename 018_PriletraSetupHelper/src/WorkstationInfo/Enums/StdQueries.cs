namespace Priletra.Setup.Helper.WorkstationInfo.Enums;

/// <summary>
/// Standardabfragen, die eine programmatische/zentrale Anpassung im Setup zulassen
/// </summary>
public enum StdQueries
{
  /// <summary>
  /// "ComputerName"
  /// </summary>
  ComputerNameIntern = -2,
  
  /// <summary>
  /// "HANDLE_IDENTIFIER"  
  /// </summary>
  SID = -1,

  /// <summary>
  ///  "SetApplicationVersion"
  /// </summary>
  SetAppVersion = 0,
  
  /// <summary>
  /// "ComputerName"
  /// </summary>
  ComputerName =1,
  
  /// <summary>
  /// "ComputerDomain" - NEED DEFAULT FALLBACK MESSAGE "Anmeldung" type="string" currentValue="Local"
  /// </summary>
  ComputerDomain = 2,
  
  /// <summary>
  /// "Platform"
  /// </summary>
  Platform = 3,
  
  /// <summary>
  /// "WindowsName"
  /// 10, 11 etc... Also used for compatibility check
  /// </summary>
  WindowsName = 4,
  
  /// <summary>
  /// "WindowsVersion"
  /// </summary>
  WindowsVersion = 5,
  
  /// <summary>
  /// "Culture"
  /// Default queries to be used by the CreateWorkstationInfo method (Culture = Linux-country code e.g. (de-DE) - used to set the correct language for the user interface etc.)
  /// </summary>
  Culture = 6, 
  
  /// <summary>
  /// "PhysicalMemory"
  /// </summary>
  PhysicalMemory = 7,
  
  /// <summary>
  /// "FreePhysicalMemory"
  /// </summary>
  FreePhysicalMemory = 8,
  
  /// <summary>
  /// "AvailableVirtualMemory"
  /// </summary>
  VirtualMemory = 9,

  /// <summary>
  /// "FreeVirtualMemory"
  /// </summary>
  FreeVirtualMemory = 10,

  /// <summary>
  /// "DotNetVersions"
  /// </summary>
  DotNetVersions = 11,
  
  /// <summary>
  /// "AutoUpdateMode"
  /// </summary>
  UpdateMode = 12,

}
