/*
 * Adds the LsKonto bank-account value to the Rechnungen entity type as a complex property in the
 * Entity Framework Core runtime model, with thirteen scalar members and one nested complex member.
 * Create receives the Rechnungen runtime entity type and adds the complex property. It then fills
 * that property's complex type with scalar properties, each found by reflection as a public
 * property and, for most of them, a private backing field. It hands the nested Gültigkeit member
 * to GültigkeitComplexProperty.Create and ends by tagging the complex type with table-mapping
 * annotations, so every column lands in the QCASH.Rechnungen table under an LsKonto name prefix.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class RechnungenEntityType
    {
        public static partial class LsKontoComplexProperty
        {
            /// <summary>
            /// Builds the complete LsKonto metadata on the given Rechnungen entity type and returns
            /// the new complex property. Nothing is checked before the calls, so if a reflection
            /// lookup below finds no matching member, it passes null into the model rather than
            /// failing at that lookup.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // propertyCount 13 and complexPropertyCount 1 match the thirteen AddProperty calls
                // and the single nested Create call below, so adding or removing a member means
                // changing these numbers too. DeclaredOnly restricts both lookups to members
                // declared directly on Rechnungen, so moving LsKonto into a base class would make
                // them return null. PreferField makes Entity Framework read and write the
                // auto-property's backing field instead of going through the property's accessors.
                var runtimeProperty = declaringType.AddComplexProperty(
                    "LsKonto",
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType),
                    "Priletra.life.data.EntityClasses.Rechnungen.LsKonto#BankkontoType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Rechnungen).GetProperty("LsKonto", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Rechnungen).GetField("<LsKonto>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    propertyCount: 13,
                    complexPropertyCount: 1);
                // Every scalar property, the nested complex property and the table annotations
                // below are attached to this one complex type, not to the Rechnungen entity type
                // itself.
                var complexType = runtimeProperty.ComplexType;

                // Maps a nullable int with nullable true, so a null value is stored as a database
                // NULL. The member and field names contain umlauts, so a rename in BankkontoType
                // must keep these strings exactly in step, or GetProperty and GetField return
                // null.
                var aUSFhrungsmodalitt = complexType.AddProperty(
                    "Ausführungsmodalität",
                    typeof(int?),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("Ausführungsmodalität", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_ausführungsmodalität", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                // A complex type's members are stored in the owner's table, so each column gets
                // the LsKonto prefix to keep it apart from Rechnungen's other columns, for example
                // LsKontoAusführungsmodalität instead of plain Ausführungsmodalität.
                aUSFhrungsmodalitt.AddAnnotation("Relational:ColumnName", "LsKontoAusführungsmodalität");
                // None means SQL Server creates no identity column or sequence for this column,
                // and values come only from the application. The same annotation is repeated for
                // every member below.
                aUSFhrungsmodalitt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // maxLength 8 sets the size of the string column. Longer values are not cut short
                // here; whether they are rejected depends on the database column.
                var bankleitzahl = complexType.AddProperty(
                    "Bankleitzahl",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("Bankleitzahl", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_bankleitzahl", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 8);
                bankleitzahl.AddAnnotation("Relational:ColumnName", "LsKontoBankleitzahl");
                bankleitzahl.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // No maxLength is given here, so unlike the neighbouring strings this column has
                // no declared size and falls back to the provider's default for unbounded text.
                var bemerkungen = complexType.AddProperty(
                    "Bemerkungen",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_bemerkungen", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                bemerkungen.AddAnnotation("Relational:ColumnName", "LsKontoBemerkungen");
                bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Same pattern as Bankleitzahl, with the column limited to 30 characters.
                var glubigerID = complexType.AddProperty(
                    "GläubigerID",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("GläubigerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_gläubigerID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 30);
                glubigerID.AddAnnotation("Relational:ColumnName", "LsKontoGläubigerID");
                glubigerID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // No fieldInfo is passed here, unlike most members. With PreferField and no known
                // field, Entity Framework goes through the IBAN property's own getter and setter.
                // The column is limited to 34 characters.
                var iBAN = complexType.AddProperty(
                    "IBAN",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("IBAN", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 34);
                iBAN.AddAnnotation("Relational:ColumnName", "LsKontoIBAN");
                iBAN.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Limited to 200 characters, the widest bounded string in this complex type.
                var inhaber = complexType.AddProperty(
                    "Inhaber",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("Inhaber", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_inhaber", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 200);
                inhaber.AddAnnotation("Relational:ColumnName", "LsKontoInhaber");
                inhaber.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Limited to 100 characters.
                var institut = complexType.AddProperty(
                    "Institut",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("Institut", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_institut", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 100);
                institut.AddAnnotation("Relational:ColumnName", "LsKontoInstitut");
                institut.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Non-nullable int, so the column is NOT NULL. The sentinel 0 tells Entity
                // Framework to treat the CLR default of 0 as "not set" when deciding whether to
                // send the value or let a database default apply.
                var kontoklasse = complexType.AddProperty(
                    "Kontoklasse",
                    typeof(int),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("Kontoklasse", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_kontoklasse", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: 0);
                // Column name follows the same LsKonto prefix rule as the other members.
                kontoklasse.AddAnnotation("Relational:ColumnName", "LsKontoKontoklasse");
                kontoklasse.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Nullable int like Ausführungsmodalität, so a missing value is stored as NULL and
                // no sentinel is needed.
                var mandatsart = complexType.AddProperty(
                    "Mandatsart",
                    typeof(int?),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("Mandatsart", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_mandatsart", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                mandatsart.AddAnnotation("Relational:ColumnName", "LsKontoMandatsart");
                mandatsart.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Limited to 30 characters, the same size as GläubigerID.
                var nummer = complexType.AddProperty(
                    "Nummer",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("Nummer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_nummer", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 30);
                nummer.AddAnnotation("Relational:ColumnName", "LsKontoNummer");
                nummer.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Like IBAN, only the property is supplied with no backing field, so access goes
                // through the SWIFT property's accessors. The column is limited to 11 characters.
                var sWIFT = complexType.AddProperty(
                    "SWIFT",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("SWIFT", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 11);
                sWIFT.AddAnnotation("Relational:ColumnName", "LsKontoSWIFT");
                sWIFT.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Non-nullable bool with sentinel false: an unset flag and an explicit false look
                // the same to Entity Framework, which matters only if the column is given a
                // database default.
                var sepaLastschriftmandat = complexType.AddProperty(
                    "SepaLastschriftmandat",
                    typeof(bool),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("SepaLastschriftmandat", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_sepaLastschriftmandat", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    sentinel: false);
                sepaLastschriftmandat.AddAnnotation("Relational:ColumnName", "LsKontoSepaLastschriftmandat");
                sepaLastschriftmandat.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Nullable DateTime, so a record with no date stores NULL instead of
                // DateTime.MinValue.
                var sepaLastschriftmandatDatum = complexType.AddProperty(
                    "SepaLastschriftmandatDatum",
                    typeof(global::System.DateTime?),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("SepaLastschriftmandatDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_sepaLastschriftmandatDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                sepaLastschriftmandatDatum.AddAnnotation("Relational:ColumnName", "LsKontoSepaLastschriftmandatDatum");
                sepaLastschriftmandatDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Passes the complex type, not the entity type, as the declaring type, which nests
                // Gültigkeit inside LsKonto. This is the single complex member reserved by
                // complexPropertyCount 1. It runs before the annotations below, which are set on
                // the LsKonto type itself.
                GültigkeitComplexProperty.Create(complexType);

                // The null values for function name, SQL query, view name and view schema state
                // that this complex type maps to no database function, raw query or view, only to
                // the table set next.
                complexType.AddAnnotation("Relational:FunctionName", null);
                // Puts the LsKonto columns in the QCASH schema, the same schema as the owning
                // table.
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                // Maps the complex type to Rechnungen, the table of its owner, so the thirteen
                // prefixed columns are read and written as part of each Rechnungen row.
                complexType.AddAnnotation("Relational:TableName", "Rechnungen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The complex type is already attached to the declaring entity type by
                // AddComplexProperty, so the return value is for callers that need the property
                // object itself.
                return runtimeProperty;
            }
        }
    }
}
