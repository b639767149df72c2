/*
 * Holds one certificate entry for editing and copies its fields to and from the ZeugnisseEintraege
 * entity. ReadValues fills the properties from an entity, including the subject navigation.
 * WriteValues writes back only the fields that differ. ZeugnisDataViewModel calls WriteValues for
 * new, changed and removed entries when the certificate is saved.
 */
using Raldero.Components;
using Raldero.Components.UI;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Collections.Generic;

namespace Priletra.life.Content.Personen;
public class ZeugnisEintragViewModel : Doku.EntryBaseDataItemViewModel<ZeugnisseEintraege>
{
    public ZeugnisEintragViewModel(ZeugnisseEintraege item, EntryCategories[] categories)
        : base(item, categories)
    {
    }
    
    public override DokuDataType DataType => DokuDataType.EntryBase;

    /// <summary>
    /// A plain property without change notification; ReadValues sets it and WriteValues never
    /// writes it, so an entity's key is not changed from here. Zero marks an entry with no stored
    /// row, which ZeugnisDataViewModel uses to choose between adding a row and looking one up.
    /// </summary>
    public long ID { get; set; }

    public string Eintrag
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    public string Bemerkungen
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    public string Eigenschaften
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }
    public int FachID
    {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }
    public ZeugnisseFaecher Fach
    {
        get { return GetValue<ZeugnisseFaecher>(); }
        set { SetValue(value); }
    }
    public double? Wertung
    {
        get { return GetValue<double?>(); }
        set { SetValue(value); }
    }
    public long ZeugnisID
    {
        get { return GetValue<long>(); }
        set { SetValue(value); }
    }

    public List<ZeugnisseFaecher> Fächer
    {
        get { return GetValue<List<ZeugnisseFaecher>>(); }
        set { SetValue(value); }
    }

    #region ReadValues()
    public override void ReadValues(ZeugnisseEintraege Item)
    {
        base.ReadValues(Item);

        ID = Item.ID;
        Eintrag = Item.Eintrag;
        Bemerkungen = Item.Bemerkungen;
        Eigenschaften = Item.Eigenschaften;

        // Both the key and the navigation are read, but only FachID is written back, so setting
        // Fach alone does not change the stored subject.
        FachID = Item.FachID;
        Fach = Item.Fach;

        Wertung = Item.Wertung;
        Handlungsbedarf = Item.Handlungsbedarf;

        ZeugnisID = Item.ZeugnisID;

    }
    #endregion


    #region WriteValues()
    /// <summary>
    /// Comparisons use object.Equals after base.WriteValues runs. For example, a Wertung of 2.0
    /// against a stored 2.0 leaves the property unassigned, while 2.0 against null assigns it.
    /// </summary>
    public override void WriteValues(ZeugnisseEintraege Item)
    {
        base.WriteValues(Item);
        if (!Equals(FachID, Item.FachID))
        {
            Item.FachID = FachID;
        }
        if (!Equals(Eintrag, Item.Eintrag))
        {
            Item.Eintrag = Eintrag;
        }

        if (!Equals(Wertung, Item.Wertung))
        {
            Item.Wertung = Wertung;
        }
        if (!Equals(Bemerkungen, Item.Bemerkungen))
        {
            Item.Bemerkungen = Bemerkungen;
        }

        if (!Equals(Eigenschaften, Item.Eigenschaften))
        {
            Item.Eigenschaften = Eigenschaften;
        }
        if (!Equals(ZeugnisID, Item.ZeugnisID))
        {
            Item.ZeugnisID = ZeugnisID;
        }
    }
    #endregion
}
