/*
 * Conversion helpers: phone numbers to the dotted international form, a catalog to bytes through
 * Serialization, and a ';'-separated string to an array.
 */
using System.Text.RegularExpressions;
using PhoneNumbers;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Controllers {
    public class Converter {
        /// <summary>
        /// The pattern is unanchored, so a result passes if any part of it is digits, a dot and
        /// digits.
        /// </summary>
        private const string KursnetRegExPattern = @"\+*[0-9]+\.[0-9]+\.{0,1}[0-9]*";

        private static Regex KursnetRegEx = new Regex(KursnetRegExPattern);

        public static string NormalizePhoneNumber(string OriginalNumber) {
            if(string.IsNullOrWhiteSpace(OriginalNumber)) return null;
            try {
                PhoneNumberUtil NumberUtil = PhoneNumberUtil.GetInstance();
                // Numbers without a country code are read as German, so "030 1234567" becomes "+49
                // 30 1234567" and then "+49.30.1234567". Any parse failure yields null.
                PhoneNumber phoneNumber = NumberUtil.Parse(OriginalNumber, "DE");
                string Normalized = NumberUtil.Format(phoneNumber, PhoneNumberFormat.INTERNATIONAL);
                string Result = Normalized.Replace(" ", ".");
                return (KursnetRegEx.IsMatch(Result) ? Result : null);
            } catch {
                return null;
            }
        }

        public static byte[] ToByteArray(OPENQCAT Catalog) {
            Serialization Serialization = new Serialization();
            return Serialization.GetBytes(Catalog);
        }

        internal static string[] Suchworte(string SerializedString) {
            if(SerializedString is null) return null;
            return SerializedString.Split(';');
        }
    }
}
