/*
 * Stores an id with a type and an info string; the constructor sets all three and each stays
 * settable.
 */
namespace Priletra.Setup.Helper;

public class WorkstationPropertyInfo
{
    public WorkstationPropertyInfo(int id, string type, string info)
    {
        Id = id;
        Type = type;
        Info = info;
    }

    public int Id { get; set; }
    public string Type { get; set; }
    public string Info { get; set; }
}
