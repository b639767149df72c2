/*
 * Holds one ErkrankungsartenEnum value, set by the constructor and writable afterwards.
 */
using Raldero.Types.Enums;

namespace Priletra.life.Content.Personen.MedDat.Models;

public class DiagnoseLoadParameter
{
	public ErkrankungsartenEnum Art { get; set; }

	public DiagnoseLoadParameter(ErkrankungsartenEnum art)
		=> Art = art;
}
