/*
 * Groups string constants for the login service; SINGLE_LOGIN is the only one.
 */
namespace BelveNor.Services.QlDbLoginService
{
  public static class Const
  {
    public const string SINGLE_LOGIN = "SingleLogin";
  }
}
