/*
 * Plain public fields with no logic, holding two strings and a set of double totals that callers
 * fill and read directly.
 */
using JetBrains.Annotations;

namespace Raldero.Tokens;

public class AwSummen
{

	/// <summary>
	/// PublicAPI tells JetBrains code analysis these fields are used from outside, so it does not
	/// report them as unused.
	/// </summary>
	[PublicAPI]
	public string kuerzel;
	[PublicAPI]
	public string bezeichnung;
	[PublicAPI]
	public double daysMonth;
	[PublicAPI]
	public double planDaysMonth;
	[PublicAPI]
	public double anwesendStundenMonth;
	[PublicAPI]
	public double fehlStundenMonth;
	[PublicAPI]
	public double planStundenMonth;
	[PublicAPI]
	public double daysAll;
	[PublicAPI]
	public double anwesendStundenAll;
	[PublicAPI]
	public double fehlStundenAll;
	[PublicAPI]
	public double planStundenAll;
	[PublicAPI]
	public double daysAllToEndMonth;
	[PublicAPI]
	public double PlanDaysAllToEndMonth;
	[PublicAPI]    
	public double PlanDaysAll;
}
