/*
 * Builds the Entity Framework Core runtime metadata for the Betriebe entity and its mapping to a
 * SQL Server table. Create registers the entity type with ten scalar properties, a primary key on
 * ID and an index on BrancheID. The two CreateForeignKey methods then link Betriebe to Branchen
 * and Kontakte, and CreateAnnotations sets the table mapping. Both foreign key methods look up
 * properties and keys by name with FindProperty and FindKey. For those lookups to find anything,
 * Create must already have run on Betriebe and on the principal entity type.
 */
using System.Reflection;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class BetriebeEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType tell the runtime type how many members it will hold,
        /// so it can size its collections up front. The method body makes ten AddProperty calls,
        /// one AddKey call and one unnamed AddIndex call. Without a baseEntityType argument the
        /// entity has no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Betriebe",
                typeof(global::Priletra.life.data.EntityClasses.Betriebe),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 4,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Through the fieldInfo argument, EF Core reads and writes the compiler-backed field
            // of the auto-property directly rather than going through the setter. The same applies
            // to every property below. PropertySaveBehavior.Throw makes EF Core raise an exception
            // if a saved entity's key is changed. With sentinel 0, an ID of 0 counts as "not yet
            // set".
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("ID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // With strategy None, SQL Server treats ID as a plain column, not an IDENTITY column,
            // so the ID value has to come from outside the database. CreateForeignKey2 ties this
            // same column to the key of Kontakte.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each remaining scalar property is nullable, so a missing value is stored as NULL.
            // Each one repeats the None value generation annotation, so no column other than ID
            // carries database-side generation either.
            var berufsfeldPrimaer = runtimeEntityType.AddProperty(
                "BerufsfeldPrimaer",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("BerufsfeldPrimaer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<BerufsfeldPrimaer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            berufsfeldPrimaer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var berufsfeldSekundaer = runtimeEntityType.AddProperty(
                "BerufsfeldSekundaer",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("BerufsfeldSekundaer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<BerufsfeldSekundaer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            berufsfeldSekundaer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BrancheID is the foreign key column that CreateForeignKey1 looks up by this exact
            // name. If the property is renamed here, that lookup must change with it.
            var brancheID = runtimeEntityType.AddProperty(
                "BrancheID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("BrancheID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<BrancheID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            brancheID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istAusbildungsbetrieb = runtimeEntityType.AddProperty(
                "IstAusbildungsbetrieb",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("IstAusbildungsbetrieb", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<IstAusbildungsbetrieb>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            istAusbildungsbetrieb.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istPraktikumsbetrieb = runtimeEntityType.AddProperty(
                "IstPraktikumsbetrieb",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("IstPraktikumsbetrieb", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<IstPraktikumsbetrieb>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            istPraktikumsbetrieb.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kontaktNurZustaendigerMitarbeiter = runtimeEntityType.AddProperty(
                "KontaktNurZustaendigerMitarbeiter",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("KontaktNurZustaendigerMitarbeiter", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<KontaktNurZustaendigerMitarbeiter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kontaktNurZustaendigerMitarbeiter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A double? property maps to a SQL Server float column. NULL stands for an absent
            // ranking.
            var rankingWert = runtimeEntityType.AddProperty(
                "RankingWert",
                typeof(double?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("RankingWert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<RankingWert>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            rankingWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // With maxLength 10 the mapped column holds at most ten characters. SQL Server rejects
            // longer strings when changes are saved.
            var wz2008Code = runtimeEntityType.AddProperty(
                "Wz2008Code",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("Wz2008Code", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<Wz2008Code>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            wz2008Code.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zustaendigerMitarbeiter = runtimeEntityType.AddProperty(
                "ZustaendigerMitarbeiter",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("ZustaendigerMitarbeiter", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<ZustaendigerMitarbeiter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            zustaendigerMitarbeiter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key has a single column, ID. CreateForeignKey2 relies on this same ID
            // column as its dependent side, so the key also carries the one-to-one link to
            // Kontakte.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on BrancheID is the one counted by unnamedIndexCount. It backs
            // lookups of all Betriebe rows for a given Branche.
            var index = runtimeEntityType.AddIndex(
                new[] { brancheID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Defines the optional many-to-one link from Betriebe.BrancheID to the ID key of the
        /// principal type, whose navigation is declared on Branchen. Because BrancheID is int?, a
        /// Betrieb may have no Branche. With ClientSetNull, deleting a Branche makes EF Core set
        /// BrancheID to null on tracked Betriebe rather than relying on a database cascade. Any
        /// untracked rows still referencing it make the delete fail in the database if a constraint
        /// exists.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BrancheID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Branche is the reference navigation on the dependent side. Setting it makes EF Core
            // fill BrancheID from the Branche's ID when changes are saved.
            var branche = declaringEntityType.AddNavigation("Branche",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Branchen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("Branche", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<Branche>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // Registers the inverse collection on Branchen, typed List<Betriebe>, so loading a
            // Branche's Betriebe fills this list through the same foreign key.
            var betriebe = principalEntityType.AddNavigation("Betriebe",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Betriebe>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Branchen).GetProperty("Betriebe", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Branchen).GetField("<Betriebe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Defines a shared-key one-to-one link: Betriebe.ID itself references the ID key of the
        /// Kontakte principal. Because the link is unique and required, each Betrieb must have a
        /// Kontakt with the same ID. For example, a Betrieb with ID 42 belongs to the Kontakt with
        /// ID 42. Cascade makes deleting that Kontakt delete Betrieb 42 as well.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            // Kontakt is the reference from a Betrieb to the Kontakt whose ID it shares. Attaching
            // a new Kontakt here lets EF Core copy that Kontakt's key into Betriebe.ID on save.
            var kontakt = declaringEntityType.AddNavigation("Kontakt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetProperty("Kontakt", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Betriebe).GetField("<Kontakt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // Because the foreign key is unique, the inverse on Kontakte is a single Betrieb
            // reference rather than a collection. A Kontakt has at most one Betrieb.
            var betrieb = principalEntityType.AddNavigation("Betrieb",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::Priletra.life.data.EntityClasses.Betriebe),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("Betrieb", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<Betrieb>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table QBASE.Betriebe. The null function, SQL query and view
        /// annotations mean it is read from and written to that table only.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Betriebe");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false here, the SQL Server provider does not use an OUTPUT clause to read back
            // values when saving. This is the EF Core setting for tables on which SQL Server
            // disallows a plain OUTPUT clause, such as tables with triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
