/// <summary>
/// Its static constructor calls ThrowLicenseException once, on the class's first use, so calling
/// the empty Placeholder just triggers that call.
/// </summary>
internal static class LicenseCheck
{
    static LicenseCheck()
    {
        Z.Expressions.ExceptionMessage.ThrowLicenseException();
    }
    
    internal static void Placeholder()
    {
    }
}
