/*
 * Mirrors one TätigkeitType into an internal TS2010 key object and exposes four of its fields as
 * nullable enums for editing. Setting Tätigkeit parses its key through UpdateSchlüssel. Setting an
 * enum property or DKZElement changes one part of the TS2010 object and writes the whole key back
 * into Tätigkeit.Schlüssel. Change tracking is turned off, so edits here never mark the owner as
 * changed.
 */
using System;
using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;

namespace Priletra.life;

public class TätigkeitsschlüsselViewModel : ViewModelBase
{
    private Resources.TS2010Enumerations.HöchsteAllgemeinbildendeSchulabschlüsse? _HöchsterSchulabschluss;
    private Resources.TS2010Enumerations.HöchsteBeruflicheAusbildungsabschlüsse? _HöchsteBerufsausbildung;
    private Resources.TS2010Enumerations.Arbeitnehmerüberlassung? _AÜG;
    private Resources.TS2010Enumerations.Vertragsformen? _Vertragsform;

    public TätigkeitType Tätigkeit
    {
        get => GetValue<TätigkeitType>();
        set
        {
            // A null value is replaced by an empty TätigkeitType, so the setters below can use
            // Tätigkeit without null checks. The action passed along parses the key again.
            SetValue(value ?? new TätigkeitType(), new Action(() => { OnTätigkeitChanged(); }));
        }
    }

    private readonly TS2010 Schlüssel = new();

    public void UpdateSchlüssel()
    {
        // Each field "0" maps to null, and any other text is parsed as an int and cast to the
        // enum. For example, "3" gives enum value 3, while non-numeric text makes int.Parse throw.
        Schlüssel.SetValue(Tätigkeit?.Schlüssel);
        _HöchsterSchulabschluss = Schlüssel.HöchsterSchulabschluss == "0"
            ? null
            : (Resources.TS2010Enumerations.HöchsteAllgemeinbildendeSchulabschlüsse)int.Parse(Schlüssel
                .HöchsterSchulabschluss);
        _HöchsteBerufsausbildung = Schlüssel.HöchsteBerufsausbildung == "0"
            ? null
            : (Resources.TS2010Enumerations.HöchsteBeruflicheAusbildungsabschlüsse)int.Parse(Schlüssel
                .HöchsteBerufsausbildung);
        _AÜG = Schlüssel.AÜG == "0"
            ? null
            : (Resources.TS2010Enumerations.Arbeitnehmerüberlassung)int.Parse(Schlüssel.AÜG);
        _Vertragsform = Schlüssel.Vertragsform == "0"
            ? null
            : (Resources.TS2010Enumerations.Vertragsformen)int.Parse(Schlüssel.Vertragsform);
        // Notifications are raised directly rather than through the setters, because the setters
        // would write the values back into the key.
        Changed(nameof(HöchsterSchulabschluss));
        Changed(nameof(HöchsteBerufsausbildung));
        Changed(nameof(AÜG));
        Changed(nameof(Vertragsform));
    }

    public object DKZElement
    {
        set
        {
            if (value != null)
            {
                // A Tätigkeit supplies its KIdB2010 code. A SystematikTätigkeit supplies the five
                // characters after the first two of CodeNr, so "ab12345" gives "12345", and CodeNr
                // needs at least seven characters. Any other type leaves the key part alone, but
                // the key is still written back.
                if (value is Tätigkeit)
                {
                    Tätigkeit.Bezeichnung = ((Tätigkeit)value).BezeichnungNeutralKurz;
                    Schlüssel.Tätigkeit = ((Tätigkeit)value).KIdB2010;
                }
                else if (value is SystematikTätigkeit)
                {
                    Tätigkeit.Bezeichnung = ((SystematikTätigkeit)value).Bezeichnung;
                    Schlüssel.Tätigkeit = ((SystematikTätigkeit)value).CodeNr.Substring(2, 5);
                }
                else if (value is string { Length: >= 5 } Schlüssel)
                {
                    // The pattern variable shadows the field, so "this." is needed to reach the
                    // field.
                    this.Schlüssel.Tätigkeit = Schlüssel.Substring(0, 5);
                }

                Tätigkeit.Schlüssel = Schlüssel.ToString();
            }
        }
    }

    public Resources.TS2010Enumerations.HöchsteAllgemeinbildendeSchulabschlüsse? HöchsterSchulabschluss
    {
        get => _HöchsterSchulabschluss;
        set
        {
            _HöchsterSchulabschluss = value;
            // Null is stored as "0", which is the value UpdateSchlüssel reads back as null.
            Schlüssel.HöchsterSchulabschluss = ((int?)value)?.ToString() ?? "0";
            Tätigkeit.Schlüssel = Schlüssel.ToString();
            Changed(nameof(HöchsterSchulabschluss));
            Changed(nameof(Tätigkeit));
        }
    }

    public Resources.TS2010Enumerations.HöchsteBeruflicheAusbildungsabschlüsse? HöchsteBerufsausbildung
    {
        get => _HöchsteBerufsausbildung;
        set
        {
            _HöchsteBerufsausbildung = value;
            Schlüssel.HöchsteBerufsausbildung = ((int?)value)?.ToString() ?? "0";
            Tätigkeit.Schlüssel = Schlüssel.ToString();
            Changed(nameof(HöchsteBerufsausbildung));
            Changed(nameof(Tätigkeit));
        }
    }

    public Resources.TS2010Enumerations.Arbeitnehmerüberlassung? AÜG
    {
        get => _AÜG;
        set
        {
            _AÜG = value;
            // Null is stored as "9" here, while UpdateSchlüssel maps only "0" to null. After the
            // key is parsed again, a cleared value therefore shows as enum value 9.
            Schlüssel.AÜG = ((int?)value)?.ToString() ?? "9";
            Tätigkeit.Schlüssel = Schlüssel.ToString();
            Changed(nameof(AÜG));
            Changed(nameof(Tätigkeit));
        }
    }

    public Resources.TS2010Enumerations.Vertragsformen? Vertragsform
    {
        get => _Vertragsform;
        set
        {
            _Vertragsform = value;
            // As with AÜG, null is written as "9" and comes back as enum value 9 after the key is
            // parsed again.
            Schlüssel.Vertragsform = ((int?)value)?.ToString() ?? "9";
            Tätigkeit.Schlüssel = Schlüssel.ToString();
            Changed(nameof(Vertragsform));
            Changed(nameof(Tätigkeit));
        }
    }

    /// <summary>
    /// Benachrichtigungen unterdrücken, um bei Discard nicht unsaved changes zu bekommen
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;

    private void OnTätigkeitChanged()
    {
        UpdateSchlüssel();
    }
}
