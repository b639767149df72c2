/*
 * Holds three integer IDs and a string Wert, with no behaviour.
 */
using Priletra.life.data.EntityClasses;
namespace Priletra.life.Aw;

public class RefSmall
{
    public int FirmaID { get; set; }
    public int PersonID { get; set; }
    public int EnumID { get; set; }
    public string Wert { get; set; }

}
