/*
 * A plain data holder that pairs a user id with a Mandant id and an optional display name.
 */
namespace Priletra.life.Pages.Mandant.Models;

public class UserMandantModel
{
	public int UserId { get; set; }

	public int MandantId { get; set; }

	public string? MandantAnzeigename { get; set; }
}
