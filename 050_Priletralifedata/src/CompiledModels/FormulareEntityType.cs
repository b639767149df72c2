/*
 * Builds the Entity Framework Core runtime metadata that maps the Formulare entity onto a SQL
 * Server table. Create registers the eleven scalar properties, the Referenzzeitraum and TechDaten
 * complex properties, the primary key on ID and one index per foreign key column. The nested
 * ReferenzzeitraumComplexProperty and TechDatenComplexProperty classes flatten those complex
 * values into prefixed columns of the same table. Each CreateForeignKeyN method then ties one
 * nullable ID column to a principal entity type and adds the reference and collection navigations
 * between them. Those methods find properties and keys by name, so Create must already have run
 * for Formulare and for each principal. CreateAnnotations sets the table mapping and ends with the
 * Customize hook.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public partial class FormulareEntityType
    {
        /// <summary>
        /// Adds Formulare to model and returns its entity type, which the caller then passes to the
        /// CreateForeignKeyN methods and to CreateAnnotations. baseEntityType goes straight to
        /// AddEntityType, and null makes Formulare a root type. Each property is tied to its CLR
        /// property and to the C# auto-property backing field named &lt;Name&gt;k__BackingField.
        /// Both reflection lookups use DeclaredOnly, so they find only members declared on
        /// Formulare itself, not members inherited from a base class.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts tell the model how many members to expect. They equal what this class
            // adds: 11 scalar properties, 2 complex properties, 5 foreign keys, 5 unnamed indexes
            // and 1 key. Keep them in step when adding or removing a member.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Formulare",
                typeof(Formulare),
                baseEntityType,
                propertyCount: 11,
                complexPropertyCount: 2,
                navigationCount: 6,
                foreignKeyCount: 5,
                unnamedIndexCount: 5,
                keyCount: 1);

            // ID is the store-generated key. ValueGenerated.OnAdd makes the database supply it on
            // insert, and sentinel 0 is the value EF treats as unset. A new Formulare with ID 0
            // therefore gets its key from SQL Server, while a non-zero ID counts as already set.
            // PropertySaveBehavior.Throw makes EF throw if ID is changed after the row is saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Formulare).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Chooses a SQL Server IDENTITY column for ID. Every other scalar and complex member
            // below carries the None strategy, so ID is the only value the database generates.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable foreign key that CreateForeignKey1 looks up by the name "AuftragID". A null
            // value means the form is linked to no Auftraege row, so renaming the property means
            // changing that lookup too.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int?),
                propertyInfo: typeof(Formulare).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<AuftragID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Has no maxLength, unlike Bezeichnung, so the model records no length limit for
            // Bemerkungen.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Formulare).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<Bemerkungen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The model limits Bezeichnung to 255 characters, and null is allowed.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Formulare).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<Bezeichnung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DokumentID is a non-nullable int and takes part in no relationship or index set up
            // here, so every row carries a value. Its sentinel 0 is also the CLR default of int.
            var dokumentID = runtimeEntityType.AddProperty(
                "DokumentID",
                typeof(int),
                propertyInfo: typeof(Formulare).GetProperty("DokumentID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<DokumentID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            dokumentID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften is a nullable string with no recorded length limit, like Bemerkungen.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Formulare).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<Eigenschaften>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed Guid? rather than int? like the other link columns. CreateForeignKey2 pairs it
            // with the key on the EreignisID property of Ereignisse rather than with an ID
            // property.
            var ereignisID = runtimeEntityType.AddProperty(
                "EreignisID",
                typeof(Guid?),
                propertyInfo: typeof(Formulare).GetProperty("EreignisID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<EreignisID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ereignisID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable link column that CreateForeignKey3 looks up by name to point at
            // Formularvorlagen.
            var formularvorlageID = runtimeEntityType.AddProperty(
                "FormularvorlageID",
                typeof(int?),
                propertyInfo: typeof(Formulare).GetProperty("FormularvorlageID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<FormularvorlageID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            formularvorlageID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable link column that CreateForeignKey4 looks up by name to point at
            // PersonenBase.
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(Formulare).GetProperty("PersonID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<PersonID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is a required int whose sentinel is 0. EF cannot tell an explicit 0 from an
            // unset value here, which matters only if the column is given a database default.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(Formulare).GetProperty("Status", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<Status>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable link column that CreateForeignKey5 looks up by name to point at
            // Teilnahmeverlauf.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int?),
                propertyInfo: typeof(Formulare).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Added after the scalar properties and before the key. Their members become columns
            // of the Formulare table itself, not rows of a separate entity with its own key.
            ReferenzzeitraumComplexProperty.Create(runtimeEntityType);
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key object has to belong to this entity type before SetPrimaryKey can make it
            // primary, so AddKey comes first. CreateForeignKeyN on other entity types find a
            // principal key the same way, via FindKey on ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // One non-unique index per foreign key column, in the order AuftragID, EreignisID,
            // FormularvorlageID, PersonID, TeilnahmeverlaufID. They are unnamed, so their database
            // names come from naming conventions. They let queries that filter on one of these
            // columns, such as loading all forms of one principal, avoid scanning the whole table.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { ereignisID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { formularvorlageID });

            var index2 = runtimeEntityType.AddIndex(
                new[] { personID });

            var index3 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // The caller uses this same instance as declaringEntityType for the CreateForeignKeyN
            // methods and as the argument to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AuftragID to the key on the ID property of principalEntityType, which the
        /// navigations below type as Auftraege. The principal must already have that key when this
        /// runs. The ! operators only silence nullability warnings and add no runtime check, so a
        /// missing property or key reaches AddForeignKey as null.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // onDependent true adds the single-reference navigation Auftrag on the Formulare side.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(Formulare).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<Auftrag>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse navigation is a List<Formulare> on Auftraege, added to the principal
            // with onDependent false. Both navigations share runtimeForeignKey, so EF can fill in
            // one side from the other when both entities are tracked.
            var formulare = principalEntityType.AddNavigation("Formulare",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Formulare>),
                propertyInfo: typeof(Auftraege).GetProperty("Formulare", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Auftraege).GetField("<Formulare>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, for the link from Formulare to Ereignisse.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Unlike the other four relationships, the principal key here is found on a property
            // named EreignisID, not ID. Formulare.EreignisID therefore refers to the EreignisID
            // values of Ereignisse.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EreignisID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("EreignisID")! })!,
                principalEntityType);

            // Reference navigation from a form to its Ereignisse row. It stays null when
            // EreignisID is null.
            var ereignis = declaringEntityType.AddNavigation("Ereignis",
                runtimeForeignKey,
                onDependent: true,
                typeof(Ereignisse),
                propertyInfo: typeof(Formulare).GetProperty("Ereignis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<Ereignis>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection of all forms that share one Ereignisse key value.
            var formulare = principalEntityType.AddNavigation("Formulare",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Formulare>),
                propertyInfo: typeof(Ereignisse).GetProperty("Formulare", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<Formulare>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links FormularvorlageID to the ID key of Formularvorlagen and adds the navigations in
        /// both directions.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FormularvorlageID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Reference navigation from a form to its Formularvorlagen row.
            var formularvorlage = declaringEntityType.AddNavigation("Formularvorlage",
                runtimeForeignKey,
                onDependent: true,
                typeof(Formularvorlagen),
                propertyInfo: typeof(Formulare).GetProperty("Formularvorlage", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<Formularvorlage>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on Formularvorlagen holding all forms whose FormularvorlageID
            // equals that row's ID.
            var formulare = principalEntityType.AddNavigation("Formulare",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Formulare>),
                propertyInfo: typeof(Formularvorlagen).GetProperty("Formulare", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formularvorlagen).GetField("<Formulare>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links PersonID to the ID key of the principal type, whose navigations are declared on
        /// PersonenBase.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // The reference navigation is typed PersonenBase, so any entity assignable to that
            // type can be loaded into Formulare.Person.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(PersonenBase),
                propertyInfo: typeof(Formulare).GetProperty("Person", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<Person>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The reflection lookups run against PersonenBase with DeclaredOnly, so the Formulare
            // collection and its backing field must be declared on PersonenBase itself.
            var formulare = principalEntityType.AddNavigation("Formulare",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Formulare>),
                propertyInfo: typeof(PersonenBase).GetProperty("Formulare", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PersonenBase).GetField("<Formulare>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links TeilnahmeverlaufID to the ID key of Teilnahmeverlauf. Like the other four methods,
        /// it returns the new foreign key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Reference navigation from a form to its Teilnahmeverlauf row.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Teilnahmeverlauf),
                propertyInfo: typeof(Formulare).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Formulare).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on Teilnahmeverlauf holding the forms that point at it.
            var formulare = principalEntityType.AddNavigation("Formulare",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Formulare>),
                propertyInfo: typeof(Teilnahmeverlauf).GetProperty("Formulare", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Teilnahmeverlauf).GetField("<Formulare>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Places the entity in the table ZALLELIO.Formulare. It is not mapped to a view, a function
        /// or a raw SQL query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Formulare");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells the SQL Server provider not to use an OUTPUT clause when saving changes to
            // this table. This affects how values such as the identity ID are read back after an
            // insert.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);

            // Runs after every annotation above is set, so an implementation can read or override
            // any of them. If no other part of this partial class implements Customize, the call
            // has no effect.
            Customize(runtimeEntityType);
        }

        /// <summary>
        /// Partial method with no access modifier, so it is private and can only be implemented
        /// inside this partial class.
        /// </summary>
        static partial void Customize(RuntimeEntityType runtimeEntityType);

        /// <summary>
        /// Maps Referenzzeitraum, a ZeitraumType value, as a complex property whose Von and Bis
        /// members are stored as columns of the Formulare table.
        /// </summary>
        public static class ReferenzzeitraumComplexProperty
        {
            /// <summary>
            /// Called from Create before the key is defined, and returns the complex property. The
            /// third argument names the complex type with the owning entity and property as well as
            /// the CLR type. That keeps this use of ZeitraumType distinct from any other.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var referenzzeitraum = declaringType.AddComplexProperty(
                    "Referenzzeitraum",
                    typeof(ZeitraumType),
                    "Priletra.life.data.EntityClasses.Formulare.Referenzzeitraum#ZeitraumType",
                    typeof(ZeitraumType),
                    propertyInfo: typeof(Formulare).GetProperty("Referenzzeitraum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Formulare).GetField("<Referenzzeitraum>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                var complexType = referenzzeitraum.ComplexType;

                // Bis and Von are bound to the plain fields bis and von rather than auto-property
                // backing fields. If either field is renamed, GetField finds nothing.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // The Referenzzeitraum prefix yields the columns ReferenzzeitraumBis and
                // ReferenzzeitraumVon. This keeps them apart from other columns sharing the
                // Formulare table.
                bis.AddAnnotation("Relational:ColumnName", "ReferenzzeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ReferenzzeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's table mapping, schema ZALLELIO and table
                // Formulare, because its columns live in that same table. A change to the entity's
                // table or schema has to be made here as well.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Formulare");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return referenzzeitraum;
            }
        }

        /// <summary>
        /// Maps TechDaten, a TechDatenType value with twelve members, to TechDaten-prefixed columns
        /// of the Formulare table. Archiviert and Geloescht each come as a flag with a date and a
        /// user. Erstellt and Geaendert come as a date with a user. V5DbName and V5ID complete the
        /// twelve.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 equals the number of members added below. Keep it in step when
                // adding or removing one.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Formulare.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Formulare).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Formulare).GetField("<TechDaten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                var complexType = techDaten.ComplexType;

                // TechDatenType members are bound to underscore-prefixed fields such as
                // _archiviert, which EF reads and writes directly. Archiviert is a non-nullable
                // bool whose sentinel is false.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, so a row that was never archived can leave ArchiviertDatum empty.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Every user member, including this one, is limited to 4 characters.
                // ArchiviertUser may be null.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable date in TechDaten. Its sentinel is
                // DateTime.MinValue with kind Unspecified, the value of a DateTime that was never
                // assigned.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // No nullable argument is given here, so ErstelltUser is the one user member the
                // model marks as required, still limited to 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, like the other change and deletion dates.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool with sentinel false, stored in the column
                // TechDatenGeloescht.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date that sits alongside the Geloescht flag.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable and limited to 4 characters, like ArchiviertUser and GeaendertUser.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string limited to 50 characters, stored in the column
                // TechDatenV5DbName.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int stored in the column TechDatenV5ID. Being part of a complex
                // property, it has no index or relationship here.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same table mapping as Referenzzeitraum, for the same reason: these twelve
                // columns are part of the Formulare table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Formulare");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned to Create, which ignores the result. The complex property is already
                // attached to the entity type at this point.
                return techDaten;
            }
        }
    }
}
