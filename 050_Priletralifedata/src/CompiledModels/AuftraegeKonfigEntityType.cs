/*
 * Builds the Entity Framework Core runtime metadata for the AuftraegeKonfig entity, so no model
 * has to be discovered by reflection at startup. Create registers the entity's twenty scalar
 * properties and its primary key on AuftragID. CreateForeignKey1 then links AuftragID to the ID
 * key of the Auftraege entity as a required one-to-one relationship, with a navigation on each
 * side. CreateAnnotations maps the entity to the table QBASE.AuftraegeKonfig. CreateForeignKey1
 * depends on state left by Create, because it looks up the AuftragID property by name, so Create
 * must run first for this entity, and the Auftraege entity must already have a key on ID.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.data.EntityClasses;
using System.Text.Json;
using System.Runtime.InteropServices;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the type as Entity Framework internal API. It holds only static factory methods that
    /// fill a RuntimeModel passed in by the caller.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AuftraegeKonfigEntityType
    {
        /// <summary>
        /// Returns the registered entity type with properties and primary key but with no
        /// relationships. Those are added later by CreateForeignKey1, and table mapping is added by
        /// CreateAnnotations. baseEntityType stays null unless the caller passes a base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the entity's storage and match the calls below: twenty
            // AddProperty calls and one AddKey. The one navigation and one foreign key are added
            // by CreateForeignKey1. Adding or removing a property here means adjusting
            // propertyCount to match.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeKonfig",
                typeof(AuftraegeKonfig),
                baseEntityType,
                propertyCount: 20,
                navigationCount: 1,
                foreignKeyCount: 1,
                keyCount: 1);

            // Each property is bound both to the public property and to the auto-property's
            // backing field found by reflection. Renaming a property or giving it a hand-written
            // body changes the field name looked up here. PropertySaveBehavior.Throw makes
            // SaveChanges fail if AuftragID is changed on an entity that has already been saved.
            // For example, saved with 42 and later set to 43.
            var aUFTRAGID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<AuftragID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // No identity or sequence is used for the key. Its value has to come from outside,
            // here from the related Auftraege row through the foreign key. For example, setting
            // Auftrag to an Auftraege with ID 42 lets relationship fixup write 42 into AuftragID.
            aUFTRAGID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is the value Entity Framework treats as "not set" for this property.
            // For a non-nullable int it is 0, which is also the CLR default.
            var artAWListe = runtimeEntityType.AddProperty(
                "ArtAWListe",
                typeof(int),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("ArtAWListe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<ArtAWListe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            artAWListe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The entity property and its table column have different names here. The annotation
            // on the next line supplies the column name.
            var beendigungsgruendeType = runtimeEntityType.AddProperty(
                "BeendigungsgründeType",
                typeof(int),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("BeendigungsgründeType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<BeendigungsgründeType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Queries and updates use this exact column spelling, not the property name. Both
            // strings must be kept as they are for the mapping to reach the column.
            beendigungsgruendeType.AddAnnotation("Relational:ColumnName", "BeendigiungsgründeType");
            beendigungsgruendeType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string limited to 400 characters. The same settings are repeated for
            // DocPathTN and DocPathTemplates.
            var docPathOther = runtimeEntityType.AddProperty(
                "DocPathOther",
                typeof(string),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("DocPathOther", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<DocPathOther>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 400);
            docPathOther.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var docPathTN = runtimeEntityType.AddProperty(
                "DocPathTN",
                typeof(string),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("DocPathTN", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<DocPathTN>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 400);
            docPathTN.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var docPathTemplates = runtimeEntityType.AddProperty(
                "DocPathTemplates",
                typeof(string),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("DocPathTemplates", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<DocPathTemplates>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 400);
            docPathTemplates.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool with sentinel false. The same pattern is used for
            // FreezeLeistungen, IsKursNetActive, IsLbrActive, UseOwnDocPath and UseOwnKompetenzen.
            var freezeAWList = runtimeEntityType.AddProperty(
                "FreezeAWList",
                typeof(bool),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("FreezeAWList", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<FreezeAWList>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            freezeAWList.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so a missing value is stored as NULL rather than 0. No sentinel is
            // given for nullable properties.
            var freezeAWListDay = runtimeEntityType.AddProperty(
                "FreezeAWListDay",
                typeof(int?),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("FreezeAWListDay", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<FreezeAWListDay>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            freezeAWListDay.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var freezeLeistungen = runtimeEntityType.AddProperty(
                "FreezeLeistungen",
                typeof(bool),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("FreezeLeistungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<FreezeLeistungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            freezeLeistungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var freezeLeistungenDay = runtimeEntityType.AddProperty(
                "FreezeLeistungenDay",
                typeof(int?),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("FreezeLeistungenDay", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<FreezeLeistungenDay>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            freezeLeistungenDay.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, so three states are stored: true, false, or NULL.
            var isEmawActive = runtimeEntityType.AddProperty(
                "IsEmawActive",
                typeof(bool?),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("IsEmawActive", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<IsEmawActive>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            isEmawActive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isInGeActive = runtimeEntityType.AddProperty(
                "IsInGeActive",
                typeof(bool?),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("IsInGeActive", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<IsInGeActive>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            isInGeActive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isKursNetActive = runtimeEntityType.AddProperty(
                "IsKursNetActive",
                typeof(bool),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("IsKursNetActive", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<IsKursNetActive>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            isKursNetActive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isLbrActive = runtimeEntityType.AddProperty(
                "IsLbrActive",
                typeof(bool),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("IsLbrActive", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<IsLbrActive>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            isLbrActive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable Guid, the only Guid in this entity. As with the other nullable properties,
            // NULL is allowed.
            var kursNetProfileId = runtimeEntityType.AddProperty(
                "KursNetProfileId",
                typeof(Guid?),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("KursNetProfileId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<KursNetProfileId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kursNetProfileId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var nachbearbeitungsmodus = runtimeEntityType.AddProperty(
                "Nachbearbeitungsmodus",
                typeof(int?),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("Nachbearbeitungsmodus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<Nachbearbeitungsmodus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            nachbearbeitungsmodus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var useKompetenzübergreifendeTasks = runtimeEntityType.AddProperty(
                "UseKompetenzübergreifendeTasks",
                typeof(bool?),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("UseKompetenzübergreifendeTasks", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<UseKompetenzübergreifendeTasks>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            useKompetenzübergreifendeTasks.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var useOwnDocPath = runtimeEntityType.AddProperty(
                "UseOwnDocPath",
                typeof(bool),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("UseOwnDocPath", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<UseOwnDocPath>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            useOwnDocPath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var useOwnKompetenzen = runtimeEntityType.AddProperty(
                "UseOwnKompetenzen",
                typeof(bool),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("UseOwnKompetenzen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<UseOwnKompetenzen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            useOwnKompetenzen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var verbleibsgruendeType = runtimeEntityType.AddProperty(
                "VerbleibsgründeType",
                typeof(int),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("VerbleibsgründeType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<VerbleibsgründeType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            verbleibsgruendeType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key consists of AuftragID alone. The same property is also the foreign-key
            // column in CreateForeignKey1, which gives each Auftraege at most one AuftraegeKonfig.
            var key = runtimeEntityType.AddKey(
                new[] { aUFTRAGID });
            // SetPrimaryKey makes this key the one used for identity tracking and for finding
            // entities by key.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Creates the relationship between AuftraegeKonfig as the dependent and Auftraege as the
        /// principal, then adds navigations on both entity types. It must run after Create, since
        /// it looks up the AuftragID property that Create added, and after Auftraege has a key on
        /// its ID property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique: true makes this one-to-one, and required: true means a config row cannot
            // exist without its Auftraege. With Cascade, deleting a tracked Auftraege also deletes
            // its tracked AuftraegeKonfig when changes are saved.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            // The dependent-side navigation AuftraegeKonfig.Auftrag (onDependent: true) points to
            // the owning Auftraege. It is backed by the Auftrag auto-property field.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(AuftraegeKonfig).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeKonfig).GetField("<Auftrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The principal-side navigation Auftraege.Konfig (onDependent: false) is a single
            // reference, not a collection, because the foreign key is unique. It is declared on
            // the principal type, so it does not count toward this entity's navigationCount.
            var konfig = principalEntityType.AddNavigation("Konfig",
                runtimeForeignKey,
                onDependent: false,
                typeof(AuftraegeKonfig),
                propertyInfo: typeof(Auftraege).GetProperty("Konfig", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Auftraege).GetField("<Konfig>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping for the entity. It is kept separate from Create, so the
        /// mapping is applied only when the caller invokes this method.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view annotations mean the entity maps only to a table.
            // It is not mapped to a function, a raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give QBASE.AuftraegeKonfig. Every query and update
            // for this entity targets that table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeKonfig");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider writes inserts and updates for this table
            // without an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
