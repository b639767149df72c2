// Gap: SelectCaseNz, written from its callers in 053 and 066 (they import Raldero.Infrastructure.Extensions or
// name Infrastructure.Extensions.IntegerExtensions). Like Priletra.common's SelectCase, but the cases
// start at one ("Nz": no case for zero): 1.SelectCaseNz("ein Tag", "{} Tage") gives "ein Tag",
// 3 gives "3 Tage"; zero and larger numbers take the last case.
namespace Raldero.Infrastructure.Extensions
{
    public static class IntegerExtensions
    {
        public static string SelectCaseNz(this int Number, params string[] Args)
        {
            return Args[Number >= 1 ? Math.Min(Number - 1, Args.Length - 1) : Args.Length - 1].Replace("{}", Number.ToString());
        }
    }
}
