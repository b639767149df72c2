/*
 * Maps a SchuldatenAllgemein entity to and from the editable view model, adding Klasse,
 * Abschlussklasse, Gruppe and Lehrer to the fields handled by the base.
 */
using System;
using Priletra.life.data.EntityClasses;
using Priletra.life.Global;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels;
public class SchuldatenAllgemeinViewModel
    : SchuldatenWithKlasseViewModelBase<SchuldatenAllgemein>
{
    public SchuldatenAllgemeinViewModel() { }


    public SchuldatenAllgemeinViewModel(SchuldatenAllgemein DbItem)
    : base(DbItem)
    { }



    /// <summary>
    /// Sets its own fields first and calls the base last, because the base ends with
    /// ResetChangeTracker, which then also covers these assignments.
    /// </summary>
    public override void ReadValues(SchuldatenAllgemein Item)
    {
        Klasse = Item.Klasse;
        Abschlussklasse = Item.Abschlussklasse;
        Gruppe = Item.Gruppe;
        Lehrer = Item.Lehrer;
        SchuldatenTeilnehmerID = Item.SchuldatenTeilnehmerID;

        base.ReadValues(Item);
    }



    /// <summary>
    /// Assigns an entity field only when its value differs. SchuldatenTeilnehmerID is read in by
    /// ReadValues but never written back here.
    /// </summary>
    public override void WriteValues(SchuldatenAllgemein Item)
    {
        if (!string.Equals(Item.Lehrer, Lehrer))
        {
            Item.Lehrer = Lehrer;
        }

        if (!string.Equals(Item.Klasse, Klasse))
        {
            Item.Klasse = Klasse;
        }

        if (!string.Equals(Item.Gruppe, Gruppe))
        {
            Item.Gruppe = Gruppe;
        }

        if (!string.Equals(Item.Abschlussklasse, Abschlussklasse))
        {
            Item.Abschlussklasse = Abschlussklasse;
        }

        base.WriteValues(Item);
    }
}
