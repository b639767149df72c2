/*
 * Fixed names and settings, grouped by area in nested structs: cache, compiler, engine,
 * executable, logger, modules and parser. Each value is static readonly, so it is set once, when
 * its struct's statics first initialize, and is read without any instance of the struct. Most
 * values are literal strings, but the logger values are computed at runtime from the current
 * environment.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace evrilix.CSharpScript.Utilities
{
  public static class Constants
  {
    public struct CACHE
    {
      public static readonly int DEFAULTCACHEDITEMS = 50;
      public static readonly string DEBUGSCRIPTPOSTFIX = "_DebugInformationIncludedInScript";
      public static readonly string DEFAULTCACHENAME = "evrilixCSharpScriptDefaultCacheDir";
    }

    public struct COMPILER
    {
      public static readonly string ASSEMBLYNAME = "evrilix.CSharpScript.ScriptAssembly";
    }

    public struct CSHARPSCRIPTENGINE
    {
      public static readonly string CACHEFILENAME = "evrilixCSharpScriptCache_v3.cache";
      public static readonly string TEMPFOLDERPREFIX = "evrilixCSharpScript_";
    }

    public struct EXE
    {
      /// <summary>
      /// The extension is stored without a leading dot, so a caller building a file name must add
      /// one.
      /// </summary>
      public static readonly string SCRIPTFILEEXTENSION = "csscript";
    }

    public struct LOGGER
    {
      /// <summary>
      /// This is built from the current user's temp directory, so the full path differs between
      /// users and machines.
      /// </summary>
      public static readonly string LOGFILENAME = Path.Combine(Path.GetTempPath(), "evrilixCSharpScript.log");
      /// <summary>
      /// The running process's name is read only once, on first use; Format with one placeholder
      /// just returns that name unchanged.
      /// </summary>
      public static readonly string PROCESSNAME = string.Format("{0}", Process.GetCurrentProcess().ProcessName);
      /// <summary>
      /// Ten space characters, the same as new string(' ', 10).
      /// </summary>
      public static readonly string WHITESPACEINDENT = new string(Enumerable.Repeat(' ', 10).ToArray());
    }

    public struct MISC
    {
      public static readonly string INTERFACEMODULENAME = "evrilix.CSharpScript31.Interface.x64";
      public static readonly string ENGINEMODULENAME = "evrilix.CSharpScript31.Engine.x64";
    }

    public struct PARSER
    {
      public static readonly string CONSTPROPERTYFIELDPREFIX = "_";
      public static readonly string COPYRIGHTTEXT = "Copyright © evrilix GmbH";
      public static readonly string DUMMYMETHODNAME = "MethodToBeReplacedByMain_IG2A683HSE1M";
      public static readonly string ENTRYPOINTMETHODNAME = "Main";
      public static readonly string GENERICFUNCTIONNAME = "GenericFunctionHandler";
      public static readonly string GENERICGETTERNAME = "GenericGetterMethod";
      public static readonly string GENERICSETTERNAME = "GenericSetterMethod";
      public static readonly string MAINCLASSNAME = "CSharpScript";
      public static readonly string NAMESPACENAME = "evrilixCSharpScript";
      public static readonly string SCRIPTOBJECTNAME = "WScript";
    }
  }
}
