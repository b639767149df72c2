/*
 * Lists nine keys with explicit values 0 to 8, so stored numbers stay valid if the members are
 * reordered.
 */
namespace Priletra.life.Aw
{
    public enum AwAutoKeys
    {
        AWID = 0,
        AW2ID = 1,
        PLID = 2,
        PL2ID = 3,
        AWM = 4,
        FZM = 5,
        PLM = 6,
        BM = 7,
        AH = 8
    }
}
