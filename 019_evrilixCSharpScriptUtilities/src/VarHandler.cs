/*
 * Getter and setter callback signatures that address a value by object name and variable name.
 */
namespace evrilix.CSharpScript.Utilities
{
  public delegate object VarHandlerGet(string objectName, string variableName);
  public delegate void VarHandlerSet(string objectName, string variableName, object parameter);
}
