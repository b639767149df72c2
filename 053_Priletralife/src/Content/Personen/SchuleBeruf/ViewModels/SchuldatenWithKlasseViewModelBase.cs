/*
 * Adds Klasse, Abschlussklasse, Gruppe and Lehrer to the school view model, each with a Visibility
 * that its change handler recomputes. The SetDefaultValues override runs the base refreshes and
 * then these four.
 */
using System.Windows;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels;
public class SchuldatenWithKlasseViewModelBase<T>
    : SchuldatenViewModelBase<T>
    where T : SchuldatenBase
{
    /// <summary>
    /// The base constructor has already run the SetDefaultValues override, so calling it here runs
    /// every refresh a second time. The result does not change, because each refresh only reads
    /// current values.
    /// </summary>
    public SchuldatenWithKlasseViewModelBase()
    {
        SetDefaultValues();
    }


    public SchuldatenWithKlasseViewModelBase(T DbItem)
        : base(DbItem)
    {
        SetDefaultValues();
    }



    /// <summary>
    /// Only the Allgemein view model maps Klasse; the Beruflich one leaves it at its default.
    /// </summary>
    public string Klasse
    {
        get => base.GetValue<string>();
        set => base.SetValue(value, OnKlasseChanged);
    }


    public string Abschlussklasse
    {
        get => base.GetValue<string>();
        set => base.SetValue(value, OnAbschlussklasseChanged);
    }


    public string Gruppe
    {
        get => base.GetValue<string>();
        set => base.SetValue(value, OnGruppeChanged);
    }


    public string Lehrer
    {
        get => base.GetValue<string>();
        set => base.SetValue(value, OnLehrerChanged);
    }



    public Visibility LehrerVisibility
    {
        get => base.GetValue<Visibility>();
        private set => base.SetValue(value);
    }


    public Visibility KlasseVisibility
    {
        get => base.GetValue<Visibility>();
        private set => base.SetValue(value);
    }


    public Visibility GruppeVisibility
    {
        get => base.GetValue<Visibility>();
        private set => base.SetValue(value);
    }


    public Visibility AbschlussklasseVisibility
    {
        get => base.GetValue<Visibility>();
        private set => base.SetValue(value);
    }



    /// <summary>
    /// Each handler refreshes only its own field's visibility and does not use the old value.
    /// </summary>
    private void OnLehrerChanged(string oldValue)
    {
        RefreshLehrerVisibility();
    }


    private void OnKlasseChanged(string oldValue)
    {
        RefreshKlasseVisibility();
    }


    private void OnGruppeChanged(string oldValue)
    {
        RefreshGruppeVisibility();
    }


    private void OnAbschlussklasseChanged(string oldValue)
    {
        RefreshAbschlussklasseVisibility();
    }


    protected override void SetDefaultValues()
    {
        base.SetDefaultValues();
        RefreshLehrerVisibility();
        RefreshKlasseVisibility();
        RefreshGruppeVisibility();
        RefreshAbschlussklasseVisibility();
    }


    private void RefreshLehrerVisibility()
    {
        // Each text visibility depends only on null or empty, so a value made of spaces counts as
        // present.
        LehrerVisibility = string.IsNullOrEmpty(Lehrer).ToVisibilityReverse();
    }


    private void RefreshKlasseVisibility()
    {
        KlasseVisibility = string.IsNullOrEmpty(Klasse).ToVisibilityReverse();
    }


    private void RefreshGruppeVisibility()
    {
        GruppeVisibility = string.IsNullOrEmpty(Gruppe).ToVisibilityReverse();
    }


    private void RefreshAbschlussklasseVisibility()
    {
        AbschlussklasseVisibility = string.IsNullOrEmpty(Abschlussklasse).ToVisibilityReverse();
    }
}
