/*
 * Collects license name and key pairs and decides whether the licensed features may run. The
 * static constructor gathers pairs from app settings under three prefix spellings and from an
 * appsettings.json in the working directory, and each pair passes through AddLicense. AddLicense
 * rejects placeholders and duplicates and forwards the pair to EvalManager. ValidateLicense is the
 * gate: it checks the community switch and reuses flags cached in the shared FlagStore. Otherwise
 * it starts a trial when no license was added, or it checks each stored key with ValidateKey and
 * records the result per product code through ApplyProductLicense. GetLicenseError and the
 * TryValidateLicense overloads wrap that gate so failure comes back as false or a message instead
 * of an exception.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Z.Internal;
using Z.Internal.CodeAnalysis.CSharp;
using Z.Expressions;

internal class LicenseManager
{
    /// <summary>
    /// Trimmed (name, key) pairs added so far. ValidateLicense checks every entry, and
    /// GetLicenseError inspects the count and the first entry.
    /// </summary>
    internal static readonly ConcurrentBag<Tuple<string, string>> Licenses = new ConcurrentBag<Tuple<string, string>>();

    /// <summary>
    /// Maps the product code parsed from a license name to the name used in the signature and hash
    /// sources. A code missing from this table makes the lookup in ValidateKey throw, and that
    /// surfaces as ERROR_002.
    /// </summary>
    internal static readonly Dictionary<string, string> ProductNames = new Dictionary<string, string>
    {
        { "900", "EF Classic - Bundle" },
        { "901", "EF Classic - SQL Server" },
        { "950", "EF Classic - Standalone - Bundle" },
        { "951", "EF Classic - Standalone - SQL Server" }
    };

    /// <summary>
    /// Single shared store whose two nullable flags cache the validation outcome; a null flag means
    /// no decision has been recorded for it yet.
    /// </summary>
    internal static readonly FlagStore Settings = new FlagStore();

    /// <summary>
    /// Every read and write of the flags in this class goes through this factory, which returns the
    /// one Settings instance.
    /// </summary>
    internal static readonly Func<FlagStore> SettingsFactory = () => Settings;

    /// <summary>
    /// Stays null until a config value sets it. Once it has a value, later prefixes no longer
    /// change it, so the first non-empty setting found wins.
    /// </summary>
    public static bool? IsCommunity;

    static LicenseManager()
    {
        // Prefixes are tried in this order and each may contribute its own pair; an identical pair
        // found again is dropped by AddLicense.
        AddLicenseFromAppSettings("Z_EntityFramework_Classic_");
        AddLicenseFromAppSettings("Z-EntityFramework-Classic-");
        AddLicenseFromAppSettings("Z.EntityFramework.Classic.");

        var jsonLicenses = new List<Tuple<string, string>>();
        // If this key appears anywhere in the json text, compared ignoring case, the json file
        // contributes no licenses at all.
        var jsonConfigKey = "DRALAVELProjects_DisableLicenseFromJson";
        try
        {
            // The file is looked up in the process's current working directory.
            var jsonPath = Directory.GetCurrentDirectory() + "/appsettings.json";
            if (File.Exists(jsonPath))
            {
                var jsonContent = File.ReadAllText(jsonPath);
                if (!string.IsNullOrEmpty(jsonContent) && !jsonContent.ToLowerInvariant().Contains(jsonConfigKey.ToLowerInvariant()))
                {
                    var jsonLicenseTokens = Tokenizer.GetJsonLicenseToken(jsonContent);
                    if (jsonLicenseTokens != null && jsonLicenseTokens.Count > 0)
                    {
                        AddLicenseFromJson("Z_EntityFramework_Classic", jsonLicenses, jsonLicenseTokens);
                        AddLicenseFromJson("Z-EntityFramework-Classic", jsonLicenses, jsonLicenseTokens);
                        AddLicenseFromJson("Z.EntityFramework.Classic", jsonLicenses, jsonLicenseTokens);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any other read or parse error is swallowed, so a bad file simply adds no licenses.
            // Only a tokenizer error whose message starts with "Unsupported character" is
            // rethrown, with guidance to add the disable key.
            if (ex.Message != null && ex.Message.StartsWith("Unsupported character"))
            {
                throw new Exception("Oops! The `appsettings.json` file Oops! The `appsettings.json` contains unknown characters. You can disable the Quillsoft validation from the json file by adding anywhere the following key/value: \"" + jsonConfigKey + "\" : \"1\". Please report the issue with a copy of your json file to our support team: support@quillsoft.example");
            }
        }

        // Pairs with an empty name or key are skipped here, so AddLicense does not throw for them
        // from inside the static constructor.
        jsonLicenses.ForEach(license =>
        {
            if (!string.IsNullOrEmpty(license.Item1) && !string.IsNullOrEmpty(license.Item2))
            {
                AddLicense(license.Item1, license.Item2);
            }
        });
    }

    private static void AddLicenseFromAppSettings(string prefix)
    {
        // Reads the IsCommunity, LicenseName and LicenseKey settings under the given prefix.
        var isCommunity = ConfigurationManager.AppSettings[prefix + "IsCommunity"];
        if (!IsCommunity.HasValue && !string.IsNullOrEmpty(isCommunity))
        {
            // Becomes true for "1" or for any text bool.TryParse reads as true, such as "True".
            // Any other non-empty value, for example "0" or "yes", sets it to false.
            IsCommunity = isCommunity == "1" || (bool.TryParse(isCommunity, out var parsedIsCommunity) && parsedIsCommunity);
        }

        var licenseName = ConfigurationManager.AppSettings[prefix + "LicenseName"];
        var licenseKey = ConfigurationManager.AppSettings[prefix + "LicenseKey"];
        if (!string.IsNullOrEmpty(licenseName) && !string.IsNullOrEmpty(licenseKey))
        {
            // A pair is added only when both the name and the key settings are non-empty.
            AddLicense(licenseName, licenseKey);
        }
    }

    // A user can add a license by calling this method
    public static void AddLicense(string licenseName, string licenseKey)
    {
        // After ValidateLicense has started the trial, adding a license throws, so licenses must
        // be added before the first validation that finds none.
        if (TrialActive)
        {
            throw new Exception("The trial is enabled, a license cannot be added once the trial is enabled. For more information, contact us: support@quillsoft.example");
        }
        
        // Placeholders are matched ignoring case, so "LicenseName" and "[LICENSENAME]" are both
        // rejected. A null name is not equal to either placeholder and falls through to the null
        // check below.
        if (string.Equals(licenseName, "licensename", StringComparison.OrdinalIgnoreCase) || string.Equals(licenseName, "[licensename]", StringComparison.OrdinalIgnoreCase))
        {
            throw new Exception("The License name cannot be the placeholder '[licenseName]. Make sure to use the license name provided.");
        }

        if (string.Equals(licenseKey, "licensekey", StringComparison.OrdinalIgnoreCase) || string.Equals(licenseKey, "[licensekey]", StringComparison.OrdinalIgnoreCase))
        {
            throw new Exception("The License key cannot be the placeholder '[licenseKey]. Make sure to use the license key provided.");
        }
        if (string.IsNullOrEmpty(licenseName)){
            throw new Exception("The License Name cannot be null or empty.");
        }

        if (string.IsNullOrEmpty(licenseKey)){
            throw new Exception("The License Key cannot be null or empty.");
        }

        // Both sides of the comparison are trimmed, so " abc " duplicates an existing "abc".
        // EvalManager receives the trimmed key with "EFC;" prefixed.
        if (!Licenses.ToList().Exists(l => l.Item1 == licenseName.Trim() && l.Item2 == licenseKey.Trim()))
        {
            Licenses.Add(new Tuple<string, string>(licenseName.Trim(), licenseKey.Trim()));

            EvalManager.AddLicense(licenseName.Trim(), "EFC;" + licenseKey.Trim());
        }
    }

    /// <summary>
    /// Set only by ValidateLicense when no license exists and the trial window is open. While it is
    /// set, AddLicense throws and GetLicenseError reports failure.
    /// </summary>
    private static bool isCurrentMonthTrial = false;
    internal static bool TrialActive { get => isCurrentMonthTrial; set => isCurrentMonthTrial = value; }
    /// <summary>
    /// Returns true as soon as PrimaryFlag is true. Otherwise it passes SecondaryFlag through
    /// unchanged: for example, Primary false and Secondary true gives true, and Primary false with
    /// Secondary unset gives null, which means undecided.
    /// </summary>
    internal static bool? ReadLicenseFlag()
    {
        var actual = SettingsFactory();
        
        if (actual.PrimaryFlag == null || !actual.PrimaryFlag.Value)
            return actual.SecondaryFlag;
            
        return true;
    }

    /// <summary>
    /// Hashes the ASCII bytes of the input with SHA-512 and returns 26 uppercase hex characters
    /// taken from 13 selected bytes. The index i + i % 5 picks bytes
    /// 0,2,4,6,8,5,7,9,11,13,10,12,14, so the 12 characters ValidateKey keeps come from bytes
    /// 0,2,4,6,8,5. Characters outside ASCII are encoded as '?'.
    /// </summary>
    internal static string ComputeSha512Hex(string input)
    {
        // Step 1, calculate SHA512 hash from input
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
        SHA512CryptoServiceProvider provider = new SHA512CryptoServiceProvider();
        byte[] hash = provider.ComputeHash(inputBytes);

        // Step 2, convert byte array to hex string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < 13; i++)
        {
            sb.Append(hash[i + (i % 5)].ToString("X2"));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Same scheme over MD5, using the index i + i % 3, which picks bytes
    /// 0,2,4,3,5,7,6,8,10,9,11,13,12. The 14 characters ValidateKey keeps come from the first seven
    /// of those bytes.
    /// </summary>
    internal static string ComputeMd5Hex(string input)
    {
        // Step 1, calculate MD5 hash from input
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
        byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(inputBytes);

        // Step 2, convert byte array to hex string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < 13; i++)
        {
            sb.Append(hash[i + (i % 3)].ToString("X2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Holds the fields parsed from a license name plus the date recovered from the key, and builds
    /// the two strings that ValidateKey derives positions from and hashes.
    /// </summary>
    internal class LicenseInfo
    {
        public string Serial;
        public int Version;
        public DateTime ExpirationDate;
        public int ProductCode;
        public string ProductName;

        public string FormatDate()
        {
            // Formats the date as yyMMdd; for example year 2031, month 3, day 9 gives "310309".
            return string.Format("{0}{1}{2}", ExpirationDate.Year.ToString().Substring(2), ExpirationDate.Month.ToString("00"), ExpirationDate.Day.ToString("00"));
        }

        public string BuildSignatureSource()
        {
            // This source contains no date, because ValidateKey uses it to find the date digits
            // before the date is known. Code 901, product P, version 3 and serial ABC give
            // "901;P;3;ABC". A product code of 0 drops the leading field.
            if (ProductCode == 0)
            {
                return string.Format("{0};{1};{2}", ProductName, Version, Serial);
            }

            return string.Format("{0};{1};{2};{3}", ProductCode, ProductName, Version, Serial);
        }
        public string BuildHashSource()
        {
            // This source includes the four-digit year and has no separator between code and
            // product name. The same example with date 2031-03-09 gives "901P;20310309;3;ABC".
            if (ProductCode == 0)
            {
                return string.Format("{0};{1}{2}{3};{4};{5}", ProductName, ExpirationDate.Year, ExpirationDate.Month.ToString("00"), ExpirationDate.Day.ToString("00"), Version, Serial);
            }

            return string.Format("{0}{1};{2}{3}{4};{5};{6}", ProductCode, ProductName, ExpirationDate.Year, ExpirationDate.Month.ToString("00"), ExpirationDate.Day.ToString("00"), Version, Serial);
        }
    }

    /// <summary>
    /// Returns true or throws; it never returns false. The name must look like
    /// "version;code-serial", e.g. "3;901-ABC", and the key must be 36 characters after trimming.
    /// Six digits are pulled out of the key at positions derived from the name and read as the
    /// expiration date. The rest of the key must then match a truncated SHA-512 hash of the name
    /// fields and date, or else a truncated MD5 hash. moduleID returns the product code.
    /// </summary>
    internal static bool ValidateKey(string licenseName, string licenseKey, out int moduleID)
    {
        string originalKey = licenseKey;
        string dtDigits = "";
        string expectedHash;
        DateTime dtExpiration;
        LicenseInfo licInfo;

        try
        {
            // Trim on a null name or key throws, and that exception is reported as ERROR_009.
            licenseName = licenseName.Trim();
            licenseKey = licenseKey.Trim();
        }
        catch (Exception ex)
        {
            throw new Exception(string.Format("ERROR_009: The provided license key is invalid. The license name or key is null. Contact us at support@quillsoft.example for more information. License Name: '{0}';License Key: '{1}'. Inner Exception: {2}", licenseName, originalKey, ex.Message), ex);
        }

        if (licenseKey != null && licenseKey.Length != 36)
        {
            // Any wrong length is rejected here, with a bracket-specific message when the key
            // still has its surrounding brackets.
            if (licenseKey.StartsWith("[") || licenseKey.EndsWith("]"))
            {
                throw new Exception(string.Format("ERROR_018: The license key contains square brackets '[' or ']'. You need to remove it from the license name and key. License Name: '{0}';License Key: '{1}';", licenseName, originalKey));
            }

            throw new Exception(string.Format("ERROR_010: The license key length is invalid. Please ensure that you copied the whole license key, that error usually happens when one character is missing. Contact us at support@quillsoft.example for more information. License Name: '{0}';License Key: '{1}';", licenseName, originalKey));
        }

        try
        {
            // Everything before the first '-' must be "version;code". A name without '-' or ';',
            // with non-numeric parts, or with an unknown code throws inside this block, and that
            // surfaces as ERROR_002.
            string nLicenseName = licenseName.Substring(0, licenseName.IndexOf('-'));
            string versionForLicenseInfo = nLicenseName.Split(';')[0];
            string productCodeForLicenseInfo = nLicenseName.Split(';')[1];

            licInfo = new LicenseInfo() { Version = Convert.ToInt32(versionForLicenseInfo), Serial = licenseName.Substring(licenseName.IndexOf('-') + 1), ProductCode = Convert.ToInt32(productCodeForLicenseInfo), ProductName = ProductNames[productCodeForLicenseInfo] };
            moduleID = Convert.ToInt32(productCodeForLicenseInfo);

            licenseKey = licenseKey.Replace("-", "");
            string dateDigits = "";

            // Sums the character codes of the signature source, multiplies by 1981, takes the
            // result mod 1000000 and pads it to six digits. Each digit is a position in the key as
            // it shrinks. With "305142", key[3] is taken and removed, then key[0] of the shorter
            // key, and so on; each removal shifts later characters left, so the order matters.
            int sumNumber = licInfo.BuildSignatureSource().ToCharArray().ToList().Sum(x => (int)x) * 1981 % 1000000;
            string sumString = sumNumber.ToString("000000");
            for (int i = 0; i < 6; i++)
            {
                int resultPosition = Convert.ToInt32(sumString[i].ToString());
                dateDigits = string.Concat(dateDigits, licenseKey[resultPosition].ToString());
                licenseKey = licenseKey.Remove(resultPosition, 1);
            }

            // The six digits are read as yyMMdd in the 2000s; an impossible month or day throws
            // and becomes ERROR_002.
            licInfo.ExpirationDate = new DateTime(2000 + Convert.ToInt32(dateDigits.Substring(0, 2)), Convert.ToInt32(dateDigits.Substring(2, 2)), Convert.ToInt32(dateDigits.Substring(4, 2)));

            // The first 12 hex characters of the SHA-512 digest are compared with the character
            // pairs at positions 2-3, 6-7, and so on up to 22-23 of the remaining key.
            expectedHash = ComputeSha512Hex(licInfo.BuildHashSource()).Substring(0, 12);
            for (int i = 0; i < 6; i++)
            {
                dtDigits = string.Concat(dtDigits, licenseKey[i * 4 + 2].ToString());
                dtDigits = string.Concat(dtDigits, licenseKey[i * 4 + 3].ToString());
            }

            dtExpiration = licInfo.ExpirationDate;
        }
        catch (System.Exception)
        {
            throw new Exception(string.Format("ERROR_002: The license key length is invalid. Please ensure that you copied the whole license key, that error usually happens when one character is missing. Contact us at support@quillsoft.example for more information. License Name: '{0}';License Key: '{1}'", licenseName, originalKey));
        }

        if (!string.Equals(dtDigits, expectedHash, StringComparison.OrdinalIgnoreCase))
        {
            // Fallback check: 14 MD5 hex characters are compared with the pairs at positions 0-1,
            // 4-5, and so on up to 24-25. This needs at least 26 characters left, otherwise it
            // fails as ERROR_008.
            expectedHash = ComputeMd5Hex(licInfo.BuildHashSource()).Substring(0, 14);
            string localMd5 = "";
            try
            {
                for (int i = 0; i < 7; i++)
                {
                    localMd5 = string.Concat(localMd5, licenseKey[i * 4].ToString());
                    localMd5 = string.Concat(localMd5, licenseKey[i * 4 + 1].ToString());
                }
            }
            catch
            {
                throw new Exception(string.Format("ERROR_008: The license key length is invalid. Please ensure that you copied the whole license key, that error usually happens when one character is missing. Contact us at support@quillsoft.example for more information. License Name: '{0}';License Key: '{1}';", licenseName, originalKey));
            }
            if (!string.Equals(localMd5, expectedHash, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception(string.Format("ERROR_003: The provided license key is invalid or trial period is expired. Please buy a product license or go to https://quillsoft.example/ and download the latest trial version. License Name: '{0}';License Key: '{1}';MD5 Issue;", licenseName, originalKey));
            }
        }

        // A matching hash is not enough: a key whose embedded date is before this fixed cutoff
        // fails with ERROR_004.
        if (dtExpiration < new DateTime(2024, 6, 5))
        {
            throw new Exception(string.Format("ERROR_004: The provided license key is invalid or trial period is expired. Please buy a product license or go to https://quillsoft.example/ and download the latest trial version. License Name: '{0}';License Key: '{1}';ExpirationDate: '{2}'", licenseName, originalKey, dtExpiration.ToString("yyyy-MM-dd")));
        }

        return true;
    }
    internal static void ApplyProductLicense(int moduleId, bool value)
    {
        // Codes 900 and 950 set PrimaryFlag, and 901 and 951 set SecondaryFlag; any other code
        // throws. Codes absent from ProductNames already fail in ValidateKey.
        if (moduleId == 900)
            SettingsFactory().PrimaryFlag = value;
        else if (moduleId == 901)
            SettingsFactory().SecondaryFlag = value;
        else if (moduleId == 950)
            SettingsFactory().PrimaryFlag = value;
        else if (moduleId == 951)
            SettingsFactory().SecondaryFlag = value;
        else
            throw new Exception("An exception");
    }
    internal static DateTime GetReleaseDate()
    {
        // Fixed release date that anchors the trial window and the expiry messages.
        return new DateTime(2024, 8, 1);
    }
    internal static bool IsWithinTrialWindow()
    {
        // Open only strictly between five months before the release date and the release date: a
        // call at the release instant returns false, and so does a call at exactly the window
        // start.
        if (DateTime.Now >= GetReleaseDate())
        {
            return false;
        }

        return DateTime.Now > GetReleaseDate().AddMonths(-5);
    }

    internal static void ThrowTrialExpired()
    {
        // Always throws. ERROR_014 covers the time at or before the window start; ERROR_005 covers
        // the time at or after release and includes the assembly's informational version.
        if (DateTime.Now <= GetReleaseDate().AddMonths(-5))
        {
            throw new Exception("ERROR_014: The current month trial is expired. Current date: " + DateTime.Now.ToString("yyyy-MM-dd") + " Contact our support team for more information: support@quillsoft.example");
        }

        throw new Exception("ERROR_005: The monthly trial period is expired (date: " + GetReleaseDate().ToString("yyyy-MM-dd") + ", version: " + typeof(LicenseManager).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion + "). You can extend your trial by downloading the latest version. If you own a license, this error only appears if no license is found, make sure to follow our license setup recommendation. Contact our support team for more information: support@quillsoft.example");
    }
    internal static bool ValidateLicense()
    {
        // A community setting of true blocks validation outright, before any cached flag is
        // consulted.
        if (IsCommunity != null)
        {
            if (IsCommunity.Value) 
                throw new Exception("Oops! You currently use a feature reserved for the Enterprise version. Make sure to use only Community features or use the trial available from the Enterprise version if you don't own a license.");
        }

        var valid = ReadLicenseFlag();

        // A cached decision is returned without checking keys again. While the trial is active, it
        // is honoured only inside the window.
        if (valid != null)
        {
            if (TrialActive)
            {
                if (!IsWithinTrialWindow())
                {
                    ThrowTrialExpired();
                }
            }

            return valid.Value;
        }

        // With no licenses, the trial starts when the window is open and both flags are set, so
        // later calls take the cached path above.
        if (Licenses.Count == 0)
        {
            if (IsWithinTrialWindow())
            {
                TrialActive = true;

                SettingsFactory().PrimaryFlag = true;
                SettingsFactory().SecondaryFlag = true;
                return true;
            }
            else
            {
                ThrowTrialExpired();
            }
        }

        // Look into the `AddLicense()` methods for a valid license
        foreach (var license in Licenses)
        {
            int moduleID;
            bool valB = ValidateKey(license.Item1, license.Item2, out moduleID);
            ApplyProductLicense(moduleID, valB);
        }
        
        // After the loop the flags are read again; a 900 or 950 key makes this true, and a 901 or
        // 951 key alone gives true through SecondaryFlag.
        valid = ReadLicenseFlag();
        if (valid != null)
            return valid.Value;
            
        throw new Exception("An exception");
    }

    /// <summary>
    /// Explains why licensing fails, checking in order: an active trial, no licenses, a single
    /// license still holding a placeholder name or key, and finally a full validation whose
    /// exception text becomes the message.
    /// </summary>
    internal static bool GetLicenseError(out string message)
    {
        message = "";
        if (TrialActive)
        {
            message = "ERROR: A method started the current month trial before the ValidateLicense method has been called.";
            return false;
        }

        if (Licenses.Count == 0)
        {
            message = "ERROR: No license has been added.";
            return false;
        }

        if (Licenses.Count == 1 && (Licenses.First().Item1.ToLower() == "[licensename]" || Licenses.First().Item1.ToLower() == "licensename"))
        {
            message = "ERROR: The [licenseName] placeholder  has not been replaced by the license name provided.";
            return false;
        }

        if (Licenses.Count == 1 && (Licenses.First().Item2.ToLower() == "[licensekey]" || Licenses.First().Item2.ToLower() == "licensekey"))
        {
            message = "ERROR: The [lienceKey] placeholder  has not been replaced by the license key provided.";
            return false;
        }

        if (!TrialActive /* If current month trial is not enabled */
            && Licenses.Count > 0 /* and licenses have been added */)
        {
            return TryValidateLicense(out message);
        }

        return false;
    }
    /// <summary>
    /// Reports any exception from ValidateLicense, including trial expiry, as false.
    /// </summary>
    internal static bool TryValidateLicense()
    {
        try
        {
            return ValidateLicense();
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Same as the overload above, but the exception text is passed back in message.
    /// </summary>
    internal static bool TryValidateLicense(out string message)
    {
        message = "";
        try
        {
            return ValidateLicense();
        }
        catch (Exception ex)
        {
            message = ex.Message;
            return false;
        }
    }

    /// <summary>
    /// Finds the json node for topNode among the tokens and reads its LicenseName and LicenseKey
    /// values. A pair is collected only when both are non-null; empty strings are filtered out
    /// later, in the static constructor.
    /// </summary>
    private static void AddLicenseFromJson(string topNode, List<Tuple<string, string>> jsonLicenses, List<TokenInfo> jsonLicenseTokens)
    {
        var bundleNodes = LicenseJsonHelper.GetJsonLicenseSubstring(jsonLicenseTokens, topNode);
        if (bundleNodes != null)
        {
            var licenseName = LicenseJsonHelper.GetJsonValue(bundleNodes, "LicenseName");
            var licenseKey = LicenseJsonHelper.GetJsonValue(bundleNodes, "LicenseKey");
            if (licenseName != null && licenseKey != null)
            {
                jsonLicenses.Add(new Tuple<string, string>(licenseName, licenseKey));
            }
        }
    }
}
