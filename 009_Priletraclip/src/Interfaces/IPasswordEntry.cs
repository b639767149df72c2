/*
 * Internal contract exposing a command that takes the password as a string.
 */
using Priletra.clip.Common;

namespace Priletra.clip.Interfaces;

interface IPasswordEntry
{
    RelayCommand<string> PasswordEnterCommand { get; }

}
