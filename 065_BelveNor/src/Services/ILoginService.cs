/*
 * Login contract: check state, log in asynchronously returning a Result, log out, and read login
 * information.
 */
using System.Threading.Tasks;

namespace BelveNor.Services;

public interface ILoginService<T,TErr>
{
	bool IsLoggedIn();
	Task<Result<T,TErr>> StartLogIn();
	Task<bool> StartLogout();
	T GetLoginInformation();

}
