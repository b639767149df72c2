/*
 * Describes to Entity Framework Core at runtime how the Anwesenheitsschluessel class maps onto SQL
 * Server: its eighteen scalar properties, its primary key, one index, a foreign key to
 * AnwesenheitsschluesselSummen, and where its table sits. Create builds the entity type inside a
 * RuntimeModel and returns it. CreateForeignKey1 then links that type's SummenID to the ID key of
 * a principal type and adds a navigation on each side. CreateAnnotations sets the table, schema
 * and mapping strategy. The methods share nothing but the RuntimeEntityType objects passed between
 * them, and order matters: CreateForeignKey1 looks up properties and keys by name, so Create must
 * already have run for both types. Mapping is table-per-type in schema ZALLELIO, and the key
 * property also carries per-table settings for two derived tables.
 */
namespace Priletra.life.data.CompiledModels
{
	/// <summary>
	/// EntityFrameworkInternalAttribute marks this type as Entity Framework internal API rather
	/// than application-facing code, so its shape follows what the EF runtime expects.
	/// </summary>
	[global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
	public class AnwesenheitsschluesselEntityType
	{
		/// <summary>
		/// baseEntityType defaults to null. The method adds only scalar properties, the key and the
		/// index; foreign keys, navigations and table annotations are left to CreateForeignKey1 and
		/// CreateAnnotations.
		/// </summary>
		public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
		{
			// Registers the CLR type under its full name, passes baseEntityType through unchanged,
			// and uses the plain class name as the discriminator value. propertyCount 18 equals
			// the number of AddProperty calls below, keyCount 1 and unnamedIndexCount 1 match the
			// single AddKey and AddIndex at the end, and derivedTypesCount 2 matches the two
			// derived tables named in the ID overrides.
			var runtimeEntityType = model.AddEntityType(
				"Priletra.life.data.EntityClasses.Anwesenheitsschluessel",
				typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
				baseEntityType,
				discriminatorValue: "Anwesenheitsschluessel",
				derivedTypesCount: 2,
				propertyCount: 18,
				navigationCount: 13,
				foreignKeyCount: 1,
				unnamedIndexCount: 1,
				keyCount: 1);

			// ID is a non-nullable int generated on add. With sentinel 0, an entity whose ID is
			// still 0 counts as having no key yet, so the value is left to the database; any other
			// value is sent as given. afterSaveBehavior Throw makes saving fail if ID is changed
			// on an already saved entity. PreferField makes EF read and write the auto-property
			// backing field instead of going through the property.
			var iD = runtimeEntityType.AddProperty(
				"ID",
				typeof(int),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null,
				sentinel: 0);
			// runtimeProperty and runtimeProperty0 below are both simply the ID property, so both
			// table overrides are built against the same object.
			var runtimeProperty = iD;
			// The derived tables live in the same ZALLELIO schema as the base table. The schema and
			// table names here must match the derived types' own mapping, or the overrides apply
			// to no table.
			var sZALLELIOAnwesenheitsschluesselMandanten = global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("AnwesenheitsschluesselMandanten", "ZALLELIO");
			// The false and null arguments declare no column-name override, so ID keeps its
			// default column name in the AnwesenheitsschluesselMandanten table.
			var mandantenOverrides = new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
				runtimeProperty,
				sZALLELIOAnwesenheitsschluesselMandanten,
				false,
				null
			);
			// One dictionary, keyed by table identifier, collects the per-table settings for ID;
			// both entries are added before the dictionary is attached as an annotation.
			var relationalOverrides = new global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectDictionary<global::Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides>();
			
			relationalOverrides.Add(in sZALLELIOAnwesenheitsschluesselMandanten, mandantenOverrides);
			var runtimeProperty0 = iD;
			var sZALLELIOAnwesenheitsschluesselMassnahmen = global::Microsoft.EntityFrameworkCore.Metadata.StoreObjectIdentifier.Table("AnwesenheitsschluesselMassnahmen", "ZALLELIO");
			// Same shape for the AnwesenheitsschluesselMassnahmen table: no column-name override,
			// so ID keeps its default column name there as well.
			var massnahmenOverrides = new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeRelationalPropertyOverrides(
				runtimeProperty0,
				sZALLELIOAnwesenheitsschluesselMassnahmen,
				false,
				null
			);
			
			relationalOverrides.Add(in sZALLELIOAnwesenheitsschluesselMassnahmen, massnahmenOverrides);
			// Attaching the dictionary under Relational:RelationalOverrides lets the relational
			// layer find ID's per-table settings when it builds the table mappings for the two
			// derived types.
			iD.AddAnnotation("Relational:RelationalOverrides", relationalOverrides);
			// IdentityColumn makes ID an IDENTITY column. Together with ValueGenerated.OnAdd and
			// sentinel 0, an inserted entity with ID 0 gets its key value read back from the
			// database after the insert.
			iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

			// Bezeichnung is a required string capped at 100 characters. The limit shapes the SQL
			// Server column type used for it.
			var bezeichnung = runtimeEntityType.AddProperty(
				"Bezeichnung",
				typeof(string),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				maxLength: 100,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			// ValueGenerationStrategy None is set on every property except ID. This keeps SQL
			// Server from treating any of them as IDENTITY; only ID carries IdentityColumn.
			bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// Eigenschaften is an optional string with no maxLength, so on SQL Server it gets the
			// provider's unbounded string type, and null is stored as NULL.
			var eigenschaften = runtimeEntityType.AddProperty(
				"Eigenschaften",
				typeof(string),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// FarbeHintergrund is a required string of at most 20 characters. FarbeVordergrund
			// below has exactly the same shape.
			var farbeHintergrund = runtimeEntityType.AddProperty(
				"FarbeHintergrund",
				typeof(string),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("FarbeHintergrund", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<FarbeHintergrund>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				maxLength: 20,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			farbeHintergrund.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var farbeVordergrund = runtimeEntityType.AddProperty(
				"FarbeVordergrund",
				typeof(string),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("FarbeVordergrund", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<FarbeVordergrund>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				maxLength: 20,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			farbeVordergrund.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// The eight bool flags from here through IstPlanung are all required, never
			// store-generated, and use sentinel false, the CLR default. Because none is generated
			// by the database, false is simply written as false on insert.
			var istBamfParagraph14 = runtimeEntityType.AddProperty(
				"IstBamfParagraph14",
				typeof(bool),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("IstBamfParagraph14", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<IstBamfParagraph14>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				sentinel: false,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			istBamfParagraph14.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var istEmawRelevant = runtimeEntityType.AddProperty(
				"IstEmawRelevant",
				typeof(bool),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("IstEmawRelevant", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<IstEmawRelevant>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				sentinel: false,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			istEmawRelevant.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// The five IstFk flags (Entschuldigt, Krank, Sonstige, Unentschuldigt, Urlaub) are
			// independent columns. Nothing in this mapping makes them mutually exclusive, so any
			// combination can be saved, including all true or all false.
			var istFkEntschuldigt = runtimeEntityType.AddProperty(
				"IstFkEntschuldigt",
				typeof(bool),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("IstFkEntschuldigt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<IstFkEntschuldigt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				sentinel: false,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			istFkEntschuldigt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var istFkKrank = runtimeEntityType.AddProperty(
				"IstFkKrank",
				typeof(bool),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("IstFkKrank", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<IstFkKrank>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				sentinel: false,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			istFkKrank.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var istFkSonstige = runtimeEntityType.AddProperty(
				"IstFkSonstige",
				typeof(bool),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("IstFkSonstige", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<IstFkSonstige>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				sentinel: false,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			istFkSonstige.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var istFkUnentschuldigt = runtimeEntityType.AddProperty(
				"IstFkUnentschuldigt",
				typeof(bool),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("IstFkUnentschuldigt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<IstFkUnentschuldigt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				sentinel: false,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			istFkUnentschuldigt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var istFkUrlaub = runtimeEntityType.AddProperty(
				"IstFkUrlaub",
				typeof(bool),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("IstFkUrlaub", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<IstFkUrlaub>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				sentinel: false,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			istFkUrlaub.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var istPlanung = runtimeEntityType.AddProperty(
				"IstPlanung",
				typeof(bool),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("IstPlanung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<IstPlanung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				sentinel: false,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			istPlanung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// Reihenfolge is a required int with sentinel 0 and no value generation, so 0 is an
			// ordinary value inserted as written. Nothing here enforces that order numbers are
			// unique.
			var reihenfolge = runtimeEntityType.AddProperty(
				"Reihenfolge",
				typeof(int),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("Reihenfolge", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<Reihenfolge>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null,
				sentinel: 0);
			reihenfolge.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// SummenID is an optional int with sentinel null; null means no related
			// AnwesenheitsschluesselSummen row. It is the dependent column of the foreign key
			// built in CreateForeignKey1, and the index added at the end of Create covers it.
			var summenID = runtimeEntityType.AddProperty(
				"SummenID",
				typeof(global::System.Nullable<int>),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("SummenID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<SummenID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				sentinel: null,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			summenID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// Symbol is a required string of at most 2 characters, the tightest length limit on
			// this type.
			var symbol = runtimeEntityType.AddProperty(
				"Symbol",
				typeof(string),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("Symbol", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<Symbol>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: false,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				maxLength: 2,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			symbol.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// emawName is an optional string of up to 128 characters. emawNamePlanung below has
			// the same shape, and the two are separate columns with nothing here tying one to the
			// other.
			var emawName = runtimeEntityType.AddProperty(
				"emawName",
				typeof(string),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("emawName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<emawName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				maxLength: 128,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			emawName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var emawNamePlanung = runtimeEntityType.AddProperty(
				"emawNamePlanung",
				typeof(string),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("emawNamePlanung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<emawNamePlanung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				concurrencyToken: false,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				maxLength: 128,
				providerValueComparer: null,
				keyValueComparer: null,
				jsonValueReaderWriter: null);
			emawNamePlanung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// The primary key is ID alone. AddKey registers it and SetPrimaryKey promotes it. A
			// key has to exist before a foreign key can target it through FindKey, as
			// CreateForeignKey1 does for its principal.
			var key = runtimeEntityType.AddKey(
				new[] { iD });
			runtimeEntityType.SetPrimaryKey(key);

			// This unnamed index over SummenID supports joins to and from Summen. It is not
			// unique, so many rows can share one SummenID or hold null.
			var index = runtimeEntityType.AddIndex(
				new[] { summenID });
			// The caller gets back the entity type with its properties, key and index but no
			// foreign key or navigations yet. Those come from CreateForeignKey1 once the principal
			// type exists, and the table annotations come from CreateAnnotations.
			return runtimeEntityType;
		}

		/// <summary>
		/// Links declaringEntityType, the Anwesenheitsschluessel type built by Create, to
		/// principalEntityType, the AnwesenheitsschluesselSummen type, through SummenID, then
		/// registers navigations on both sides. Everything is looked up by name, so both types must
		/// already have their properties and keys; a missing name would make FindProperty or
		/// FindKey return null.
		/// </summary>
		public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
		{
			// SummenID points at the principal's key on ID. With ClientSetNull, deleting a
			// principal makes EF set SummenID to null on dependents it is tracking, but the
			// database constraint takes no action itself. Untracked dependents that still
			// reference the row therefore block the delete.
			var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SummenID") },
				principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
				principalEntityType,
				deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

			// Summen is the reference navigation on the dependent side (onDependent true) and
			// holds one AnwesenheitsschluesselSummen or null. With eagerLoaded false it is loaded
			// only when a query asks for it, for example through Include.
			var summen = declaringEntityType.AddNavigation("Summen",
				runtimeForeignKey,
				onDependent: true,
				typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("Summen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<Summen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				eagerLoaded: false);
			// This is the inverse collection on the principal, typed as List of
			// Anwesenheitsschluessel, and it holds every row that shares that principal's ID as
			// its SummenID. Both navigations use the same runtimeForeignKey, which pairs them as
			// inverses, so fix-up keeps both sides consistent for tracked entities.
			var anwesenheitsschluessel = principalEntityType.AddNavigation("Anwesenheitsschluessel",
				runtimeForeignKey,
				onDependent: false,
				typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel>),
				propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen).GetProperty("Anwesenheitsschluessel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselSummen).GetField("<Anwesenheitsschluessel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				eagerLoaded: false);
			// The navigations stay reachable from the returned foreign key as well as from the two
			// entity types.
			return runtimeForeignKey;
		}

		/// <summary>
		/// Sets table-level relational metadata on the entity type built by Create.
		/// </summary>
		public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
		{
			// Null function, SQL query and view annotations, here and below, leave the type mapped
			// only to its table.
			runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
			// TPT gives each type in the hierarchy its own table. This type's columns stay in
			// Anwesenheitsschluessel, while the derived types' columns live in their own tables
			// joined back on ID, matching the two tables in the ID overrides.
			runtimeEntityType.AddAnnotation("Relational:MappingStrategy", "TPT");
			// ZALLELIO is the same schema used for the derived tables in Create. Table identifiers
			// compare both schema and name, so these must agree.
			runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
			runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
			// The table name equals the discriminator value set in Create, but under TPT the row's
			// table, not a discriminator column, decides which type is materialized.
			runtimeEntityType.AddAnnotation("Relational:TableName", "Anwesenheitsschluessel");
			runtimeEntityType.AddAnnotation("Relational:ViewName", null);
			runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
			// With the output clause turned off, EF does not use a plain OUTPUT clause for inserts
			// and updates on this table and reads generated values such as the identity ID another
			// way. SQL Server rejects a plain OUTPUT clause on tables that have triggers.
			runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
		}
	}
}
