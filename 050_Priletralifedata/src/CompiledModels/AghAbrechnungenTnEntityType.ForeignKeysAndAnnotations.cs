/*
 * Registers part of an Entity Framework Core runtime model for the AghAbrechnungenTn entity: two
 * required, cascading foreign keys and the table mapping. Each CreateForeignKey method takes the
 * dependent entity type as declaringEntityType and the referenced type as principalEntityType. It
 * adds a reference navigation on the dependent side and a List collection navigation on the
 * principal side. The properties "AbrechnungID", "TeilnahmeverlaufID" and a key on the principal's
 * "ID" must already be registered, because the lookup results are used with the null-forgiving
 * operator. CreateAnnotations maps the entity to table EMAW.AghAbrechnungenTn.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class AghAbrechnungenTnEntityType
    {
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Links AbrechnungID to the principal's ID key; Cascade deletes these rows with their
            // AghAbrechnungen row, and required means each row must reference one.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AbrechnungID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade, required: true);

            // onDependent true puts this single-object navigation on AghAbrechnungenTn;
            // "<Abrechnung>k__BackingField" is the C# auto-property backing field, which EF Core
            // can set without calling the property setter.
            var abrechnung = declaringEntityType.AddNavigation("Abrechnung",
                runtimeForeignKey,
                onDependent: true,
                typeof(AghAbrechnungen),
                propertyInfo: typeof(AghAbrechnungenTn).GetProperty("Abrechnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AghAbrechnungenTn).GetField("<Abrechnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse side of the same key: AghAbrechnungen.Teilnehmer holds every
            // AghAbrechnungenTn whose AbrechnungID equals its ID.
            var teilnehmer = principalEntityType.AddNavigation("Teilnehmer",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AghAbrechnungenTn>),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("Teilnehmer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AghAbrechnungen).GetField("<Teilnehmer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The caller gets the key back; both navigations are already attached to it by this
            // point.
            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Same pattern for the second parent, so each AghAbrechnungenTn row belongs to exactly
            // one Teilnahmeverlauf and is deleted with it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade, required: true);

            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Teilnahmeverlauf),
                propertyInfo: typeof(AghAbrechnungenTn).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AghAbrechnungenTn).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection on Teilnahmeverlauf gathering its AghAbrechnungenTn rows through
            // TeilnahmeverlaufID.
            var aghAbrechnungen = principalEntityType.AddNavigation("AghAbrechnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AghAbrechnungenTn>),
                propertyInfo: typeof(Teilnahmeverlauf).GetProperty("AghAbrechnungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Teilnahmeverlauf).GetField("<AghAbrechnungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations leave the table set below as the
            // entity's only mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AghAbrechnungenTn");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider saves rows of this table without an OUTPUT
            // clause to read back generated values.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
