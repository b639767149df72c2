/*
 * Hashes passwords with a salt and SHA1. A password, given as a string or a SecureString, is
 * copied into unmanaged memory as ANSI or UTF-16. The pointer overload then puts the decoded
 * Base64 salt in front of the password bytes, hashes the result and returns it as Base64. Storing
 * a password uses the overload that makes a fresh salt and returns hash and salt together.
 * CheckPassword recomputes the hash from the stored mode and salt and compares strings, so mode,
 * salt and encoding must match those used at storage.
 */
namespace Priletra.Security;

using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;

public class Password
{
    /// <summary>
    /// Prüft Klartextpasswort
    /// </summary>
    /// <param name="Modus">Kodierung des Kennworts für gespeichertes Passwort</param>
    /// <param name="Password">Passwort das überprüft werden soll</param>
    /// <param name="Salt">Salt der zum Passwort gehört</param>
    /// <param name="passwdFromDB">gespeicherestes Passwort</param>
    /// <returns>True wenn Passwort gültig</returns>
    public static bool CheckPassword(int Modus, SecureString Password, string Salt, string passwdFromDB)
    {
        // Modus comes in as the stored int and is only cast. A value outside 1–3, such as 0, is
        // marshalled as Unicode, and the switch in the pointer overload then throws
        // ArgumentException. The final comparison is an exact, case-sensitive string match.
        string hash2Compare = EncodePassword((PasswortModus)Modus, Password, Salt);
        return passwdFromDB.Equals(hash2Compare);
    }

    /// <summary>
    /// Verschlüsselung eines Passworts mit einem bestimmten Salt. BSalt ist Base64 kodiert.
    /// </summary>
    /// <param name="Modus">Methode der Hashierung</param>
    /// <param name="Password">Passwort das verschlüsselt werden soll</param>
    /// <param name="Salt">Base64 kodiertes Salt</param>
    /// <returns>Verschlüsseltes Passwort</returns>
    public static string EncodePassword(PasswortModus Modus, string Password, string Salt)
    {
        // Copying the string into unmanaged memory lets it share the pointer-based routine with
        // SecureString. The finally block frees the buffer even when the Base64 salt is malformed
        // and the next line throws.
        var unmanagedPasswd = Modus == PasswortModus.Ansi ? Marshal.StringToHGlobalAnsi(Password) : Marshal.StringToHGlobalUni(Password);
        try
        {
            var bSalt = Convert.FromBase64String(Salt);
            return EncodePassword(Modus, Password.Length, unmanagedPasswd, bSalt);
        }
        finally
        {
            Marshal.FreeHGlobal(unmanagedPasswd);
        }
    }

    /// <summary>
    /// Kodiert das Passwort mit einem zufällig erzeugten Base64-Salt.
    /// </summary>
    /// <param name="Modus">Kodierung des char modus</param>
    /// <param name="Password">zu verschlüsselndes Passwort</param>
    /// <returns>Tupel aus verschlüsseltem Passwort und Salt</returns>
    public static (string, string) EncodePassword(PasswortModus Modus, SecureString Password)
    {
        var Salt = GenerateSalt();
        // A new salt is made on every call. The tuple is (hash, salt), and both must be stored for
        // CheckPassword.
        return (EncodePassword(Modus, Password, Salt), Salt);
    }

    /// <summary>
    /// Verschlüsselung eines Passworts mit einem bestimmten Salt. BSalt ist Base64-kodiert.
    /// </summary>
    /// <param name="Modus">Kodierung des char modus</param>
    /// <param name="Password">Passwort</param>
    /// <returns>string passwd</returns>
    public static string EncodePassword(PasswortModus Modus, SecureString Password, string Salt)
    {
        var unmanagedPasswd = Modus == PasswortModus.Ansi ? Marshal.SecureStringToGlobalAllocAnsi(Password) : Marshal.SecureStringToGlobalAllocUnicode(Password);
        try
        {
            var bSalt = Convert.FromBase64String(Salt);

            return EncodePassword(Modus, Password.Length, unmanagedPasswd, bSalt);
        }
        finally
        {
            // The free call must match how the buffer was allocated, so it branches on the same
            // Ansi test as the allocation.
            if (Modus == PasswortModus.Ansi) { Marshal.ZeroFreeGlobalAllocAnsi(unmanagedPasswd); }
            else { Marshal.ZeroFreeGlobalAllocUnicode(unmanagedPasswd); }
        }
    }

    /// <summary>
    /// unmanagedByteArray must hold at least pwdLength times the character size in bytes, because
    /// that many bytes are copied from it.
    /// </summary>
    public static string EncodePassword(PasswortModus Modus, int pwdLength, IntPtr unmanagedByteArray, byte[] bSalt)
    {
        int maxCharsize;
        switch (Modus)
        {
            case PasswortModus.Ansi:
                maxCharsize = 1;
                break;
            case PasswortModus.UTF16:
            // UTF16_Temp is hashed exactly like UTF16.
            case PasswortModus.UTF16_Temp:
                maxCharsize = 2;
                break;
            default:
                throw new ArgumentException(Modus + " is not implemented");
        }

        var charsize = maxCharsize;
        var pwdSize = pwdLength * charsize; // Anzahl Bytes des Passworts
        // Ansi, length 5: charsize 1, pwdSize 5, array 5 - 0 + 1 = 6. Five bytes are copied, and
        // the sixth stays 0 and is hashed too. UTF16, length 5: pwdSize 10, array 10 - 1 + 1 = 10.
        // All ten bytes are copied, so no zero byte follows the password.
        var Pwd_Null_Terminated_Bytes = new byte[pwdSize - (charsize - 1) + 1]; // Länge des Null-terminated Strings + \0 hinten anhängen

        // Kopiert die native byte[] in ein managed byte[]
        Marshal.Copy(unmanagedByteArray, Pwd_Null_Terminated_Bytes, 0, pwdSize);

        // Setze managed byte[], kombiniert Salt-Bytes und Passwort-Bytes
        var bytes = new byte[Pwd_Null_Terminated_Bytes.Length + bSalt.Length];

        // Kopiert das Salt an Position 0
        Buffer.BlockCopy(bSalt, 0, bytes, 0, bSalt.Length);

        // Kopiert den Null-terminated String mit Startpostion des Salts
        Buffer.BlockCopy(Pwd_Null_Terminated_Bytes, 0, bytes, bSalt.Length, Pwd_Null_Terminated_Bytes.Length);

        // Legt den hash-algorithmus fest
        var sha = SHA1.Create();

        // Berechnet den Hash
        var encariedbytes = sha.ComputeHash(bytes);

        // Gibt es Base64-kodiert zurück.
        return Convert.ToBase64String(encariedbytes);
    }

    /// <summary>
    /// Verschlüsselung eines Passworts mit einem bestimmten Salt. Salt ist BAse64-kodiert.
    /// Unicode-String
    /// </summary>
    [Obsolete("Nicht mehr verwendetes Verfahren. Auf Encode() mit Modus umstellen!")]
    public static string EncodePassword(string Password, string Salt)
    {
        // Erstellt ein Byte-Array von dem Passwort
        var passwordBytes = System.Text.Encoding.Unicode.GetBytes(Password);

        // Erstellt ein Byte-Array vom Salt, dass aus Base64String abgeleitet wird.
        var bSalt = Convert.FromBase64String(Salt);

        // Erstellt ein Gesamt-Bytearray bestehend aus Salt + Passwort
        var bytes = new byte[passwordBytes.Length + bSalt.Length];

        // Kopiert das Salt an Bytearray Position 0
        Buffer.BlockCopy(bSalt, 0, bytes, 0, bSalt.Length);
        // Kopiert das Passwort an die Position des SaltBytes
        Buffer.BlockCopy(passwordBytes, 0, bytes, bSalt.Length, passwordBytes.Length);

        // Legt den hash-Algorithmus fest
        var sha = SHA1.Create();

        // Berechnet den Hash
        var encariedbytes = sha.ComputeHash(bytes);

        // Gibt es Base64-kodiert zurück.
        return Convert.ToBase64String(encariedbytes);
    }

    /// <summary>
    /// Erstellt ein zufälliegn Salt in Base64-String
    /// </summary>
    public static string GenerateSalt()
    {
        // Each 17-byte salt becomes a 24-character Base64 string: six 4-character groups, the last
        // one ending in a single '=' pad.
        var salt = new byte[17];

        // Create a new instance of the RandomNumberGenerator.
        var csp = RandomNumberGenerator.Create();

        // Fills an array of bytes with a cryptographically strong sequence of random values.
        csp.GetBytes(salt);

        return Convert.ToBase64String(salt);
    }

    /// <summary>
    /// The int values are what callers store and pass to CheckPassword, so changing them would
    /// break the check of passwords already stored.
    /// </summary>
    public enum PasswortModus
    {
        Ansi = 1,
        UTF16 = 2,
        UTF16_Temp = 3
    }
}// class
