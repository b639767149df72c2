/*
 * Exception for an invalid identity; its three constructors pass message and inner exception
 * straight to Exception.
 */
using System;
using Raldero.Components.Extensions;
using Priletra.life.Managers.Session;

namespace Priletra.life.Identity;

public class IdentityInvalidException:Exception
{
    public IdentityInvalidException ()
    {
    }

    public IdentityInvalidException (string message):base (message)
    {
    }

    public IdentityInvalidException (string message,Exception innerException):base (message,innerException)
    {
    }
}
