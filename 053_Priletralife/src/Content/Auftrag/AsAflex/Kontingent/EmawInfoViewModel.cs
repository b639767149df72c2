/*
 * Decides whether a billing month has open requests: participants whose request event is set but
 * whose answer event is not. Assigning Abrechnung, including in the constructor, runs
 * EvaluateState. HasIncompleteRequests then drives Visibility, and DisplayText carries the message
 * naming the month and the order.
 */
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System.Windows;
using Raldero.Infrastructure.Extensions;


namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class EmawInfoViewModel : ViewModelBase
{
    public EmawInfoViewModel(AsaAbrechnungViewModel abrechnung, AsaContingentPageViewModel parent)
    {
        Abrechnung = abrechnung;
        Parent = parent;
    }

    public AsaAbrechnungViewModel Abrechnung
    {
        get => GetValue<AsaAbrechnungViewModel>();
        set => SetValue(value, OnAbrechnungChanged);
    }

    public AsaContingentPageViewModel Parent { get; }


    private void OnAbrechnungChanged()
    {
        EvaluateState();
    }


    internal void EvaluateState()
    {
        // Without participants, the check is skipped and the previous flag and text stay as they
        // were.
        if (Abrechnung.Tn == null)
        {
            return;
        }

        // A participant counts only when AufforderungEreignisId has a value and AntwortEreignisId
        // does not; one without a request never counts.
        var incomplete = Abrechnung.Tn.Where(x => x.AufforderungEreignisId.HasValue == true)
                                      .Where(x => x.AntwortEreignisId.HasValue == false)
                                      .ToArray();

        HasIncompleteRequests = incomplete.Any();

        // With no open requests, DisplayText keeps its earlier value, and the false flag collapses
        // Visibility.
        if (HasIncompleteRequests == true)
        {
            DisplayText = $"Eine Aufforderung für den Abrechnungsmonat {Abrechnung.Month}/{Abrechnung.Year} der Maßnahme \"{Abrechnung.OrderDisplayText}\" liegt vor.";
        }


    }


    public bool HasIncompleteRequests
    {
        get => GetValue<bool>();
        // Visibility is computed from this flag, so its change is raised here.
        set => SetValue(value, () => RaisePropertyChanged(nameof(Visibility)));
    }


    public Visibility Visibility => HasIncompleteRequests.ToVisibility();


    public string DisplayText
    {
        get => GetValue<string>();
        set => SetValue(value);
    }


    /// <summary>
    /// Change tracking is switched off for this view model.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
