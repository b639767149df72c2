/*
 * Wraps a named period for a selection list. An entry built without a change callback shows its
 * label and keeps both date bounds read-only. An entry given a callback becomes editable and shows
 * its current range instead.
 */
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using Priletra.life.Content.ViewModels;
using System;
namespace Priletra.life;

public class ChangeTimeSpan : ViewModelBase
{
    public ChangeTimeSpan(string bezeichnung, ZeitraumType zeitraum, Action zeitraumChanged = null)
    {
        Bezeichnung = bezeichnung;
        Zeitraum = new ZeitraumTypeViewModel(zeitraum, zeitraumChanged);
        // Editability depends only on whether a callback was passed. ChangesViewModel passes one
        // only for the "Individuell" entry.
        IsChangeable = zeitraumChanged != null;
        Zeitraum.IsFromReadOnly = !IsChangeable;
        Zeitraum.IsToReadOnly = !IsChangeable;
    }

    public ZeitraumTypeViewModel Zeitraum
    {
        get => GetValue<ZeitraumTypeViewModel>();
        private init => SetValue(value);
    }

    public string Bezeichnung
    {
        get => GetValue<string>();
        private init => SetValue(value);
    }

    public bool IsChangeable
    {
        get => GetValue<bool>();
        private init => SetValue(value);
    }

    public override string ToString()
    {
        if (!IsChangeable)
        {
            return Bezeichnung;
        }
        return Zeitraum.ToString();
    }

    protected override bool ChangeTrackingEnabled
    {
        get { return false; }
    }
}
