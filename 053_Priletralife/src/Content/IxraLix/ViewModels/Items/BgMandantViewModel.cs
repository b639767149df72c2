/*
 * Wraps a Mandanten entity as a selectable row: ReadValues copies only its ID and display name,
 * IsChecked and Anteil are never taken from or written to the entity, and WriteValues leaves the
 * entity untouched and only clears the change tracker.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.IxraLix.ViewModels.Items;

public class BgMandantViewModel: SingleDbDataItemViewModel<Mandanten> {
    public BgMandantViewModel(Mandanten item) : base(item)
    {
        
    }
    
    public override bool SupportsTechDaten {
        get => false;
    }

    public int Id
    {
        get => GetValue<int>(); 
        set => SetValue(value);
    }

    public string Anzeigename {
        get => GetValue<string>(); 
        set => SetValue(value);
    }

    public bool IsChecked {
        get => GetValue<bool>(); 
        set => SetValue(value);
    }

    public double Anteil {
        get => GetValue<double>();
        set => SetValue(value);
    }
    
    public override void ReadValues(Mandanten item)
    {
        Id = item.ID;
        Anzeigename = item.Anzeigename;
        // Resetting after the copy makes the loaded values the unchanged baseline.
        ResetChangeTracker();
    }

    public override void WriteValues(Mandanten item)
    {
        ResetChangeTracker();
    }
}
