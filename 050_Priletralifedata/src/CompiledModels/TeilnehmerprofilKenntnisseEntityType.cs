/*
 * Adds the TeilnehmerprofilKenntnisse entity to an Entity Framework Core runtime model and maps it
 * to table EMAW.TeilnehmerprofilKenntnisse. Create declares four columns: a database-generated ID
 * that serves as primary key, two length-limited strings, and a foreign key column, which it also
 * indexes. CreateForeignKey1 depends on Create having already run for this type and for
 * Teilnehmerprofil, because it finds properties and the principal key by name. It links many rows
 * to one Teilnehmerprofil, with a navigation in each direction. CreateAnnotations then sets the
 * table mapping.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class TeilnehmerprofilKenntnisseEntityType
    {
        /// <summary>
        /// Unlike a type that inherits its key, this one passes keyCount: 1 and declares its own
        /// primary key below.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse",
                typeof(global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 4,
                navigationCount: 1,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is filled by the database on insert. afterSaveBehavior Throw makes SaveChanges
            // throw if the value changes after the row is saved. Sentinel 0 marks an entity whose
            // ID still has to be generated, so a new entry with ID 0 is inserted and then takes
            // the value SQL Server assigns.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes ID a SQL Server identity column, which is the source of the
            // OnAdd value above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // maxLength 50 sets the column size that the database mapping uses for Auspraegung.
            var auspraegung = runtimeEntityType.AddProperty(
                "Auspraegung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse).GetProperty("Auspraegung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse).GetField("<Auspraegung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 50);
            auspraegung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bezeichnung gets a column limit of 64 characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse).GetField("<Bezeichnung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 64);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Holds the owning profile's TeilnahmeverlaufID. It is non-nullable with sentinel 0,
            // so each entry must belong to a profile.
            var teilnehmerprofilTeilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnehmerprofilTeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse).GetProperty("TeilnehmerprofilTeilnahmeverlaufID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse).GetField("<TeilnehmerprofilTeilnahmeverlaufID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            // None means the value is supplied, not generated by SQL Server.
            teilnehmerprofilTeilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SetPrimaryKey makes the key on ID alone the one that change tracking uses to
            // identify rows.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This index covers the foreign key column, so finding all entries of one profile can
            // use it.
            var index = runtimeEntityType.AddIndex(
                new[] { teilnehmerprofilTeilnahmeverlaufID });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal side matches on Teilnehmerprofil's TeilnahmeverlaufID, not on an ID
            // column, so Teilnehmerprofil must already have a key on that property for FindKey to
            // return it. Because the key is required and uses Cascade, deleting a profile deletes
            // its entries.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnehmerprofilTeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("TeilnahmeverlaufID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent: true places this reference navigation on TeilnehmerprofilKenntnisse,
            // found through reflection on its property and backing field.
            var teilnehmerprofil = declaringEntityType.AddNavigation("Teilnehmerprofil",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnehmerprofil),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse).GetProperty("Teilnehmerprofil", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse).GetField("<Teilnehmerprofil>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection Teilnehmerprofil.Hardskills, typed as List, receives each
            // entry whose TeilnehmerprofilTeilnahmeverlaufID equals the profile's
            // TeilnahmeverlaufID. For example, a profile with TeilnahmeverlaufID 7 lists every
            // entry storing 7.
            var hardskills = principalEntityType.AddNavigation("Hardskills",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.TeilnehmerprofilKenntnisse>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnehmerprofil).GetProperty("Hardskills", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnehmerprofil).GetField("<Hardskills>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Returns the foreign key after both navigations are attached, so the relationship is
            // complete from either side.
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view name and view schema leave the entity mapped only to
            // the table below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TeilnehmerprofilKenntnisse");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false means inserts here read the generated ID back without an SQL Server OUTPUT
            // clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
