/*
 * Describes the AnwesenheitTnLetzteÄnderung entity to Entity Framework Core as ready-built runtime
 * metadata: sixteen scalar properties, a three-column primary key, four indexes, five foreign keys
 * with their navigations, and a mapping to a database view. Create has to run before the
 * CreateForeignKey methods, because they look up properties by name on the entity type Create
 * returns and the ID key on principal types that must already be registered. The class holds no
 * state of its own; everything flows through the RuntimeModel and the RuntimeEntityType objects
 * passed in and returned. CreateAnnotations attaches the relational mapping that decides which
 * database object queries read from.
 */
namespace Priletra.life.data.CompiledModels
{
    using System;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    
    /// <summary>
    /// The attribute marks this type as internal to EF Core rather than public API. Its shape has
    /// to agree with the AnwesenheitTnLetzteÄnderung class, because every property and backing
    /// field is resolved by name through reflection.
    /// </summary>
    [EntityFrameworkInternal()]
    public class AnwesenheitTnLetzteÄnderungEntityType
    {
        /// <summary>
        /// Registers the entity type on the model and adds its scalar properties, primary key and
        /// indexes, but no relationships. A null baseEntityType makes it a root type with no
        /// inheritance. The returned type is what the CreateForeignKey methods and
        /// CreateAnnotations take as their entity type argument.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
			// The counts size the entity type's internal collections up front. This method adds
			// sixteen properties, four unnamed indexes and one key, and the class adds five
			// foreign keys, so adding any of these here means raising its count to match. Snapshot
			// tracking means EF keeps a copy of each tracked entity's original values and finds
			// changes by comparing against that copy, so the entity class needs no change
			// notifications. propertyBag false means instances are the real CLR class, not a
			// dictionary.
			var runtimeEntityType = model.AddEntityType(
				"Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung",
				typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung),
				baseEntityType,
				propertyBag: false,
				changeTrackingStrategy: Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
				indexerPropertyInfo: (System.Reflection.PropertyInfo)null,
				propertyCount: 16,
				navigationCount: 6,
				complexPropertyCount: 0,
				foreignKeyCount: 5,
				unnamedIndexCount: 4,
				keyCount: 1,
				namedIndexCount: 0);
			// First primary key column and also the foreign key to Teilnahmeverlauf (see
			// CreateForeignKey5). PreferField makes EF read and write the auto-property backing
			// field, found by the C# naming pattern <Name>k__BackingField, instead of going
			// through the property accessors. If the property is turned into a hand-written
			// property with a differently named field, this lookup no longer finds it.
			// afterSaveBehavior Throw means assigning a new value once the row is saved makes EF
			// throw instead of issuing an update.
			var teilnahmeverlaufID = runtimeEntityType.AddProperty(
				"TeilnahmeverlaufID",
				typeof(int),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("TeilnahmeverlaufID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<TeilnahmeverlaufID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
				sentinel: 0);
			// None means the database column has no IDENTITY, and ValueGenerated.Never means EF
			// does not create a value either. A new entry therefore needs its ID set by the
			// application, or copied in by relationship fixup from an assigned Teilnahmeverlauf;
			// otherwise the sentinel 0 is what gets written. Every property in this type carries
			// the same None annotation.
			teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Second key column. The sentinel is default(DateTime), the value EF treats as unset.
			// The key compares the full DateTime, time of day included, so two entries on the same
			// day with different times are different rows. DateTime equality ignores Kind, so a
			// Utc and an Unspecified value with equal ticks count as the same key.
			var datum = runtimeEntityType.AddProperty(
				"Datum",
				typeof(System.DateTime),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("Datum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<Datum>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
				sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
			datum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Third key column, a non-null int, unlike HerkunftID below, which is a nullable long
			// outside the key. Example: entries (7, D, 1) and (7, D, 2) with the same
			// Teilnahmeverlauf 7 and date D are distinct rows, but tracking two instances that are
			// both (7, D, 1) makes EF throw, because the identity map allows one instance per key.
			var herkunft = runtimeEntityType.AddProperty(
				"Herkunft",
				typeof(int),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("Herkunft", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<Herkunft>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
				sentinel: 0);
			herkunft.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Nullable foreign key to Anwesenheitsschluessel (CreateForeignKey1). Null means no
			// related row, so the relationship is optional. Unlike the key columns,
			// afterSaveBehavior Save lets it change on an existing row. No sentinel is passed
			// because null is already the default.
			var anwesenheitsschluesselID = runtimeEntityType.AddProperty(
				"AnwesenheitsschluesselID",
				typeof(System.Nullable<int>),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("AnwesenheitsschluesselID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<AnwesenheitsschluesselID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			anwesenheitsschluesselID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// A second, independent foreign key to the same Anwesenheitsschluessel type
			// (CreateForeignKey2). Both columns may hold the same ID or differ; the metadata sets
			// no rule between them.
			var anwesenheitsschluesselSekundärID = runtimeEntityType.AddProperty(
				"AnwesenheitsschluesselSekundärID",
				typeof(System.Nullable<int>),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("AnwesenheitsschluesselSekundärID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<AnwesenheitsschluesselSekundärID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			anwesenheitsschluesselSekundärID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Plain nullable int with no relationship or index. Null and 0 stay distinct, and
			// nothing in this metadata bounds the value, so EF passes negative or very large
			// numbers through unchanged.
			var awMinuten = runtimeEntityType.AddProperty(
				"AwMinuten",
				typeof(System.Nullable<int>),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("AwMinuten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<AwMinuten>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			awMinuten.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Secondary counterpart to AwMinuten with the same shape. The model ties it to neither
			// AwMinuten nor AnwesenheitsschluesselSekundärID, so any consistency between these
			// values has to be kept by the code that writes them.
			var awMinutenSekundär = runtimeEntityType.AddProperty(
				"AwMinutenSekundär",
				typeof(System.Nullable<int>),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("AwMinutenSekundär", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<AwMinutenSekundär>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			awMinutenSekundär.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Same shape as AwMinuten. No rule here links it to AwMinuten; the two are saved
			// independently.
			var fehlMinuten = runtimeEntityType.AddProperty(
				"FehlMinuten",
				typeof(System.Nullable<int>),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("FehlMinuten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<FehlMinuten>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			fehlMinuten.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Secondary counterpart to FehlMinuten, nullable and freely updatable after save.
			var fehlMinutenSekundär = runtimeEntityType.AddProperty(
				"FehlMinutenSekundär",
				typeof(System.Nullable<int>),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("FehlMinutenSekundär", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<FehlMinutenSekundär>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			fehlMinutenSekundär.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Nullable long with no foreign key declared in this file, so EF enforces no link
			// between this value and any other entity; whatever it refers to is resolved outside
			// the model.
			var herkunftID = runtimeEntityType.AddProperty(
				"HerkunftID",
				typeof(System.Nullable<long>),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("HerkunftID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<HerkunftID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			herkunftID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Non-null and updatable after save. Because ValueGenerated is Never and the SQL
			// Server strategy is None, neither EF nor this mapping stamps it. The writer must set
			// it on every insert and change, or the default DateTime is written.
			var letzteAenderung = runtimeEntityType.AddProperty(
				"LetzteAenderung",
				typeof(System.DateTime),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("LetzteAenderung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<LetzteAenderung>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
			letzteAenderung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Non-null int, written the same way as LetzteAenderung and not declared as a foreign
			// key, so no user row is checked or loaded through it. Left unset on insert, it is
			// saved as the sentinel 0.
			var letzteAenderungUser = runtimeEntityType.AddProperty(
				"LetzteAenderungUser",
				typeof(int),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("LetzteAenderungUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<LetzteAenderungUser>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				sentinel: 0);
			letzteAenderungUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Nullable planned-minutes value with no index or relationship; it is updatable after
			// save like the other minute fields.
			var planAwMinuten = runtimeEntityType.AddProperty(
				"PlanAwMinuten",
				typeof(System.Nullable<int>),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("PlanAwMinuten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<PlanAwMinuten>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			planAwMinuten.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Secondary counterpart to PlanAwMinuten, with the same nullability and save rules.
			var planAwMinutenSekundär = runtimeEntityType.AddProperty(
				"PlanAwMinutenSekundär",
				typeof(System.Nullable<int>),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("PlanAwMinutenSekundär", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<PlanAwMinutenSekundär>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			planAwMinutenSekundär.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Nullable foreign key (CreateForeignKey3). Its principal is the
			// Anwesenheitsschluessel type as well, so this row can reference up to four
			// Anwesenheitsschluessel entries through four separate columns.
			var planungsschluesselID = runtimeEntityType.AddProperty(
				"PlanungsschluesselID",
				typeof(System.Nullable<int>),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("PlanungsschluesselID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<PlanungsschluesselID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			planungsschluesselID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
			// Fourth nullable foreign key to Anwesenheitsschluessel (CreateForeignKey4), optional
			// and updatable like the other three.
			var planungsschluesselSekundärID = runtimeEntityType.AddProperty(
				"PlanungsschluesselSekundärID",
				typeof(System.Nullable<int>),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("PlanungsschluesselSekundärID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<PlanungsschluesselSekundärID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			planungsschluesselSekundärID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// The key's column order is TeilnahmeverlaufID, Datum, Herkunft. Key lookups and the
			// WHERE clause of updates and deletes use all three together, so none of them alone
			// identifies a row.
			var key = runtimeEntityType.AddKey(
				new[] { teilnahmeverlaufID, datum, herkunft });
			// Marking this key as primary is what the identity map and change tracking use. Since
			// all three of its properties have afterSaveBehavior Throw, a saved entry can only be
			// deleted and re-added under a new key, never re-keyed in place.
			runtimeEntityType.SetPrimaryKey(key);
			
			// One single-column index per nullable foreign key. TeilnahmeverlaufID gets none of
			// its own because it leads the primary key, which already serves lookups by it.
			var index = runtimeEntityType.AddIndex(
				new[] { anwesenheitsschluesselID });

			// Index on the secondary Anwesenheitsschluessel reference, matching the foreign key
			// from CreateForeignKey2.
			var index0 = runtimeEntityType.AddIndex(
				new[] { anwesenheitsschluesselSekundärID });

			// Index on PlanungsschluesselID, matching the foreign key from CreateForeignKey3.
			var index1 = runtimeEntityType.AddIndex(
				new[] { planungsschluesselID });

			// Index on PlanungsschluesselSekundärID, matching the foreign key from
			// CreateForeignKey4; this is the fourth unnamed index counted at the start of Create.
			var index2 = runtimeEntityType.AddIndex(
				new[] { planungsschluesselSekundärID });

			// The returned type has properties, key and indexes only; its navigations and foreign
			// keys exist only after the CreateForeignKey methods have run against it.
			return runtimeEntityType;
        }
        
        /// <summary>
        /// Links AnwesenheitsschluesselID to the ID key of the principal Anwesenheitsschluessel
        /// type and adds a navigation at each end. Both properties are found by name, so Create
        /// must have run on declaringEntityType and the principal must already have a key on ID.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // No required flag is passed, so the relationship is optional, which fits the nullable
            // column. ClientSetNull means that deleting a tracked Anwesenheitsschluessel makes EF
            // set this column to null on tracked dependents, while the database is given no
            // cascade action; dependents that are not loaded keep their value, and the database
            // decides whether the delete is allowed.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] {
                            declaringEntityType.FindProperty("AnwesenheitsschluesselID")},
                            principalEntityType.FindKey(new[] {
                                    principalEntityType.FindProperty("ID")}),
                            principalEntityType,
                            deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);
            
            // Reference navigation on the dependent side (onDependent true). The property lookup
            // includes NonPublic, so the navigation property may be non-public. eagerLoaded false
            // means queries load it only when asked, for example through Include.
            var anwesenheitsschluessel = declaringEntityType.AddNavigation("Anwesenheitsschluessel",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("Anwesenheitsschluessel", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<Anwesenheitsschluessel>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // Inverse collection on Anwesenheitsschluessel, typed as a List of this entity. The
            // principal gets one differently named collection per foreign key, so EF can tell
            // which of the four columns an entry in each collection came from.
            var anwesenheitTnLÄ = principalEntityType.AddNavigation("AnwesenheitTnLÄ",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("AnwesenheitTnLÄ", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<AnwesenheitTnLÄ>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);
            
            // Returns the foreign key so the caller can keep it alongside the model; both
            // navigations are already attached to it.
            return runtimeForeignKey;
        }
        
        /// <summary>
        /// Same pattern as CreateForeignKey1, for the AnwesenheitsschluesselSekundärID column
        /// against the principal's ID key.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Optional and ClientSetNull like the primary reference, so deleting a tracked
            // Anwesenheitsschluessel clears this column on tracked dependents independently of the
            // first one.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] {
                            declaringEntityType.FindProperty("AnwesenheitsschluesselSekundärID")},
                            principalEntityType.FindKey(new[] {
                                    principalEntityType.FindProperty("ID")}),
                            principalEntityType,
                            deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);
            
            // Reference navigation for the secondary key; its type is Anwesenheitsschluessel, the
            // same principal type as the primary navigation.
            var anwesenheitsschluesselSekundär = declaringEntityType.AddNavigation("AnwesenheitsschluesselSekundär",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("AnwesenheitsschluesselSekundär", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<AnwesenheitsschluesselSekundär>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // Inverse collection for the secondary reference; an entry whose two
            // Anwesenheitsschluessel columns hold the same ID appears in both this collection and
            // AnwesenheitTnLÄ of that principal.
            var anwesenheitTnSekLÄ = principalEntityType.AddNavigation("AnwesenheitTnSekLÄ",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("AnwesenheitTnSekLÄ", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<AnwesenheitTnSekLÄ>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);
            
            return runtimeForeignKey;
        }
        
        /// <summary>
        /// Same pattern again for PlanungsschluesselID. The principal passed in is expected to be
        /// the Anwesenheitsschluessel type, since both navigations below name
        /// Anwesenheitsschluessel.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Optional and ClientSetNull, matching the nullable PlanungsschluesselID column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] {
                            declaringEntityType.FindProperty("PlanungsschluesselID")},
                            principalEntityType.FindKey(new[] {
                                    principalEntityType.FindProperty("ID")}),
                            principalEntityType,
                            deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);
            
            // Dependent-side reference typed as Anwesenheitsschluessel even though the column is
            // named for Planungsschluessel, so planning and attendance references share one
            // principal type.
            var planungsschluessel = declaringEntityType.AddNavigation("Planungsschluessel",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("Planungsschluessel", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<Planungsschluessel>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // Inverse collection on Anwesenheitsschluessel for planning references, separate from
            // the two attendance collections.
            var anwesenheitTnPlanungLÄ = principalEntityType.AddNavigation("AnwesenheitTnPlanungLÄ",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("AnwesenheitTnPlanungLÄ", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<AnwesenheitTnPlanungLÄ>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);
            
            // Returns the configured foreign key with both of its navigations attached.
            return runtimeForeignKey;
        }
        
        /// <summary>
        /// Fourth optional reference to Anwesenheitsschluessel, for PlanungsschluesselSekundärID,
        /// built the same way as the other three.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Optional and ClientSetNull like the other Anwesenheitsschluessel references.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] {
                            declaringEntityType.FindProperty("PlanungsschluesselSekundärID")},
                            principalEntityType.FindKey(new[] {
                                    principalEntityType.FindProperty("ID")}),
                            principalEntityType,
                            deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);
            
            // Dependent-side reference for the secondary planning key, typed as
            // Anwesenheitsschluessel.
            var planungsschluesselSekundär = declaringEntityType.AddNavigation("PlanungsschluesselSekundär",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("PlanungsschluesselSekundär", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<PlanungsschluesselSekundär>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // Inverse collection on the principal. Its name does not follow the naming pattern of
            // the other three, and is used exactly as it stands, because the principal's property
            // and backing field are looked up by this string.
            var planungTnSekLÄ = principalEntityType.AddNavigation("PlanungTnSekLÄ",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("PlanungTnSekLÄ", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<PlanungTnSekLÄ>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);
            
            // Returns the foreign key with both navigations attached.
            return runtimeForeignKey;
        }
        
        /// <summary>
        /// Links TeilnahmeverlaufID to the ID key of Teilnahmeverlauf. It is the only required
        /// relationship in this type and the only one that cascades.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey5(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // required true means every entry must reference an existing Teilnahmeverlauf. Cascade
            // means deleting a tracked Teilnahmeverlauf marks its tracked entries as deleted too.
            // Because TeilnahmeverlaufID is also the first primary key column, moving a saved
            // entry to another Teilnahmeverlauf changes its key, which afterSaveBehavior Throw
            // rejects.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] {
                            declaringEntityType.FindProperty("TeilnahmeverlaufID")},
                            principalEntityType.FindKey(new[] {
                                    principalEntityType.FindProperty("ID")}),
                            principalEntityType,
                            deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                            required: true);
            
            // Dependent-side reference to the owning Teilnahmeverlauf; not eagerly loaded, so it
            // is null after a query unless it is included or the principal is already tracked.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetProperty("Teilnahmeverlauf", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung).GetField("<Teilnahmeverlauf>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // Inverse collection on Teilnahmeverlauf holding all of its entries; cascade deletion
            // acts on entries reachable through this relationship that are tracked.
            var anwesenheitLÄ = principalEntityType.AddNavigation("AnwesenheitLÄ",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.AnwesenheitTnLetzteÄnderung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("AnwesenheitLÄ", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<AnwesenheitLÄ>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);
            
            // Returns the required foreign key with both navigations attached.
            return runtimeForeignKey;
        }
        
        /// <summary>
        /// Adds the entity-level relational annotations; together they decide what database object
        /// EF reads this type from.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
			// Null function name and null SQL query mean the type is mapped neither to a
			// table-valued function nor to a raw SQL query.
			runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
			// No table schema is set, consistent with no table being mapped.
			runtimeEntityType.AddAnnotation("Relational:Schema", null);
			runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
			runtimeEntityType.AddAnnotation("Relational:TableName", null);
			// No view definition SQL is held in the model, so the view named below has to exist in
			// the database before queries run.
			runtimeEntityType.AddAnnotation("Relational:ViewDefinitionSql", null);
			// The type is mapped to the view ZALLELIO.AnwesenheitTnLetzteAenderung, and the table
			// name is explicitly null. Queries therefore select from the view, and migrations do
			// not create a table for it. Saving changes still emits statements against that view
			// name, so writes succeed only if the database accepts updates through the view.
			runtimeEntityType.AddAnnotation("Relational:ViewName", "AnwesenheitTnLetzteAenderung");
			// Without this schema the view name would be sent unqualified and resolved against the
			// connection's default schema. The CLR type is spelled with Ä while the view uses Ae;
			// renaming the class leaves the mapping untouched because the view name is given
			// explicitly.
			runtimeEntityType.AddAnnotation("Relational:ViewSchema", "ZALLELIO");
        
        }
    }
}
