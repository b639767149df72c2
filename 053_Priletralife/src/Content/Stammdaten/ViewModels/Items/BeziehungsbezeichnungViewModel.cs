/*
 * Presents one relationship record as display-only data. The constructor copies, through
 * ReadValues, the relationship type's four partner labels and the IDs and names of up to two
 * persons and two companies into tracked properties. Nothing can be written back, because
 * WriteValues throws NotSupportedException, and no technical metadata is offered.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Content.Stammdaten.ViewModels.Items;

public class BeziehungsbezeichnungViewModel : SingleDbDataItemViewModel<Beziehungen>
{
    /// <summary>
    /// Fills all properties from the given relationship at construction. To reflect later changes
    /// to the entity, ReadValues must be called again.
    /// </summary>
    public BeziehungsbezeichnungViewModel(Beziehungen beziehung)
	{
        ReadValues(beziehung);
    }

    public int BeziehungsartID
    {
        get => GetValue<int>(nameof(BeziehungsartID));
        set => SetValue(value, nameof(BeziehungsartID));
    }

    public string BezeichnungPartner1Männlich
    {
        get => GetValue<string>(nameof(BezeichnungPartner1Männlich));
        set => SetValue(value, nameof(BezeichnungPartner1Männlich));
    }

    public string BezeichnungPartner1Weiblich
    {
        get => GetValue<string>(nameof(BezeichnungPartner1Weiblich));
        set => SetValue(value, nameof(BezeichnungPartner1Weiblich));
    }

    public string BezeichnungPartner2Männlich
    {
        get => GetValue<string>(nameof(BezeichnungPartner2Männlich));
        set => SetValue(value, nameof(BezeichnungPartner2Männlich));
    }

    public string BezeichnungPartner2Weiblich
    {
        get => GetValue<string>(nameof(BezeichnungPartner2Weiblich));
        set => SetValue(value, nameof(BezeichnungPartner2Weiblich));
    }

    public int? Person1ID
    {
        get => GetValue<int?>(nameof(Person1ID));
        set => SetValue(value, nameof(Person1ID));
    }

    public NameType? Person1Name
    {
        get => GetValue<NameType?>(nameof(Person1Name));
        set => SetValue(value, nameof(Person1Name));
    }

    public int? Person2ID
    {
        get => GetValue<int?>(nameof(Person2ID));
        set => SetValue(value, nameof(Person2ID));
    }

    public NameType? Person2Name
    {
        get => GetValue<NameType?>(nameof(Person2Name));
        set => SetValue(value, nameof(Person2Name));
    }

    public int? Firma1ID
    {
        get => GetValue<int?>(nameof(Firma1ID));
        set => SetValue(value, nameof(Firma1ID));
    }

    public string? Firma1Name
    {
        get => GetValue<string?>(nameof(Firma1Name));
        set => SetValue(value, nameof(Firma1Name));
    }

    public int? Firma2ID
    {
        get => GetValue<int?>(nameof(Firma2ID));
        set => SetValue(value, nameof(Firma2ID));
    }

    public string? Firma2Name
    {
        get => GetValue<string?>(nameof(Firma2Name));
        set => SetValue(value, nameof(Firma2Name));
    }

    /// <summary>
    /// Returns false, so no technical metadata is offered for a relationship.
    /// </summary>
    public override bool SupportsTechDaten => false;

    /// <summary>
    /// Beziehungsart is dereferenced without a null check, so it must be loaded. Person1/2 and
    /// Firma1/2 may be null; then the matching name becomes null, while the ID is still copied.
    /// </summary>
    public override void ReadValues(Beziehungen item)
    {
        BeziehungsartID = item.BeziehungsartID;
        // All four label forms (partner 1 and 2, male and female) are copied as they are; none is
        // picked here based on the persons shown.
        BezeichnungPartner1Männlich = item.Beziehungsart.Bezeichnung1Männlich;
        BezeichnungPartner2Männlich = item.Beziehungsart.Bezeichnung2Männlich;
        BezeichnungPartner1Weiblich = item.Beziehungsart.Bezeichnung1Weiblich;
        BezeichnungPartner2Weiblich = item.Beziehungsart.Bezeichnung2Weiblich;
        Person1ID = item.Person1ID;
        Person1Name = item.Person1?.Name;
        Person2ID = item.Person2ID;
        Person2Name = item.Person2?.Name;
        Firma1ID = item.Firma1ID;
        Firma1Name = item.Firma1?.Anzeigename;
        Firma2ID = item.Firma2ID;
        Firma2Name = item.Firma2?.Anzeigename;
    }

    /// <summary>
    /// Always throws, so this view model can only be filled from a relationship, never saved into
    /// one.
    /// </summary>
    public override void WriteValues(Beziehungen item)
    {
        throw new NotSupportedException();
    }
}
