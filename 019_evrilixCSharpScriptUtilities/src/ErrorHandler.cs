/*
 * Callback signature for reporting one error with source, text, line, position and message.
 */
namespace evrilix.CSharpScript.Utilities
{
  public delegate void ErrorHandler(string sourceLine, string lineText, int line, int position,string errorMessage);
}
