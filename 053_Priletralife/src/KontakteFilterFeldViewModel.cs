/*
 * Exposes one filter field of a contact for editing. Eintrag reads and writes the entry in
 * Kontakt.Filterfelder whose FilterfeldID equals ID, and when free input is off it accepts only
 * values found in Einträge.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life;

public class KontakteFilterFeldViewModel : ViewModelBase
{
    public Kontakte Kontakt;

    public string Bezeichnung { get; set; }

    public string Eintrag
    {
        get
        {
            var Filterfeld = Kontakt.Filterfelder.Where(f => f.FilterfeldID == ID).FirstOrDefault();

            return Filterfeld?.Eintrag;
        }
        set
        {
            var Filterfeld = Kontakt.Filterfelder.Where(f => f.FilterfeldID == ID).FirstOrDefault();

            var NewEintrag = value;

            // The lookup ignores case and stores the spelling from Einträge: typed "rot" becomes
            // "Rot" when that entry exists. Without a match, Changed() runs and nothing is
            // written.
            if (!FreieEingabe)
            {
                FilterfelderEintraege newEintrag = Einträge.Where(e => e.Eintrag.ToLower() == value.ToLower()).FirstOrDefault();
                if (newEintrag != null)
                {
                    NewEintrag = newEintrag.Eintrag;
                }
                else
                {
                    Changed();
                    return;
                }
            }

            // On the first value for this field, a new Filterfelder row with this ID is added to
            // the contact.
            if (Filterfeld == null)
            {
                Filterfeld = new() { FilterfeldID = ID };
                Kontakt.Filterfelder.Add(Filterfeld);
            }

            Filterfeld.Eintrag = NewEintrag;

            Changed();
        }
    }

    public int Typ { get; set; }

    public bool DatentypIsLink { get; set; }

    public bool FreieEingabe { get; set; }

    public int ID { get; set; }

    public ICollection<FilterfelderEintraege> Einträge { get; set; }

    protected override bool ChangeTrackingEnabled => false;
}
