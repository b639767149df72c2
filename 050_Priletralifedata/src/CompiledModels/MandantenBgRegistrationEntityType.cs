/*
 * Builds the runtime Entity Framework Core metadata for the MandantenBgRegistration entity, so the
 * model does not have to be discovered from the classes at startup. Create registers the scalar
 * columns, the primary key and two indexes. CreateForeignKey1 and CreateForeignKey2 then link the
 * MandantID and MitgliedsdatenID columns to the ID key of a principal type, Mandanten, and add
 * navigations on both ends. CreateAnnotations maps the type to a SQL Server table. The foreign-key
 * methods look properties up by name, so Create must already have run on both the declaring and
 * the principal entity type.
 */
namespace Priletra.life.data.CompiledModels {
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class MandantenBgRegistrationEntityType
    {
        /// <summary>
        /// Creates the entity type inside the given model and returns it so that the foreign-key
        /// and annotation methods can be applied to it later; baseEntityType stays null unless the
        /// caller supplies a parent in an inheritance hierarchy.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts size the entity type's internal storage up front and match what this
            // class adds: six properties, two navigations, two foreign keys, two indexes and one
            // key. Adding or removing a member means updating these numbers too.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MandantenBgRegistration",
                typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Surrogate key filled by the database on insert. Sentinel 0 means an entity whose ID
            // is still 0 is treated as new, so EF lets the database assign the value.
            // PropertySaveBehavior.Throw makes any change to ID after the row is saved raise an
            // exception.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column, which is how the OnAdd value above is
            // actually produced.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Plain double column that EF never generates; 0d is its "unset" sentinel.
            var anteil = runtimeEntityType.AddProperty(
                "Anteil",
                typeof(double),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetProperty("Anteil", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetField("<Anteil>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0d);
            // Strategy None on this and on the remaining scalar properties keeps SQL Server from
            // treating them as identity or sequence columns.
            anteil.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The only nullable column here. maxLength 60000 is the limit EF uses for validation
            // and for the column type it reports; a string longer than that is rejected by the
            // database rather than cut short.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 60000,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable flag whose sentinel is false, so an entity left at false is
            // indistinguishable from one where the value was never set.
            var istHauptbieter = runtimeEntityType.AddProperty(
                "IstHauptbieter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetProperty("IstHauptbieter", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetField("<IstHauptbieter>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: false);
            istHauptbieter.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Foreign-key column used by CreateForeignKey1. As a non-nullable int it is required,
            // and 0 is its unset sentinel.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetProperty("MandantID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetField("<MandantID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Second foreign-key column, used by CreateForeignKey2, with the same required int
            // semantics as MandantID.
            var mitgliedsdatenID = runtimeEntityType.AddProperty(
                "MitgliedsdatenID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetProperty("MitgliedsdatenID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetField("<MitgliedsdatenID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            mitgliedsdatenID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Single-column key on ID. CreateForeignKey1 and CreateForeignKey2 look up an
            // equivalent ID key on the principal type, not this one.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Promotes the key to the primary key, which drives change tracking and identity
            // resolution for this entity.
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on MandantID, so many registrations may point at the same Mandanten
            // row. The name is null, so the variable name is not the stored index name.
            var iX_MandantID = runtimeEntityType.AddIndex(
                new[] { mandantID },
                name: null,
                unique: false);

            // Non-unique index on MitgliedsdatenID, supporting lookups from the principal's
            // MitgliedInBg side.
            var iX_Mitgliedsdaten = runtimeEntityType.AddIndex(
                new[] { mitgliedsdatenID },
                name: null,
                unique: false);

            // The entity type is returned without relationships or table mapping; those are
            // attached by the other three methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// Wires MandantID to the principal's ID key and adds the navigation pair for that
        /// relationship. It expects principalEntityType to be the Mandanten type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The null-forgiving lookups assume the principal already has an ID property with a
            // key on it. unique: false makes this a one-to-many relationship: one Mandanten row,
            // many registrations. ClientSetNull means EF does not delete the dependents itself.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false);

            // Reference navigation on the dependent side (onDependent: true), reached through the
            // auto-property's compiler-named backing field "<Mandant>k__BackingField".
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetProperty("Mandant", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetField("<Mandant>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Collection side of the same foreign key, held on Mandanten as a List. It lists every
            // registration whose MandantID equals that row's ID.
            var bgMitglieder = principalEntityType.AddNavigation("BgMitglieder",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.MandantenBgRegistration>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("BgMitglieder", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<BgMitglieder>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The caller receives the foreign key, for example to hang further annotations on it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, for the second relationship to Mandanten. Two
        /// separate foreign keys with distinct navigation pairs let one Mandanten row be referenced
        /// in two different roles by the same registration.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Uses the same principal ID key as CreateForeignKey1, but the dependent column is
            // MitgliedsdatenID, which the second index in Create covers.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MitgliedsdatenID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false);

            // This navigation is also typed as Mandanten, so both reference navigations on a
            // registration can resolve to Mandanten rows, possibly the same one.
            var mitgliedsdaten = declaringEntityType.AddNavigation("Mitgliedsdaten",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetProperty("Mitgliedsdaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MandantenBgRegistration).GetField("<Mitgliedsdaten>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection for MitgliedsdatenID. It is kept apart from BgMitglieder so EF
            // can tell which of the two foreign keys a registration was loaded through.
            var mitgliedInBg = principalEntityType.AddNavigation("MitgliedInBg",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.MandantenBgRegistration>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("MitgliedInBg", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<MitgliedInBg>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping annotations to a type already built by Create.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null FunctionName, SqlQuery, ViewName and ViewSchema together leave the table
            // below as the only mapping target for queries and saves.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Database schema that qualifies the table name in generated SQL.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table name, which happens to equal the entity's class name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "MandantenBgRegistration");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves do not use an OUTPUT clause to return generated values
            // such as the identity ID. EF falls back to another way of reading them back.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
