/*
 * Wraps any object that has a public "bemerkung" string property in an editable view model for a
 * WPF binding. The view model splits the stored text into a user name, a priority and the note
 * itself. Each of its three setters rebuilds the full text with ToString and writes it straight
 * back into the source property by reflection, so ConvertBack has nothing to do. The allowed note
 * length depends on the name and priority, so changing either of them rechecks the note and may
 * cut it.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Data;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Identity;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(string), typeof(EmawBemerkungViewModel))]
  public class EmawBemerkungConverter : IValueConverter
  {
    private EmawBemerkungConverter() { }

    private static EmawBemerkungConverter _Instance;
    /// <summary>
    /// Created on first access; all bindings share this one instance, since the constructor is
    /// private.
    /// </summary>
    public static EmawBemerkungConverter Instance => _Instance ?? (_Instance = new EmawBemerkungConverter());

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
      {
        return null;
      }
      // Objects without a public property named exactly "bemerkung" get no view model, because the
      // lookup is case-sensitive, and the bound control receives null.
      if (value.GetType().GetProperty("bemerkung") == null)
      {
        return null;
      }
      return new EmawBemerkungViewModel(value);
      
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return Binding.DoNothing;
    }

    public class EmawBemerkungViewModel : System.ComponentModel.INotifyPropertyChanged
    {
      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Parses the prefixes ToString writes, "(von NAME [PRIO]): " and "Nachricht gesendet von
      /// NAME [PRIO]". The note group takes the remaining text, single-line or multi-line.
      /// </summary>
      static System.Text.RegularExpressions.Regex NoteRegex = new System.Text.RegularExpressions.Regex("(\\(von |Nachricht gesendet von )(?<name>([^[)])*)(\\[(?<prio>[^]]*)\\]\\)?|\\))?(\\: |)?(?<note>[\\s\\S]*)?", RegexOptions.Multiline | RegexOptions.Compiled);
      /// <summary>
      /// The wrapped source object and its "bemerkung" property; every setter writes the rebuilt
      /// text back through this pair.
      /// </summary>
      private readonly object BemerkungenObject;
      private readonly System.Reflection.PropertyInfo Prop;
      private string _Bemerkung;
      private string _Priorität;
      private string _Benutzer;

      public string Bemerkung
      {
        get { return _Bemerkung; }
        set
        {
          // A note longer than the current limit is cut with TrimString and the user is warned;
          // only the cut text is written back below.
          if (value != null && value.Length > BemerkungMaxLength)
          {
            _Bemerkung = value.TrimString(BemerkungMaxLength);
            Raldero.Components.Dialogs.Msg.Show("EMAW-Assistent",
              "Technische Begrenzung überschritten", "Der Eintrag im Feld <b>Bemerkungen</b> ist zu lang. Daher wird der Text abgeschnitten. Prüfen Sie den Inhalt und passen Sie ggfs. den Text an.",
              Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
          }
          else
          {
            _Bemerkung = value;
          }
          // Stores the rebuilt string, not the raw note, so the name and priority prefix are saved
          // together with the text.
          Prop.SetValue(BemerkungenObject, ToString(), null);

          PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Bemerkung"));
          // BemerkungLength is derived from Bemerkung, so bound length counters need their own
          // notification.
          PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("BemerkungLength"));
        }
      }

      public string Priorität
      {
        get { return _Priorität; }
        set
        {
          _Priorität = value;
          // A longer name or a non-Normal priority lowers BemerkungMaxLength, so an existing note
          // may now be too long and is cut before it is written back.
          CheckBemerkungLength(value);
          Prop.SetValue(BemerkungenObject, ToString(), null);
          PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Priorität"));
          PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("BemerkungMaxLength"));
        }
      }
      public string Benutzer
      {
        get { return _Benutzer; }
        set
        {
          _Benutzer = value;
          CheckBemerkungLength(value);
          Prop.SetValue(BemerkungenObject, ToString(), null);
          PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Benutzer"));
          PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("BemerkungMaxLength"));
        }
      }

      private void CheckBemerkungLength(string value)
      {
        if (_Bemerkung != null && _Bemerkung.Length > BemerkungMaxLength)
        {
          _Bemerkung = _Bemerkung.TrimString(BemerkungMaxLength);
          Raldero.Components.Dialogs.Msg.Show("EMAW-Assistent",
            "Technische Begrenzung überschritten", "Der Eintrag im Feld <b>Bemerkungen</b> ist zu lang. Daher wird der Text abgeschnitten.<br/><br/>Prüfen Sie den Inhalt und passen Sie ggfs. den Text an.",
            Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
        }
      }

      /// <summary>
      /// Counts the parsed note only, without the prefix.
      /// </summary>
      public int BemerkungLength => Bemerkung == null ? 0 : Bemerkung.Length;
      public int BemerkungMaxLength
      {
        // Space left for the note: 1016 minus the name length, minus the priority tag " [X]"
        // (priority length plus 3) unless the priority is blank or Normal. With a 10-character
        // name and "Wichtig" this gives 1016 - 10 - 10 = 996. Adding the 8 characters of "(von "
        // and "): " keeps the rebuilt string at 1024 at most. Benutzer must be non-null here.
        get { return 1016 - Benutzer.Length - ((String.IsNullOrWhiteSpace(Priorität) || Priorität == "Normal") ? 0 : Priorität.Length + 3); }
      }

      public override string ToString()
      {
        // An empty note gives the "Nachricht gesendet von" form with no colon; otherwise the note
        // is trimmed and placed after "): ".
        if (String.IsNullOrWhiteSpace(Bemerkung))
        {
          return "Nachricht gesendet von " + Benutzer + ((String.IsNullOrWhiteSpace(Priorität) || Priorität == "Normal") ? "" : " [" + Priorität.ToUpper() + "]");
        }
        else
        {
          return "(von " + Benutzer + ((String.IsNullOrWhiteSpace(Priorität) || Priorität == "Normal") ? "" : " [" + Priorität.ToUpper() + "]") + "): " + Bemerkung.Trim();
        }
      }


      public EmawBemerkungViewModel(object BemerkungenObject)
      {
        this.BemerkungenObject = BemerkungenObject;
        this.Prop = BemerkungenObject.GetType().GetProperty("bemerkung");
        // The raw value is read before any setter runs, because each setter below overwrites the
        // source property with ToString.
        var bemerkung = (string)Prop.GetValue(BemerkungenObject, null);

        // Priority and user are set before Bemerkung so that BemerkungMaxLength, which reads
        // Benutzer.Length, has a name to measure. _Bemerkung is still null here, so these two
        // setters skip the length check.
        Priorität = "Normal";
        // Falls back to the acronym when the logged-in user has no full name.
        Benutzer = IdentityManager.User.FullName ?? IdentityManager.User.Acronym;
        Bemerkung = bemerkung;
        if (!String.IsNullOrWhiteSpace(bemerkung))
        {
          // Example: "(von NAME [WICHTIG]): Text" yields name "NAME " (trimmed below), prio
          // "WICHTIG" and note "Text". If neither prefix occurs, the match fails and name and prio
          // keep the values set above.
          System.Text.RegularExpressions.Match NoteMatch = NoteRegex.Match(bemerkung);
          if (NoteMatch.Groups["name"].Success)
          {
            Benutzer = NoteMatch.Groups["name"].Value.Trim();
          }
          if (NoteMatch.Groups["prio"].Success)
          {
            // Only "wichtig", in any letter case, stays Wichtig; every other tag becomes Normal.
            // ToString writes it upper-cased, so a round trip gives "[WICHTIG]" again.
            Priorität = NoteMatch.Groups["prio"].Value.Trim().ToLower() == "wichtig" ? "Wichtig" : "Normal";
          }
          else
          {
            Priorität = "Normal";
          }
          if (NoteMatch.Groups["note"].Success)
          {
            Bemerkung = NoteMatch.Groups["note"].Value.Trim();
          }
          else
          {
            // If the note group is unmatched, the text part becomes empty.
            Bemerkung = String.Empty;
          }
        }
      }
    }
  }
}
