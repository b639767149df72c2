/*
 * Internal contract for load options that can take a password.
 */
namespace Priletra.clip.Interfaces;

interface ILoadOptions
{
    void SetPassword(string password);
}
