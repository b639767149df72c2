/*
 * Builds the runtime Entity Framework Core metadata for the TeilnehmerprofilBerufswuensche entity,
 * which is stored in the EMAW.TeilnehmerprofilBerufswuensche table on SQL Server. Create registers
 * the three scalar properties, the primary key on ID and an index on the foreign key column.
 * CreateForeignKey1 then links that column to the principal Teilnehmerprofil and adds the
 * navigations on both sides. CreateAnnotations adds the table mapping afterwards and ends with the
 * optional Customize hook. The foreign key step needs both entity types already built, because it
 * looks up properties and keys on each of them by name.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public partial class TeilnehmerprofilBerufswuenscheEntityType
    {
        /// <summary>
        /// baseEntityType stays null unless the caller passes a base type. The count arguments size
        /// the metadata and must match what is added below: 3 properties, 1 navigation, 1 foreign
        /// key, 1 unnamed index and 1 key.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TeilnehmerprofilBerufswuensche",
                typeof(TeilnehmerprofilBerufswuensche),
                baseEntityType,
                propertyCount: 3,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1
            );

            // ID is generated on insert. Sentinel 0 marks it as unset, so an entity with ID 0 gets
            // its value from the database. Changing ID after it has been saved throws.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(TeilnehmerprofilBerufswuensche).GetProperty("ID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(TeilnehmerprofilBerufswuensche).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0
            );
            // Maps ID to a SQL Server IDENTITY column.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // maxLength 64 limits Bezeichnung to 64 characters in the column mapping.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(TeilnehmerprofilBerufswuensche).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(TeilnehmerprofilBerufswuensche).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                maxLength: 64
            );
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the foreign key column. It holds the principal's TeilnahmeverlaufID, not the
            // principal's own ID.
            var teilnehmerprofilTeilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnehmerprofilTeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(TeilnehmerprofilBerufswuensche).GetProperty("TeilnehmerprofilTeilnahmeverlaufID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(TeilnehmerprofilBerufswuensche).GetField("<TeilnehmerprofilTeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: 0
            );
            teilnehmerprofilTeilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Indexes the foreign key column so the rows belonging to one Teilnehmerprofil can be
            // looked up quickly.
            var index = runtimeEntityType.AddIndex(
                new[] { teilnehmerprofilTeilnahmeverlaufID });

            return runtimeEntityType;
        }

        /// <summary>
        /// The principal type must already have a key on TeilnahmeverlaufID. If it does not,
        /// FindKey returns null and the foreign key cannot be built.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is required and deletes cascade, so deleting a Teilnehmerprofil
            // also deletes all of its Berufswuensche rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnehmerprofilTeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("TeilnahmeverlaufID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This is the dependent-side reference. Each wish points to exactly one
            // Teilnehmerprofil.
            var teilnehmerprofil = declaringEntityType.AddNavigation("Teilnehmerprofil",
                runtimeForeignKey,
                onDependent: true,
                typeof(Teilnehmerprofil),
                propertyInfo: typeof(TeilnehmerprofilBerufswuensche).GetProperty("Teilnehmerprofil", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(TeilnehmerprofilBerufswuensche).GetField("<Teilnehmerprofil>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            // This is the principal-side collection. Teilnehmerprofil.Berufswuensche is typed as a
            // List of this entity.
            var berufswuensche = principalEntityType.AddNavigation("Berufswuensche",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<TeilnehmerprofilBerufswuensche>),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("Berufswuensche", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<Berufswuensche>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Places the table in the EMAW schema. The null function, query and view annotations
            // keep the entity mapped to that table only.
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TeilnehmerprofilBerufswuensche");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // When set to false, saves to this table do not read generated values back through an
            // OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);

            // Runs after all annotations are set, so a Customize implementation can override any
            // of them.
            Customize(runtimeEntityType);
        }

        /// <summary>
        /// If no other part of the class implements this partial method, the compiler removes the
        /// call.
        /// </summary>
        static partial void Customize(RuntimeEntityType runtimeEntityType);
    }
}
