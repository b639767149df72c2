/*
 * Fixed action codes: Add 0, Edit 1, Delete 2 and Copy 3.
 */
namespace Priletra.life
{
    public enum ReponsibilityActions
    {
        Add = 0,
        Edit = 1,
        Delete = 2,
        Copy = 3
    }
}
