/*
 * Keeps a text and a ZeitraumType in step in both directions: setting String parses it into
 * Zeitraum, and any change to the range writes it back as text. OnlySaveTime switches both
 * directions between a time-of-day-only format and the full range format. The range object is
 * created once, and later values are copied into it. The Save flag holds back text writes until
 * both ends have been copied.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life;

public partial class StringZeitraumConverter : FrameworkElement
{
    public static readonly DependencyProperty StringProperty =
        DependencyProperty.Register("String",
            typeof(string),
            typeof(StringZeitraumConverter),
            new PropertyMetadata(null, StringChanged));

    private ZeitraumType? __Zeitraum;

    public StringZeitraumConverter()
    {
        // Assigning through _Zeitraum subscribes to the range's PropertyChanged, so edits made
        // directly on the range update String.
        _Zeitraum = new ZeitraumType();
    }

    public string? String
    {
        get => GetValue(StringProperty)?.ToString();
        set => SetValue(StringProperty, value);
    }

    /// <summary>
    /// Reads the text back into Zeitraum: with OnlySaveTime the times "08:00 - 10:30" (or a single
    /// time for both ends) on the range's dates, otherwise a range as ZeitraumType writes it. An
    /// empty text clears the range; text that is not understood leaves it as it is.
    /// </summary>
    private static void StringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var This = (StringZeitraumConverter)d;
        string? text = e.NewValue as string;
        if (string.IsNullOrWhiteSpace(text))
        {
            if (This.Zeitraum.Von != null || This.Zeitraum.Bis != null)
                This.Zeitraum = new ZeitraumType();
            return;
        }
        if (This.OnlySaveTime)
        {
            string[] parts = text.Split('-');
            if (parts.Length > 2 || !TimeSpan.TryParse(parts[0].Trim(), out TimeSpan von))
                return;
            TimeSpan bis = von;
            if (parts.Length == 2 && !TimeSpan.TryParse(parts[1].Trim(), out bis))
                return;
            DateTime tag = This.Zeitraum.Von?.Date ?? This.Zeitraum.Bis?.Date ?? DateTime.Today;
            // For example, "08:00 - 10:30" on a range starting on day D gives D 08:00 to 10:30 on
            // Bis's date, or on D if Bis is not set. With neither date set, today is used. Setting
            // Zeitraum then rewrites String in the short time format.
            This.Zeitraum = new ZeitraumType(tag + von, (This.Zeitraum.Bis?.Date ?? tag) + bis);
        }
        else
        {
            ZeitraumType? zeitraum = null;
            // Null is passed in, and Zeitraum is set only when parsing succeeds.
            if (ZeitraumType.TryParseString(text, ref zeitraum!))
                This.Zeitraum = zeitraum;
        }
    }

    private static void OnlySaveTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var This = (StringZeitraumConverter)d;
        // Rewrites the current range as text in the newly chosen format.
        This.SaveZeitraum();
    }


    public static readonly DependencyProperty OnlySaveTimeProperty =
        DependencyProperty.Register("OnlySaveTime",
            typeof(bool),
            typeof(StringZeitraumConverter),
            new PropertyMetadata(false, OnlySaveTimeChanged));


    public bool OnlySaveTime
    {
        get => (bool)GetValue(OnlySaveTimeProperty);
        set => SetValue(OnlySaveTimeProperty, value);
    }

    private void SaveZeitraum()
    {
        string? str = null;
        if (OnlySaveTime)
        {
            if (Zeitraum.Von != null)
            {
                str = Zeitraum.Von.Value.ToShortTimeString();
                // A single time is written when both ends share a time of day; for example, 08:00
                // to 08:00 gives just "08:00".
                if (Zeitraum.Bis != null)
                    if (Zeitraum.Bis.Value.TimeOfDay != Zeitraum.Von.Value.TimeOfDay)
                        str += " - " + Zeitraum.Bis.Value.ToShortTimeString();
            }
            else if (Zeitraum.Bis != null)
            {
                str = Zeitraum.Bis.Value.ToShortTimeString();
            }
        }
        else
        {
            str = Zeitraum.ToString(true);
        }

        // Writes only when the text differs or either side is null, which avoids a needless
        // property change.
        if (str == null || String == null || String != str)
            String = str;
    }


    /// <summary>
    /// This is false while the Zeitraum setter copies Von and Bis, so ZeitraumChanged does not
    /// write text after each single end.
    /// </summary>
    private bool Save = true;

    private ZeitraumType _Zeitraum
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        get => __Zeitraum!;
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (__Zeitraum != null) __Zeitraum.PropertyChanged -= (object sender, PropertyChangedEventArgs e) => { ZeitraumChanged(); };

            __Zeitraum = value;

            if (__Zeitraum != null) __Zeitraum.PropertyChanged += (object sender, PropertyChangedEventArgs e) => { ZeitraumChanged(); };
        }
    }


    public ZeitraumType Zeitraum
    {
        get => _Zeitraum;
        set
        {
            // Copies into the existing object instead of replacing it, then writes the text once.
            Save = false;
            _Zeitraum.Von = value.Von;
            _Zeitraum.Bis = value.Bis;
            Save = true;
            SaveZeitraum();
        }
    }


    private void ZeitraumChanged()
    {
        if (Save) SaveZeitraum();
    }
}
