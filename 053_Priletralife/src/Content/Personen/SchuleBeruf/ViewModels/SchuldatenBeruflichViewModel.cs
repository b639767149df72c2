/*
 * Maps a SchuldatenBeruflich entity to and from the view model. It reads and writes Lehrer, Gruppe
 * and Abschlussklasse but, unlike the Allgemein variant, not Klasse, so Klasse stays at its
 * default.
 */
using System;
using Priletra.life.data.EntityClasses;
using Priletra.life.Global;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels;
public class SchuldatenBeruflichViewModel
    : SchuldatenWithKlasseViewModelBase<SchuldatenBeruflich>
{
    public SchuldatenBeruflichViewModel() { }


    public SchuldatenBeruflichViewModel(SchuldatenBeruflich DbItem)
    : base(DbItem)
    { }


    /// <summary>
    /// The base call comes last so that its closing ResetChangeTracker covers these assignments
    /// too.
    /// </summary>
    public override void ReadValues(SchuldatenBeruflich Item)
    {
        Lehrer = Item.Lehrer;
        Gruppe = Item.Gruppe;
        Abschlussklasse = Item.Abschlussklasse;
        SchuldatenTeilnehmerID = Item.SchuldatenTeilnehmerID;
        base.ReadValues(Item);
    }


    /// <summary>
    /// Only differing values are written; base.WriteValues then writes the shared fields and resets
    /// tracking.
    /// </summary>
    public override void WriteValues(SchuldatenBeruflich Item)
    {
        if (!string.Equals(Item.Lehrer, Lehrer))
        {
            Item.Lehrer = Lehrer;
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
