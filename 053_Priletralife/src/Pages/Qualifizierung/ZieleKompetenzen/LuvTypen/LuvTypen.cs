/*
 * Empty classes with no members: LuvTypeBase and three subclasses that derive from it.
 */
using Raldero.Components.Models;
using Raldero.Components.UI;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen
{
	public class LuvTypeBase
	{

	}
	public class StartLuv : LuvTypeBase
	{


	}

	public class VerlaufLuv : LuvTypeBase
	{


	}
	public class AbschlussLuv : LuvTypeBase
	{

	}
}
