/*
 * Callback signature taking object name, variable name and arguments, returning an object.
 */
namespace evrilix.CSharpScript.Utilities
{
  public delegate object FunctionHandler(string objectName, string variableName, object[] parameter);
}
