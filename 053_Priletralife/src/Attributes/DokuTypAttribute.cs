/*
 * Attaches document-type metadata to DokuTyp enum members: category, database model type,
 * description text, and optionally an entry page type. The constructor derives two flags from the
 * model type's direct base class, and GetAttribute reads the attribute back from an enum value by
 * reflection.
 */
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using System;
using System.ComponentModel;
using System.Linq;

namespace Priletra.life.Attributes
{
    /// <summary>
    /// Dokumenten-Typ kodiert als Typ-Attribut, um die Konsistenz des oft einfach nachgezogenen Typs sicherzustellen.
    /// </summary>
    public class DokuTypAttribute : DescriptionAttribute
    {
        public readonly bool IsEntryBase;
        public readonly bool IsEintraegeBase;
        public readonly Priletra.life.Enumerations.DokuTyp Type;
        public readonly DokuCategories Category;
        public readonly Type DbModelType;
        public readonly Type EntryPageType;

        public DokuTypAttribute(DokuCategories Category, Type DbModelType, string Bezeichnung, DokuTyp EnumType) : base(Bezeichnung)
        {
            this.Category = Category;
            this.DbModelType = DbModelType;
            Type = EnumType;
            // Only the immediate base type is compared, so a model deriving from a subclass of
            // EntryBase gets false here.
            IsEntryBase = DbModelType.BaseType == typeof(EntryBase);
            IsEintraegeBase = DbModelType.BaseType == typeof(EintraegeBase);
        }

        public DokuTypAttribute(DokuCategories Category, Type DbModelType, string Bezeichnung, DokuTyp EnumType, Type Page) : this(Category, DbModelType, Bezeichnung, EnumType)
        {
            // IsAssignableFrom accepts BasePage itself or any subclass; a null Page also fails
            // this check and throws.
            if (!typeof(BasePage).IsAssignableFrom(Page))
            {
                throw new ArgumentException("EntryPageType must derrived from BasePage.");
            }
            this.EntryPageType = Page;
        }

        public static DokuTypAttribute GetAttribute(Priletra.life.Enumerations.DokuTyp Typ)
        {
            Type EnumType = typeof(Priletra.life.Enumerations.DokuTyp);
            // The field is looked up by member name, so a value with no named member finds no
            // field.
            var fi = EnumType.GetField(Typ.ToString());
            // Single requires exactly one DokuTypAttribute on the member and throws when there is
            // none or more than one.
            return fi.GetCustomAttributes(typeof(DokuTypAttribute), false).OfType<DokuTypAttribute>().Single();
        }
    }
}
