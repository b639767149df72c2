/*
 * Decrypts a bound string with Priletra.Security.Crypto for display and encrypts edited text on
 * the way back to the source. Both directions return null for null, non-string or empty input and
 * whenever Crypto throws, so no exception reaches the binding.
 */
using System;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(string),   typeof(string))]
  public  class EncryptedToDecryptedTextConverter : IValueConverter
  {
    private EncryptedToDecryptedTextConverter() { }

    private static EncryptedToDecryptedTextConverter _Instance;
    public static EncryptedToDecryptedTextConverter Instance
    {
      get
      {
        if (_Instance == null)
          _Instance = new EncryptedToDecryptedTextConverter();
        return _Instance;
      }
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      string s;
      // The exact type comparison rejects any other type. s is assigned only after the first two
      // tests pass, so ToString never runs on null.
      if ((value == null) || (value.GetType() != typeof(string)) || ((s = value.ToString()) == string.Empty))
      {
        return null;
      }

      try
      {
        return Priletra.Security.Crypto.Decrypt(s);
      }
      catch (Exception)
      {
        return null;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      string s;
      if ((value == null) || (value.GetType() != typeof(string)) || ((s = value.ToString()) == string.Empty))
      {
        return null;
      }

      try
      {
        return Priletra.Security.Crypto.Encrypt(s);
      }
      catch (Exception)
      {
        return null;
      }
    }
  }
}
