/*
 * Describes one message row tied to a transaction to the EF Core runtime model, so that model
 * building is not needed at startup. Create registers the seven mapped properties, the primary key
 * on ID and an index on TransaktionID. CreateForeignKey1 then links TransaktionID to the
 * principal's ID and wires the navigations in both directions. CreateAnnotations maps the type to
 * a SQL Server table. Create must run for this type and for the principal before
 * CreateForeignKey1, because that method looks up properties and keys those calls have already
 * added.
 */
namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class TransaktionenMeldungenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model with its scalar properties, key and index. The counts
        /// passed up front match what this class adds in total: seven properties, the single
        /// Transaktion navigation declared on this side, one foreign key, one unnamed index and one
        /// key.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TransaktionenMeldungen",
                typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is database-generated on insert. With sentinel 0, an entity whose ID is still 0
            // is treated as having no value yet, so the database assigns one. After saving, any
            // change to ID makes EF throw rather than issue an update of the key.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks ID as a SQL Server identity column. Every other property below explicitly sets
            // the strategy None, so only ID gets its value from the database.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Beschreibung is given no maxLength, unlike Kennung and Meldung, so no length limit
            // is recorded for it in this model.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetProperty("Beschreibung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetField("<Beschreibung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: null);
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kennung is limited to 100 characters. Because this limit is part of the model,
            // changing it here without changing the real column lets the two drift apart.
            var kennung = runtimeEntityType.AddProperty(
                "Kennung",
                typeof(string),
                maxLength: 100,
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetProperty("Kennung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetField("<Kennung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: null);
            kennung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Meldung is limited to 250 characters.
            var meldung = runtimeEntityType.AddProperty(
                "Meldung",
                typeof(string),
                maxLength: 250,
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetProperty("Meldung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetField("<Meldung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: null);
            meldung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Sequenz is a long with sentinel 0L and no value generation, so the application
            // supplies it on every insert.
            var sequenz = runtimeEntityType.AddProperty(
                "Sequenz",
                typeof(long),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetProperty("Sequenz", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetField("<Sequenz>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0L);
            sequenz.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Sichtbar uses sentinel false, so a stored false cannot be told apart from an unset
            // value. No value generation is configured, so that does not change what gets written.
            var sichtbar = runtimeEntityType.AddProperty(
                "Sichtbar",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetProperty("Sichtbar", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetField("<Sichtbar>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            sichtbar.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TransaktionID holds the foreign key value. It is a plain int with no generation, and
            // CreateForeignKey1 later finds it by this exact name.
            var transaktionID = runtimeEntityType.AddProperty(
                "TransaktionID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetProperty("TransaktionID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetField("<TransaktionID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            transaktionID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key consists of ID alone. CreateForeignKey1 resolves the principal's key the
            // same way, by its single ID property, so it relies on the principal following this
            // pattern.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Indexes TransaktionID, the column the foreign key filters on when a transaction's
            // messages are loaded or cascade-deleted.
            var index = runtimeEntityType.AddIndex(
                new[] { transaktionID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Connects this type as the dependent to the principal passed in, through its
        /// Transaktionen key. The null-forgiving lookups assume that Create has already added
        /// TransaktionID to this type and that the principal already has a key on ID.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Cascade means deleting a transaction also deletes its messages. required: true means
            // every message must reference an existing transaction.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TransaktionID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Adds the reference navigation on this dependent side. EF reads and writes the
            // auto-property's backing field directly rather than going through the property.
            var transaktion = declaringEntityType.AddNavigation("Transaktion",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Transaktionen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetProperty("Transaktion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TransaktionenMeldungen).GetField("<Transaktion>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // Adds the inverse collection on the principal, typed as List of messages. This counts
            // toward the principal's navigation count, not this type's.
            var meldungen = principalEntityType.AddNavigation("Meldungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.TransaktionenMeldungen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Transaktionen).GetProperty("Meldungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Transaktionen).GetField("<Meldungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The caller receives the foreign key so it can be registered alongside the model's
            // other relationships.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping after the structure is built, so it does not depend on the
        /// call order of the other two methods.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view name and view schema leave the type mapped only to
            // the table set below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Queries and saves for this type go to the BAMF schema, not the database's default
            // schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "BAMF");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TransaktionenMeldungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off the SQL Server OUTPUT clause for saves of this type, so the identity ID
            // generated on insert is read back by another statement form.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
