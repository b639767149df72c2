/*
 * Wraps a person record as a duplicate candidate, adding a match probability and the person's
 * participation view models.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Windows.Wizards.Personen.ViewModels;

public class PersonDuplicateItemViewModel : Content.Stammdaten.ViewModels.Items.PersonenBaseViewModel
{
    public PersonDuplicateItemViewModel(PersonenBase item, double probability) : base(item, null)
    {
        // A percentage becomes a fraction rounded to two places, e.g. 87.456 gives 0.87.
        Probability = Math.Round(probability / 100, 2);
    }

    public double Probability
    {
        get => GetValue<double>();
        private set => SetValue(value);
    }

    public TnBetreuerViewModel[] Teilnahmen
    {
        get { return GetValue<TnBetreuerViewModel[]>(); }
        set { SetValue(value); }
    }
}
