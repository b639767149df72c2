/*
 * Exception carrying a fixed message about a user having no license; takes no arguments.
 */
using System;

namespace Priletra.life;

public class MissingLicenseException : Exception
{
    public MissingLicenseException(): base("No license avaliable for this user."){}
}
