/*
 * Distinguishes the three kinds of account: personal, project and cash.
 */
namespace Priletra.life.Content.Finanzen
{
    public enum AccountTypes
    {
        Personal,
        Project,
        Cash
    }
}
