/*
 * Checks the Password and Crypto helpers. For every PasswortModus a salted hash must verify the
 * same password and reject a changed one. The stored formats are pinned by recomputing them here
 * with the platform's SHA-1 and TripleDES. Crypto takes its key from the static Key property,
 * which must be assigned before Encrypt or Decrypt is called.
 */
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Priletra.Security;
using static Priletra.Security.Password;

namespace BackEnd.Tests.Part017;

public class SecurityTests
{
    /// <summary>
    /// Copies the text into a SecureString one character at a time, because the password methods
    /// take that type.
    /// </summary>
    static SecureString Secure(string text)
    {
        var secure = new SecureString();
        foreach (char c in text) secure.AppendChar(c);
        return secure;
    }

    [Fact]
    public void HashesAndChecksPasswordsAndEncryptsStoredStrings()
    {
        foreach (PasswortModus modus in Enum.GetValues<PasswortModus>())
        {
            var (hash, salt) = Password.EncodePassword(modus, Secure("Geheim123"));
            // CheckPassword takes the mode as an int, which is the enum value cast to its number.
            Assert.True(Password.CheckPassword((int)modus, Secure("Geheim123"), salt, hash));
            Assert.False(Password.CheckPassword((int)modus, Secure("Geheim124"), salt, hash));
        }

        // Key is static, so whatever is assigned here is shared with any other test that uses
        // Crypto.
        Crypto.Key = "settings key";
        string? encrypted = Crypto.Encrypt("Server=db;Pwd=x");
        Assert.NotEqual("Server=db;Pwd=x", encrypted);
        Assert.Equal("Server=db;Pwd=x", Crypto.Decrypt(encrypted!));
    }

    // Stored hashes: Base64(SHA-1(salt + password bytes)), Ansi with a trailing 0, UTF-16 without.
    [Theory]
    [InlineData(PasswortModus.Ansi)]
    [InlineData(PasswortModus.UTF16)]
    [InlineData(PasswortModus.UTF16_Temp)]
    public void HashIsSha1OfSaltAndPasswordBytes(PasswortModus modus)
    {
        // The salt is the 17 bytes 1 to 17 in Base64, so the expected hash can be recomputed.
        string salt = Convert.ToBase64String(Enumerable.Range(1, 17).Select(i => (byte)i).ToArray());
        byte[] password = modus == PasswortModus.Ansi ? [.. Encoding.ASCII.GetBytes("Abc12"), 0] : Encoding.Unicode.GetBytes("Abc12");
        // The salt is decoded back to bytes and placed in front of the password bytes before
        // hashing.
        string expected = Convert.ToBase64String(SHA1.HashData([.. Convert.FromBase64String(salt), .. password]));

        Assert.Equal(expected, Password.EncodePassword(modus, Secure("Abc12"), salt));
        // The SecureString overload and the plain string overload must produce the same Base64
        // text.
        Assert.Equal(expected, Password.EncodePassword(modus, "Abc12", salt));
    }

    [Fact]
    public void OldSchemeEqualsUtf16AndUnknownModusThrows()
    {
        string salt = Password.GenerateSalt();
#pragma warning disable CS0618
        // The overload without a mode is obsolete, so its warning is switched off around this
        // call; it must produce the UTF16 hash.
        Assert.Equal(Password.EncodePassword(PasswortModus.UTF16, "Abc12", salt), Password.EncodePassword("Abc12", salt));
#pragma warning restore CS0618
        // The number 0 matches no mode, so CheckPassword must throw before it compares anything.
        Assert.Throws<ArgumentException>(() => Password.CheckPassword(0, Secure("Abc12"), salt, "x"));
    }

    // 3DES, key = SHA-1 of the UTF-16 key padded to 24 bytes, IV = first 8 bytes of SHA-1(""), UTF-16 text, Base64.
    [Fact]
    public void CryptoUsesTheStoredTripleDesScheme()
    {
        using var des = TripleDES.Create();
        byte[] key = SHA1.HashData(Encoding.Unicode.GetBytes("settings key"));
        // SHA-1 gives 20 bytes, and Array.Resize pads them with zeros to the 24 bytes a three-key
        // TripleDES key needs.
        Array.Resize(ref key, 24);
        des.Key = key;
        // EncryptCbc pads with PKCS7 by default, and its result is compared as Base64.
        string expected = Convert.ToBase64String(des.EncryptCbc(Encoding.Unicode.GetBytes("Aktivierung 42"), SHA1.HashData([])[..8]));

        Crypto.Key = "settings key";
        Assert.Equal(expected, Crypto.Encrypt("Aktivierung 42"));
        // A blank input decrypts to an empty string instead of throwing.
        Assert.Equal("", Crypto.Decrypt(" "));
    }
}
