/*
 * Describes to EF Core's runtime model how the non-nullable ZusageTräger value of
 * TeilnehmerEmawDaten, an Ereignis, is stored as a complex property. Create adds the complex
 * property to the given entity type and then adds three scalar members to its complex type: Datum,
 * Erledigt and ID. Each member maps to a column named with a ZusageTräger prefix. Table
 * annotations then put these columns in EMAW.TeilnehmerEmawDaten, the owner's row, not a table of
 * their own. The declaring entity type must already exist before Create is called.
 */
namespace Priletra.life.data.CompiledModels
{
    public partial class TeilnehmerEmawDatenEntityType
    {
        public static class ZusageTrägerComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(
                Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // propertyCount 3 must agree with the three AddProperty calls below. PreferField
                // makes EF read and write the auto-property's backing field instead of going
                // through the property. Snapshot means changes are found by comparing against a
                // copy taken at load. nullable false means a TeilnehmerEmawDaten is always
                // expected to carry an Ereignis here.
                var property = declaringType.AddComplexProperty(
                    "ZusageTräger",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.ZusageTräger#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis), 
                    propertyInfo:  typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("ZusageTräger", 
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<ZusageTräger>k__BackingField", 
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, 
                    nullable: false, 
                    collection: false, 
                    changeTrackingStrategy: Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot, 
                    indexerPropertyInfo: null, 
                    propertyBag: false, 
                    discriminatorProperty: null, 
                    discriminatorValue: null,
                    propertyCount: 3,
                    complexPropertyCount: 0);

                // Members are added to the complex type, not to the entity, so their columns still
                // land in the owner's table under the names set by the ColumnName annotations.
                var complexType = property.ComplexType;

                // Datum is a nullable DateTime in column ZusageTrägerDatum. Because the _datum
                // field is supplied with PreferField, EF sets the field directly when
                // materializing, so any logic in the Datum setter does not run then.
                var property1 = complexType.AddProperty(
                    "Datum",
                    typeof(System.Nullable<System.DateTime>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", 
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", 
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                property1.AddAnnotation("Relational:ColumnName", "ZusageTrägerDatum");
                // With strategy None and ValueGenerated.Never, SQL Server generates nothing for
                // this column. With Save before and after saving, the value in the object is
                // written on every insert and update. The same holds for the two members below.
                property1.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Erledigt is a required bool in column ZusageTrägerErledigt. Its sentinel false
                // is the value EF treats as not set, which only matters if a store default exists
                // for the column.
                var property2 = complexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", 
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", 
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                property2.AddAnnotation("Relational:ColumnName", "ZusageTrägerErledigt");
                property2.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Unlike Datum and Erledigt, ID is given no backing field. Even though PreferField
                // is requested, EF therefore reads and writes it through the ID property itself.
                var property3 = complexType.AddProperty(
                    "ID",
                    typeof(System.Nullable<System.Guid>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", 
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                property3.AddAnnotation("Relational:ColumnName", "ZusageTrägerID");
                property3.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // These annotations tie the complex type to table TeilnehmerEmawDaten in schema
                // EMAW. The null entries state that no function, SQL query or view is mapped, so
                // the columns are read from and written to the table directly.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "EMAW");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return property;
            }
        }
    }
}
