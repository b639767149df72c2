// Stand-in for the Galvira FinTS banking library (not served here): German IBANs worked out from
// bank code and account number with the Bundesbank's bank code directory (its BIC and IBAN rule
// columns), and the German parts of an IBAN. The standard German rule (DE, check digits, bank code,
// account number with ten digits) is computed; a bank's own IBAN rule is not applied, so its result
// is reported as an approximation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Galvira.Sepa
{
    public enum SepaGermanIBANResult
    {
        Success,
        NormalizedAccount,
        InvalidAccount,
        InvalidBankCode,
        Error
    }

    public class SepaGermanIBAN
    {
        // bank code -> BIC and IBAN rule of its main entry (Merkmal 1)
        private readonly Dictionary<string, KeyValuePair<string, int>> m_vBanks = new Dictionary<string, KeyValuePair<string, int>>();

        /// <summary>Reads the directory's fixed-width lines: bank code 0-7, Merkmal 8, BIC 139-149,
        /// IBAN rule 168-173 (four digits rule, two digits version).</summary>
        public void LoadBundesbankTable(Stream stream)
        {
            m_vBanks.Clear();
            using (var reader = new StreamReader(stream, Encoding.GetEncoding("iso-8859-1")))
            {
                string sLine;
                while ((sLine = reader.ReadLine()) != null)
                {
                    if (sLine.Length < 168 || sLine.Substring(8, 1) != "1")
                        continue;
                    string sRule = sLine.Length >= 174 ? sLine.Substring(168, 6).Trim() : "";
                    int nRule = sRule.Length >= 4 && Regex.IsMatch(sRule, "^[0-9]+$") ? int.Parse(sRule.Substring(0, 4)) : 0;
                    m_vBanks[sLine.Substring(0, 8)] = new KeyValuePair<string, int>(sLine.Substring(139, 11).Trim(), nRule);
                }
            }
        }

        /// <summary>The bank's IBAN rule (0 for the standard rule), -1 for a bank code not in the
        /// directory; a bank code that is not eight digits throws.</summary>
        public int DetermineRuleID(string sBankCode)
        {
            if (sBankCode == null || !Regex.IsMatch(sBankCode, "^[0-9]{8}$"))
                throw new FormatException("Die Bankleitzahl muss achtstellig sein und nur Ziffern enthalten.");
            KeyValuePair<string, int> vBank;
            return m_vBanks.TryGetValue(sBankCode, out vBank) ? vBank.Value : -1;
        }

        public SepaGermanIBANResult DetermineIBAN(string sBankCode, string sAccount, int nRuleID, out string sIBAN, out string sBIC)
        {
            sIBAN = null;
            sBIC = null;
            KeyValuePair<string, int> vBank;
            if (sBankCode == null || !Regex.IsMatch(sBankCode, "^[0-9]{8}$") || !m_vBanks.TryGetValue(sBankCode, out vBank))
                return SepaGermanIBANResult.InvalidBankCode;
            if (sAccount == null || !Regex.IsMatch(sAccount, "^[0-9]{1,10}$") || long.Parse(sAccount) == 0)
                return SepaGermanIBANResult.InvalidAccount;
            try
            {
                sBIC = vBank.Key;
                sIBAN = Build(sBankCode + sAccount.PadLeft(10, '0'));
                return nRuleID == 0 ? SepaGermanIBANResult.Success : SepaGermanIBANResult.NormalizedAccount;
            }
            catch (Exception)
            {
                return SepaGermanIBANResult.Error;
            }
        }

        /// <summary>A valid IBAN of Germany: DE, 22 characters, digits only after the country.</summary>
        public static bool IsValid(string sIBAN)
        {
            return sIBAN != null && Regex.IsMatch(sIBAN, "^DE[0-9]{20}$") && SepaIBAN.IsValid(sIBAN);
        }

        public static string GetBankCode(string sIBAN)
        {
            return sIBAN.Substring(4, 8);
        }

        /// <summary>The account number without the leading zeros that fill it to ten digits.</summary>
        public static string GetAcctNo(string sIBAN)
        {
            return sIBAN.Substring(12).TrimStart('0');
        }

        // DE + check digits (98 - the BBAN with "DE00" behind it, as digits, mod 97) + BBAN
        private static string Build(string sBBAN)
        {
            int nRest = 0;
            foreach (char c in sBBAN + "131400")
                nRest = (nRest * 10 + (c - '0')) % 97;
            return "DE" + (98 - nRest).ToString("00") + sBBAN;
        }
    }
}
