/*
 * Plain id and name pair with no behavior.
 */
namespace Priletra.cleverReach.Model;

public class GroupID
{
    public int id { get; set; }
    public string? name { get; set; }
}
