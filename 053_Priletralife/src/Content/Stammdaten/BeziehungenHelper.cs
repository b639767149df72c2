/*
 * Works out which side of a relationship a person or company entity is on, and builds display
 * labels for a relationship type from its male and female designations for side 1 and side 2.
 * EvaluateIsNumber1 answers "is this entity side 1?" and, if the relationship has no participants
 * yet, registers it in the entity's side-1 collection as a side effect. GetBeziehungName looks the
 * type up by id and returns either one label for a known participant or a combined "male/female"
 * label.
 */
namespace Priletra.life.Content.Stammdaten;

using DevExpress.Mvvm;
using Priletra.life.Content.GenericListEditor;
using Priletra.life.Content.Reports;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.Content.Templates.WPF.Ressourcenverwaltung;
using Priletra.life.Content.TimelineRegie.Aufgabenzuordnung;
using Priletra.life.Content.TimelineRegie.Zeiterfassung;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using System.Collections.Generic;

public static class BeziehungenHelper
{
    /// <summary>
    /// Passes the relationship's four side references and ids through unchanged, with the
    /// relationship itself as the item to register.
    /// </summary>
    public static bool EvaluateIsNumber1(ref CommonEntityBase BeziehungBase, Beziehungen beziehung) => EvaluateIsNumber1(ref BeziehungBase, beziehung.Person1, beziehung.Person1ID, beziehung.Person2, beziehung.Person2ID, beziehung.Firma1, beziehung.Firma1ID, beziehung.Firma2, beziehung.Firma2ID, beziehung);

    public static bool EvaluateIsNumber1(ref CommonEntityBase beziehungBase, PersonenBase person1, int? person1ID, PersonenBase person2, int? person2ID, FirmenBase firma1, int? firma1ID, FirmenBase firma2, int? firma2ID, Beziehungen originalItem)
    {
        // With no entity to compare, the caller is treated as side 1.
        if (beziehungBase == null)
            return true;
        if (beziehungBase is PersonenBase)
        {
            var p = beziehungBase as PersonenBase;
            // No person on either side yet: the relationship is added to the entity's
            // PersonenBeziehungen1, which makes it side 1.
            switch (person1 == null && person1ID == null && person2 == null && person2ID == null)
            {
                case true:
                    p!.PersonenBeziehungen1.Add(originalItem);
                    return true;
            }
            // References are compared first; if they differ but Person1ID is set, the ids decide
            // (entity ID 7, Person1ID 7 gives true for a different instance of the same row). A
            // different reference without an id gives false.
            switch (person1 != beziehungBase)
            {
                case true when person1ID != null:
                    return person1ID == p!.ID;
                case true:
                    return false;
            }
            return true;
        }
        // Any entity that is not a PersonenBase is cast to FirmenBase here, so the company checks
        // mirror the person checks above.
        switch (firma1 == null && firma1ID == null && firma2 == null && firma2ID == null)
        {
            case true:
                ((FirmenBase)beziehungBase).FirmenBeziehungen1.Add(originalItem);
                return true;
        }
        switch (firma1 != beziehungBase)
        {
            case true when firma1ID != null:
                return firma1ID == ((FirmenBase)beziehungBase).ID;
            case true:
                return false;
        }
        return true;
    }

    public static string GetBeziehungName(Dictionary<int, BeziehungenTyp.BezEdit> arten, int beziehungsartID, int? firmaId, int? personId, bool isNumber1, int? geschlecht)
    {
        // An unknown type id or a missing dictionary yields null rather than an exception.
        if (arten == null || !arten.ContainsKey(beziehungsartID))
            return null;

        var art = arten[beziehungsartID];
        // A given participant id gets exactly one label: the Weiblich labels can only be chosen
        // when geschlecht is 1, and side 2 falls back to side-1 labels when Bezeichnung2Männlich
        // is empty. Example: side 2, geschlecht 1, Bezeichnung2Männlich "Sohn",
        // Bezeichnung2Weiblich "Tochter" returns "Tochter".
        if (firmaId.HasValue || personId.HasValue)
        {
            return geschlecht == 1
                ? (isNumber1 && string.IsNullOrEmpty(art.Bezeichnung1Weiblich) || !isNumber1 && string.IsNullOrEmpty(art.Bezeichnung2Weiblich) && (!string.IsNullOrEmpty(art.Bezeichnung2Männlich) || string.IsNullOrEmpty(art.Bezeichnung1Weiblich))
                    ? !isNumber1 && !string.IsNullOrEmpty(art.Bezeichnung2Männlich)
                        ? art.Bezeichnung2Männlich
                        : art.Bezeichnung1Männlich
                    : !isNumber1 && !string.IsNullOrEmpty(art.Bezeichnung2Männlich)
                        ? art.Bezeichnung2Weiblich
                        : art.Bezeichnung1Weiblich)
                : !isNumber1 && !string.IsNullOrEmpty(art.Bezeichnung2Männlich)
                ? art.Bezeichnung2Männlich
                : art.Bezeichnung1Männlich;
        }

        // Without a participant both forms are shown: "Vater"/"Mutter" gives "Vater/Mutter", while
        // an empty or identical female label gives just the male one.
        if (isNumber1)
        {
            return string.IsNullOrEmpty(art.Bezeichnung1Weiblich) || art.Bezeichnung1Männlich == art.Bezeichnung1Weiblich
                ? art.Bezeichnung1Männlich
                : art.Bezeichnung1Männlich + "/" + art.Bezeichnung1Weiblich;
        }
        else
        {
            // Side 2 uses its own male label, or the side-1 male label when that is empty.
            var b = string.IsNullOrEmpty(art.Bezeichnung2Männlich)
                ? art.Bezeichnung1Männlich
                : art.Bezeichnung2Männlich;
            // The female suffix comes from side 2 when set; only when both side-2 labels are empty
            // is the side-1 female label used. Duplicates are not repeated, so with only
            // "Vater"/"Mutter" set, side 2 gives "Vater/Mutter".
            return string.IsNullOrEmpty(art.Bezeichnung2Weiblich)
                ? string.IsNullOrEmpty(art.Bezeichnung2Männlich)
                    ? string.IsNullOrEmpty(art.Bezeichnung1Weiblich)
                        ? b
                        : b == art.Bezeichnung1Weiblich
                            ? b
                            : b + "/" + art.Bezeichnung1Weiblich
                    : b
                : b == art.Bezeichnung2Weiblich
                    ? b
                    : b + "/" + art.Bezeichnung2Weiblich;
        }
    }
}
