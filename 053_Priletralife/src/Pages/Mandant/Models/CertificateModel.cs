/*
 * A plain data holder with a user id, a nullable DateTime and a flag.
 */
namespace Priletra.life.Pages.Mandant.Models;

public class CertificateModel
{
	public int UserId { get; set; }
	public DateTime? Bis { get; set; }
	public bool Sec { get; set; }
}
