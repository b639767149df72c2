/*
 * Describes the Filterfelder entity to EF Core as ready-built runtime metadata, so its shape,
 * table mapping and relationship do not have to be worked out by conventions when a context
 * starts. Create registers the entity type with its 35 scalar properties, the TechDaten complex
 * property, the primary key on ID and a non-unique index on MandantID. CreateForeignKey1 then
 * links MandantID to the ID key of a principal type and adds a navigation on each side, and
 * CreateAnnotations maps the type to table Filterfelder in schema FILTER. Order matters: Create
 * must already have run on this type, and the principal's key on ID must already exist, before
 * CreateForeignKey1 looks them up by name. Every member is bound by reflection to a public
 * property and its backing field, so renaming or moving a member of the entity classes has to be
 * mirrored here.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as EF Core internal API surface, so the library may change the
    /// calls used here between releases without treating that as a breaking change.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class FilterfelderEntityType
    {
        /// <summary>
        /// Builds and returns the entity type; baseEntityType stays null unless a caller passes
        /// one, which would place Filterfelder in an inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's internal collections up front. propertyCount 35 equals
            // the scalar AddProperty calls below, and complexPropertyCount 1 equals TechDaten. The
            // navigation, foreign key, index and key counts cover members attached here and in
            // later calls such as CreateForeignKey1. If a property is added or removed, these
            // numbers should be kept in step.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Filterfelder",
                typeof(Priletra.life.data.EntityClasses.Filterfelder),
                baseEntityType,
                propertyCount: 35,
                complexPropertyCount: 1,
                navigationCount: 13,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The primary key column. PreferField makes EF read and write the auto-property
            // backing field directly rather than going through the setter. DeclaredOnly means the
            // property must be declared on Filterfelder itself; if it moved to a base class, the
            // lookup would return null.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that ID is an IDENTITY column, so
            // inserts omit it and the new value is read back after the insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // No nullable argument is passed, so this string is required (NOT NULL). maxLength 200
            // sets the column size the relational type mapping uses.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 200);
            // None tells the SQL Server provider that this column gets no identity or sequence
            // value. Each non-key property below carries the same annotation for the same reason.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable int. Its sentinel 0 is the CLR default, which EF treats as "not set"
            // whenever it has to decide whether a value was supplied.
            var datentyp = runtimeEntityType.AddProperty(
                "Datentyp",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Datentyp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Datentyp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            datentyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // bool? with nullable true gives a three-state column. In contrast to the plain bool
            // flags further down, null is stored as NULL rather than as false.
            var datentypIsLink = runtimeEntityType.AddProperty(
                "DatentypIsLink",
                typeof(bool?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("DatentypIsLink", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<DatentypIsLink>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            datentypIsLink.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable string with no maxLength, so the mapping falls back to the provider's
            // default, unbounded string column type.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string capped at 50 characters. Compare Bezeichnung, which is required and
            // capped at 200.
            var feldname = runtimeEntityType.AddProperty(
                "Feldname",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Feldname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Feldname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            feldname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int. Together with Gruppensortierung it is mapped as plain data; no
            // ordering is configured in this metadata.
            var feldsortierung = runtimeEntityType.AddProperty(
                "Feldsortierung",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Feldsortierung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Feldsortierung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            feldsortierung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false. As with every non-nullable bool here, the column
            // is NOT NULL, and a CLR false is written as 0 rather than being skipped.
            var freieEingabe = runtimeEntityType.AddProperty(
                "FreieEingabe",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("FreieEingabe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<FreieEingabe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            freieEingabe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with the same mapping pattern as Feldsortierung: NOT NULL, sentinel 0,
            // no value generation.
            var gruppensortierung = runtimeEntityType.AddProperty(
                "Gruppensortierung",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Gruppensortierung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Gruppensortierung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            gruppensortierung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string, capped at 200 characters like Bezeichnung but allowed to be NULL.
            var gruppierung = runtimeEntityType.AddProperty(
                "Gruppierung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Gruppierung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Gruppierung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            gruppierung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // First of two visibility flags. Both are non-nullable bool columns that share the
            // false sentinel.
            var inFilterSichtbar = runtimeEntityType.AddProperty(
                "InFilterSichtbar",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("InFilterSichtbar", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<InFilterSichtbar>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            inFilterSichtbar.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Second visibility flag, mapped exactly like InFilterSichtbar.
            var inListenSichtbar = runtimeEntityType.AddProperty(
                "InListenSichtbar",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("InListenSichtbar", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<InListenSichtbar>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            inListenSichtbar.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unbounded optional string, mapped the same way as Eigenschaften.
            var interneBemerkungen = runtimeEntityType.AddProperty(
                "InterneBemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("InterneBemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<InterneBemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            interneBemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Start of a run of seventeen Ist… bool flags, ending with IstVorgängefilter. Each one
            // is a separate NOT NULL column with sentinel false and the same field-first access,
            // so any number of them can be true on one row.
            var istAnsprechpartnerfilter = runtimeEntityType.AddProperty(
                "IstAnsprechpartnerfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstAnsprechpartnerfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstAnsprechpartnerfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istAnsprechpartnerfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same flag mapping as IstAnsprechpartnerfilter; the property name given here must
            // match the entity property exactly for the reflection lookup to succeed.
            var istAuftragsfilter = runtimeEntityType.AddProperty(
                "IstAuftragsfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstAuftragsfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstAuftragsfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istAuftragsfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istFallfilter = runtimeEntityType.AddProperty(
                "IstFallfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstFallfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstFallfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istFallfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The backing field name is built from the property name. If the entity switched from
            // an auto-property to a field with a different name, GetField would return null and EF
            // would fall back to the property accessor.
            var istFirmenAdressfilter = runtimeEntityType.AddProperty(
                "IstFirmenAdressfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstFirmenAdressfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstFirmenAdressfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istFirmenAdressfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istGruppenfilter = runtimeEntityType.AddProperty(
                "IstGruppenfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstGruppenfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstGruppenfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istGruppenfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istKontaktefilter = runtimeEntityType.AddProperty(
                "IstKontaktefilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstKontaktefilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstKontaktefilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istKontaktefilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istMitarbeiterfilter = runtimeEntityType.AddProperty(
                "IstMitarbeiterfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstMitarbeiterfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstMitarbeiterfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istMitarbeiterfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same flag mapping as the neighbouring Ist… properties. It is distinct from
            // IstMitgliedschaftsfilter just below, which maps to a separate column.
            var istMitgliederfilter = runtimeEntityType.AddProperty(
                "IstMitgliederfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstMitgliederfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstMitgliederfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istMitgliederfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istMitgliedschaftsfilter = runtimeEntityType.AddProperty(
                "IstMitgliedschaftsfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstMitgliedschaftsfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstMitgliedschaftsfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istMitgliedschaftsfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istPersonenAdressfilter = runtimeEntityType.AddProperty(
                "IstPersonenAdressfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstPersonenAdressfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstPersonenAdressfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istPersonenAdressfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istPersonenfilter = runtimeEntityType.AddProperty(
                "IstPersonenfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstPersonenfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstPersonenfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istPersonenfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Note the capital F in the member name. Reflection lookups are case-sensitive, so the
            // string must match the entity's spelling exactly.
            var istRessourcenartFilter = runtimeEntityType.AddProperty(
                "IstRessourcenartFilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstRessourcenartFilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstRessourcenartFilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istRessourcenartFilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istTeilnehmerfilter = runtimeEntityType.AddProperty(
                "IstTeilnehmerfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstTeilnehmerfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstTeilnehmerfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istTeilnehmerfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istUnterrichtsfilter = runtimeEntityType.AddProperty(
                "IstUnterrichtsfilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstUnterrichtsfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstUnterrichtsfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istUnterrichtsfilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The name contains a non-ASCII letter. The string passed to AddProperty and
            // GetProperty must match the C# identifier byte for byte.
            var istVerträgefilter = runtimeEntityType.AddProperty(
                "IstVerträgefilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstVerträgefilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstVerträgefilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istVerträgefilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same non-ASCII naming concern as IstVerträgefilter. This flag and IstVorgängefilter
            // below are separate columns.
            var istVorgängeArbeitsschrittefilter = runtimeEntityType.AddProperty(
                "IstVorgängeArbeitsschrittefilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstVorgängeArbeitsschrittefilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstVorgängeArbeitsschrittefilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istVorgängeArbeitsschrittefilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istVorgängefilter = runtimeEntityType.AddProperty(
                "IstVorgängefilter",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("IstVorgängefilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<IstVorgängefilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            istVorgängefilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string capped at 50 characters, mapped like Feldname.
            var kurzname = runtimeEntityType.AddProperty(
                "Kurzname",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Kurzname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Kurzname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            kurzname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int that serves as the foreign key column for the relationship added in
            // CreateForeignKey1. Null means the row has no related principal, because that
            // relationship is declared optional.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unbounded optional string, mapped like Eigenschaften and InterneBemerkungen.
            var nutzungshinweis = runtimeEntityType.AddProperty(
                "Nutzungshinweis",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Nutzungshinweis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Nutzungshinweis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            nutzungshinweis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional unbounded string. Nothing in this metadata turns it into a database
            // default; it is an ordinary column value.
            var standardwert = runtimeEntityType.AddProperty(
                "Standardwert",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Standardwert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Standardwert>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            standardwert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Last scalar property and the 35th AddProperty call, which matches propertyCount in
            // AddEntityType.
            var typ = runtimeEntityType.AddProperty(
                "Typ",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Typ", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Typ>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            typ.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten value object. Its twelve properties become columns of this same
            // table, each with a TechDaten prefix. It has to be added here, before the type is
            // returned, because complex properties are part of the type's own structure.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key is built from the ID property created above and has to exist before
            // SetPrimaryKey, and before any principal-side FindKey lookup from other types.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Makes the ID key the primary key, which change tracking uses to identify each
            // Filterfelder instance.
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed, non-unique index on MandantID, matching unnamedIndexCount 1. It backs
            // lookups through the foreign key that CreateForeignKey1 defines on this column.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // The returned type is not finished yet: the foreign key, navigations and table
            // annotations are added by the later calls.
            return runtimeEntityType;
        }

        /// <summary>
        /// Precondition: declaringEntityType already has MandantID, and principalEntityType already
        /// has a key on its ID property. If either is missing, FindProperty or FindKey returns null
        /// and the foreign key cannot be built.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // One-to-many and optional: unique false lets many Filterfelder rows share one
            // principal, and required false matches the nullable MandantID. ClientSetNull means
            // that deleting a tracked principal makes EF null out MandantID on tracked dependents;
            // nothing in this metadata asks the database to cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false);

            // Reference navigation on the dependent side, typed Mandanten. Lazy loading is
            // permitted if the context has it configured, and the navigation is not loaded
            // automatically with every query.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection on the principal, typed List<Filterfelder> and bound to the
            // principal's own Filterfelder property and backing field. Both navigations share
            // runtimeForeignKey, so fixup keeps the two ends consistent.
            var filterfelder = principalEntityType.AddNavigation("Filterfelder",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Filterfelder>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Filterfelder", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Filterfelder>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Callers receive the foreign key itself; the navigations are reachable through it and
            // through the two entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Table-level mapping. The null entries make clear that the type is mapped to a table
        /// only, with no function, raw SQL query or view behind it.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give FILTER.Filterfelder as the target of every query
            // and write for this type.
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Filterfelder");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use an OUTPUT clause when saving.
            // Generated values such as the identity ID are read back through a separate statement
            // in the same batch instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Nested helper that builds the TechDaten complex property for Filterfelder only; it is
        /// called once from Create.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the complex property to declaringType and fills its complex type with twelve
            /// scalar properties, each mapped to a prefixed column of the owner's table.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The complex type is given a unique name combining the owner and the property, so
                // this TechDatenType mapping stays separate from any other entity's use of the
                // same CLR type. propertyCount 12 matches the AddProperty calls below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Filterfelder.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // Properties are added to the complex type, not to the entity, so they are reached
                // through TechDaten on an entity instance.
                var techDatenType = techDaten.ComplexType;
                // TechDatenType uses explicitly named private fields such as _archiviert instead
                // of auto-property backing fields, so these names must follow that class's field
                // naming.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // Without an explicit column name, the column would be named by convention from
                // the property path. The TechDaten prefix fixes it as TechDatenArchiviert; the
                // other properties follow the same pattern.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime, so the column allows NULL, as do GeaendertDatum and
                // GeloeschtDatum.
                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 caps the user columns at four characters; the same limit applies to
                // ErstelltUser, GeaendertUser and GeloeschtUser.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The one required date. Never plus Save means the application's value is always
                // written on insert and nothing is generated for it. The sentinel equals
                // default(DateTime), so an instance that was never set would store that minimum
                // date.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // Maps to column TechDatenErstelltDatum in the owner's table.
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required string: unlike the other user columns, no nullable argument is passed,
                // so NULL is not allowed here. Saving with a null value fails.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional date with no value generation; it is written only from whatever the
                // instance holds.
                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional four-character string, mapped like ArchiviertUser.
                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required bool, paired with the nullable GeloeschtDatum and GeloeschtUser
                // columns. No query filter is configured in this metadata, so rows with it set are
                // still returned by ordinary queries.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional date mapped to TechDatenGeloeschtDatum.
                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional four-character string, the last of the user-name columns.
                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string capped at 50 characters, stored in column TechDatenV5DbName.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int mapped to TechDatenV5ID. It is not part of any key or index in this
                // metadata.
                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the owner's table and schema, because a complex type's
                // columns live in the same table as the entity that holds it. Keep them in step
                // with CreateAnnotations if the table ever moves.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "FILTER");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                techDatenType.AddAnnotation("Relational:TableName", "Filterfelder");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property; Create ignores the return value, since the
                // property is already attached to declaringType.
                return techDaten;
            }
        }
    }
}
