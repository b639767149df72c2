#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// EntityFrameworkInternal marks this type as EF Core internal API surface, so it carries no
    /// compatibility promise across EF Core releases and is meant to be driven by the
    /// model-building code rather than called from application logic.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class BerichtshefteEntityType
    {
        /// <summary>
        /// Registers Berichtshefte in the given model and returns the new entity type so that
        /// callers can later attach foreign keys and annotations to it. A non-null baseEntityType
        /// would make this a derived type in an inheritance hierarchy, and null makes it a root
        /// type. Properties are added before the key and indexes because AddKey and AddIndex take
        /// the property objects returned here.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the entity type's internal collections. propertyCount 15 equals
            // the fifteen scalar properties added below. complexPropertyCount 2 covers TechDaten
            // and Zeitraum, and foreignKeyCount 4, unnamedIndexCount 4 and keyCount 1 equal the
            // foreign keys, indexes and key added in this file. Adding a member here without
            // raising the matching count leaves the preset sizes out of step with the content.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Berichtshefte",
                typeof(global::Priletra.life.data.EntityClasses.Berichtshefte),
                baseEntityType,
                propertyCount: 15,
                complexPropertyCount: 2,
                navigationCount: 5,
                foreignKeyCount: 4,
                unnamedIndexCount: 4,
                keyCount: 1);

            // ID is looked up with DeclaredOnly, so it must be declared on Berichtshefte itself.
            // If it moved to a base class, GetProperty would return null. ValueGenerated.OnAdd
            // with sentinel 0 means that a new entity whose ID is still 0 leaves the value to the
            // database. PropertySaveBehavior.Throw makes EF Core throw if the key is changed once
            // the entity has been saved. For example, inserting a Berichtshefte with ID 0 omits ID
            // from the INSERT, and the generated number, such as 42, is written back into the
            // backing field.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes the SQL Server provider treat ID as an IDENTITY column. This is
            // the only property in the file with a strategy other than None, so it is the only
            // value the database generates.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AusbildungID is a nullable int because the relationship built in CreateForeignKey1
            // is optional. A null value means the report book is linked to no
            // BerufsdatenAusbildungen row. Like every property here, it is bound to the
            // auto-property's backing field, which EF Core by default reads and writes directly.
            var ausbildungID = runtimeEntityType.AddProperty(
                "AusbildungID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("AusbildungID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<AusbildungID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // None switches off provider value generation, so SQL Server stores whatever the
            // application sets. The same annotation is repeated on every non-key property below
            // for the same reason.
            ausbildungID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bezeichnung is not marked nullable, so EF Core treats it as a required string.
            // maxLength 500 limits it to 500 characters, which is used for the column size and for
            // validation where the provider applies it.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 500);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Eigenschaften is an optional string with no maxLength given, so the provider's
            // default size for unbounded strings applies.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Intervall is a non-nullable int with sentinel 0, the CLR default. A new entity that
            // never sets Intervall is saved with 0, because no value generation is configured for
            // it.
            var intervall = runtimeEntityType.AddProperty(
                "Intervall",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("Intervall", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<Intervall>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            intervall.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The Ist… flags are non-nullable bools with sentinel false. Each row therefore always
            // stores true or false, and an unset flag on a new entity is saved as false.
            var istAktiv = runtimeEntityType.AddProperty(
                "IstAktiv",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("IstAktiv", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<IstAktiv>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istAktiv.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The name contains a non-ASCII letter. The property name, the backing field name and
            // the C# identifier must stay in the same spelling, or the reflection lookup returns
            // null.
            var istEMailÄnderungErlaubt = runtimeEntityType.AddProperty(
                "IstEMailÄnderungErlaubt",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("IstEMailÄnderungErlaubt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<IstEMailÄnderungErlaubt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istEMailÄnderungErlaubt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istEinträgeÄnderungErlaubt = runtimeEntityType.AddProperty(
                "IstEinträgeÄnderungErlaubt",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("IstEinträgeÄnderungErlaubt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<IstEinträgeÄnderungErlaubt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istEinträgeÄnderungErlaubt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // IstIndividuellerLehrplan is stored as a plain bool. This mapping ties it to no other
            // column, LehrplanID included.
            var istIndividuellerLehrplan = runtimeEntityType.AddProperty(
                "IstIndividuellerLehrplan",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("IstIndividuellerLehrplan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<IstIndividuellerLehrplan>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istIndividuellerLehrplan.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istKennwortänderungErlaubt = runtimeEntityType.AddProperty(
                "IstKennwortänderungErlaubt",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("IstKennwortänderungErlaubt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<IstKennwortänderungErlaubt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istKennwortänderungErlaubt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istNachrichtErlaubt = runtimeEntityType.AddProperty(
                "IstNachrichtErlaubt",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("IstNachrichtErlaubt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<IstNachrichtErlaubt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istNachrichtErlaubt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LehrplanID is the nullable foreign key used by CreateForeignKey2. It has an index of
            // its own further down.
            var lehrplanID = runtimeEntityType.AddProperty(
                "LehrplanID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("LehrplanID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<LehrplanID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            lehrplanID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MitarbeiterID is the nullable foreign key used by CreateForeignKey3.
            var mitarbeiterID = runtimeEntityType.AddProperty(
                "MitarbeiterID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("MitarbeiterID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<MitarbeiterID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            mitarbeiterID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TeilnahmeverlaufID is a non-nullable int, unlike the other three foreign-key
            // columns. This matches the required, cascading relationship in CreateForeignKey4. A
            // new row that keeps the sentinel 0 would point at principal ID 0.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("TeilnahmeverlaufID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<TeilnahmeverlaufID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Willkommenstext is an optional string with no length limit set in this mapping.
            var willkommenstext = runtimeEntityType.AddProperty(
                "Willkommenstext",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("Willkommenstext", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<Willkommenstext>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            willkommenstext.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property, whose twelve members become TechDaten-prefixed
            // columns of this same table. The returned RuntimeComplexProperty is not kept because
            // the entity type already holds it.
            BerichtshefteEntityType.TechDatenComplexProperty.Create(runtimeEntityType);
            // Adds Zeitraum with its two nullable date columns. The order of the two Create calls
            // only affects the order in which the complex properties are registered.
            BerichtshefteEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // The primary key consists of the single ID property. The CreateForeignKey methods of
            // other types that point at Berichtshefte would look this key up with FindKey on ID,
            // so its shape must stay the same.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // SetPrimaryKey promotes the key just added. AddKey alone would only create an
            // alternate key.
            runtimeEntityType.SetPrimaryKey(key);

            // Adds a non-unique index on AusbildungID, one of four single-column indexes, one per
            // foreign-key column. They support joins and lookups from each principal to its
            // Berichtshefte.
            var index = runtimeEntityType.AddIndex(
                new[] { ausbildungID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { lehrplanID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { mitarbeiterID });

            // The index on TeilnahmeverlaufID is also not unique, so one Teilnahmeverlauf can own
            // many Berichtshefte rows.
            var index2 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // The returned entity type is the declaringEntityType that the CreateForeignKey
            // methods and CreateAnnotations expect.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AusbildungID to the ID key of the principal type, which must already exist in the
        /// model with a key on ID. FindProperty("AusbildungID") only finds something after Create
        /// has run on declaringEntityType. The method then adds the navigation on both sides and
        /// returns the foreign key.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // ClientSetNull with unique false makes a many-to-one, optional link. When a tracked
            // BerufsdatenAusbildungen is deleted, EF Core sets AusbildungID to null on the tracked
            // Berichtshefte that point to it and does not delete them. Rows that are not tracked
            // are left to whatever the database does.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AusbildungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false);

            // onDependent true puts the reference navigation Ausbildung on the Berichtshefte side.
            // Its declared type, BerufsdatenAusbildungen, must match the CLR type of the property
            // found by reflection.
            var ausbildung = declaringEntityType.AddNavigation("Ausbildung",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.BerufsdatenAusbildungen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("Ausbildung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<Ausbildung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection navigation on the principal is a List of Berichtshefte. It
            // lets EF Core fix up both sides: loading an Ausbildung with its Berichtshefte fills
            // this list, and each item's Ausbildung points back to it.
            var berichtshefte = principalEntityType.AddNavigation("Berichtshefte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Berichtshefte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("Berichtshefte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<Berichtshefte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returning the foreign key lets the model builder keep or further annotate it. The
            // navigation locals are only needed for their side effects on the entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, for LehrplanID against the principal type Lehrpläne.
        /// The principal must already have its ID key, and Create must already have added
        /// LehrplanID.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // ClientSetNull again makes the link optional. Deleting a tracked Lehrpläne clears
            // LehrplanID on its tracked Berichtshefte rather than removing them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LehrplanID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false);

            // The Lehrplan reference navigation is typed as Lehrpläne. The type name with its
            // umlaut must match the entity class exactly.
            var lehrplan = declaringEntityType.AddNavigation("Lehrplan",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Lehrpläne),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("Lehrplan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<Lehrplan>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Lehrpläne exposes its own Berichtshefte list. The principal class declares it
            // directly, which is why the lookup uses DeclaredOnly.
            var berichtshefte = principalEntityType.AddNavigation("Berichtshefte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Berichtshefte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetProperty("Berichtshefte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Lehrpläne).GetField("<Berichtshefte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the LehrplanID foreign key to the caller.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern again, for MitarbeiterID against the Mitarbeiter type's ID key.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The link is optional and non-unique with ClientSetNull. One Mitarbeiter can be
            // referenced by many Berichtshefte, and deleting a tracked Mitarbeiter nulls
            // MitarbeiterID on the tracked dependents.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MitarbeiterID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false);

            // The reference navigation Mitarbeiter has the same name as its target type. The
            // reflection lookup is by the property name on Berichtshefte.
            var mitarbeiter = declaringEntityType.AddNavigation("Mitarbeiter",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mitarbeiter),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("Mitarbeiter", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<Mitarbeiter>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Fills the Berichtshefte collection on Mitarbeiter during relationship fix-up.
            var berichtshefte = principalEntityType.AddNavigation("Berichtshefte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Berichtshefte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mitarbeiter).GetProperty("Berichtshefte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mitarbeiter).GetField("<Berichtshefte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the MitarbeiterID foreign key.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Builds the one relationship in this file that is required, for TeilnahmeverlaufID
        /// against the Teilnahmeverlauf type's ID key.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Cascade with required true means a Berichtshefte cannot exist without its
            // Teilnahmeverlauf. For example, deleting a Teilnahmeverlauf with ID 7 through EF Core
            // also marks every tracked Berichtshefte with TeilnahmeverlaufID 7 as deleted. A
            // severed link, with no principal assigned, is treated as an orphan.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The Teilnahmeverlauf reference navigation sits on the dependent. Assigning it on a
            // new Berichtshefte lets EF Core fill TeilnahmeverlaufID from the principal's key
            // during SaveChanges.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Teilnahmeverlauf's Berichtshefte list is the inverse side. Removing an item from it
            // severs a required link, which the cascade rule above then handles.
            var berichtshefte = principalEntityType.AddNavigation("Berichtshefte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Berichtshefte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Berichtshefte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Berichtshefte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the TeilnahmeverlaufID foreign key.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping of the entity type. These annotations decide which table EF
        /// Core reads and writes, so they must agree with the complex types' annotations further
        /// down.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null FunctionName, SqlQuery, ViewName and ViewSchema mean the entity maps to no
            // table-valued function, raw SQL query or view. It maps only to the table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema QNOTE together with the TableName below produces the qualified table
            // QNOTE.Berichtshefte used in the generated SQL.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QNOTE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name equals the entity's class name. The complex types repeat this same
            // table so that their columns share its rows.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Berichtshefte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use an OUTPUT clause in INSERT and
            // UPDATE statements. Generated values such as the identity ID are read back by a
            // separate query in the same batch.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Describes the TechDaten complex property. It has no key and no table of its own: its
        /// twelve members are stored as extra columns of each Berichtshefte row.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Creates the complex property on the given entity type, adds its twelve members with
            /// column names prefixed by TechDaten, and returns it. It needs the entity's TechDaten
            /// property and backing field to exist on Berichtshefte.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The string argument names the complex type after its owner, property and CLR
                // type, which keeps it apart from another TechDatenType use elsewhere in the
                // model. propertyCount 12 equals the members added below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Berichtshefte.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 12);
                // Every member of TechDatenType is added to this ComplexType object, not to the
                // entity type. That is why each member gets an explicit column name.
                var complexType = runtimeComplexProperty.ComplexType;

                // Unlike the entity's auto-properties, TechDatenType members are bound to named
                // fields such as _archiviert. When EF Core loads or saves, it reads and writes
                // those fields directly, so code in the property setters does not run then.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                // The column name joins the prefix TechDaten and the member name. The same
                // TechDatenType placed on another entity could map to differently named columns
                // there.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is a nullable DateTime, so a row that has never been archived
                // can store null. Nothing in this mapping links it to the Archiviert flag.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The …User strings in TechDatenType are limited to 4 characters. For example, a
                // four-letter value fits, while a five-letter one exceeds maxLength 4.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime. Its sentinel is 1 January of year 1,
                // DateTime's default, so a new row that never sets it would store that minimum
                // date.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only …User member without nullable true, so it is required,
                // with at most 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser are optional, so null columns are valid for
                // rows never changed.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is a plain bool column, with false as both sentinel and default. This
                // mapping adds no query filter, so rows with true are still returned by queries.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is a nullable date stored beside the Geloescht flag. Like the
                // archive fields, the two are not tied together here.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters and null.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with no index or key in this mapping, so it is just a
                // stored value.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's table mapping, QNOTE.Berichtshefte with no
                // function, query or view. This places its columns in the owner's table, and the
                // values must be changed together with the entity's annotations.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QNOTE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Berichtshefte");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property. Create does not use the return value.
                return runtimeComplexProperty;
            }
        }


        /// <summary>
        /// Describes the Zeitraum complex property: two optional dates stored as ZeitraumVon and
        /// ZeitraumBis columns on each Berichtshefte row.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Creates the complex property on the given entity type, adds Bis and Von, copies the
            /// table mapping and returns the property. It needs Berichtshefte to declare a Zeitraum
            /// auto-property.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // propertyCount 2 equals the two members added below. The type name passed here
                // keeps this use of ZeitraumType apart from other uses.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Berichtshefte.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichtshefte).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 2);
                // Both members are added to this ComplexType, so their columns carry the Zeitraum
                // prefix rather than bare Bis and Von names.
                var complexType = runtimeComplexProperty.ComplexType;

                // Bis is bound to the lowercase field bis, which EF Core reads and writes
                // directly. A null Bis loads as a null date. Nothing in this mapping requires Bis
                // to fall after Von.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von maps to ZeitraumVon through the field von. A row can have Von without Bis,
                // Bis without Von, or neither.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // As with TechDaten, these annotations place the Zeitraum columns in the
                // QNOTE.Berichtshefte table, beside the entity's own columns.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QNOTE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Berichtshefte");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the Zeitraum complex property to Create, which does not keep it.
                return runtimeComplexProperty;
            }
        }
    }
}
