/*
 * Registers two complex properties, Anfangssaldo and Schlusssaldo, on the runtime metadata of the
 * BankverbindungenUmsätze entity. Both have the SaldoType shape and are stored as columns of the
 * entity's own row in QCASH.BankverbindungenUmsätze. Each Create method adds the complex property
 * on the given entity type, then four scalar members (Betrag, Buchungsdatum, SH, Währung) on its
 * complex type, each with a prefixed column name. It then sets the table annotations and returns
 * the complex property. The two classes differ only in the property name and the column prefix, so
 * a change to SaldoType's members must be made in both.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class BankverbindungenUmsätzeEntityType
    {
/// <summary>
/// Describes how the Anfangssaldo value of a BankverbindungenUmsätze row maps to the database.
/// </summary>
public static class AnfangssaldoComplexProperty
{
    /// <summary>
    /// declaringType must be the runtime type for BankverbindungenUmsätze, because every reflection
    /// lookup below targets that class or SaldoType.
    /// </summary>
    public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
    {
        // The cast exposes AddComplexProperty on the base runtime type. The "#SaldoType" name
        // keeps this complex type apart from Schlusssaldo's, although both use the same CLR type.
        // DeclaredOnly means a member inherited from a base class is not found. propertyCount: 4
        // matches the four AddProperty calls that follow.
        var runtimeComplexProperty = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)declaringType).AddComplexProperty(
            "Anfangssaldo",
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType),
            "Priletra.life.data.EntityClasses.BankverbindungenUmsätze.Anfangssaldo#SaldoType",
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Anfangssaldo", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Anfangssaldo>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            propertyCount: 4);

        // The scalar members are attached to this complex type, not to the entity, so they belong
        // to Anfangssaldo only.
        var complexType = runtimeComplexProperty.ComplexType;

        // Betrag is a nullable decimal read and written through the _betrag field, because
        // PreferField is used whenever a field is given. Never means the application supplies
        // every value. Save before and after saving means the value is written on both insert and
        // update.
        var runtimeProperty = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)complexType).AddProperty(
            "Betrag",
            typeof(decimal?),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetProperty("Betrag", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetField("_betrag", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // The prefix lets both saldo values share one table: Betrag becomes AnfangssaldoBetrag
        // here and SchlusssaldoBetrag in the other class.
        runtimeProperty.AddAnnotation("Relational:ColumnName", "AnfangssaldoBetrag");
        // decimal(18,2) allows 18 digits, 2 of them after the point, so the largest magnitude is
        // 9999999999999999.99.
        runtimeProperty.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
        // None means the database has no identity or sequence that fills this column.
        runtimeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Buchungsdatum gets no ColumnType annotation, so its column type is left to the
        // provider's default mapping for DateTime.
        var runtimeProperty0 = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)complexType).AddProperty(
            "Buchungsdatum",
            typeof(System.DateTime?),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetProperty("Buchungsdatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetField("_buchungsdatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // The prefix keeps this column apart from SchlusssaldoBuchungsdatum in the same row.
        runtimeProperty0.AddAnnotation("Relational:ColumnName", "AnfangssaldoBuchungsdatum");
        runtimeProperty0.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // SH is registered without a field, so access falls back to its property despite
        // PreferField. maxLength 1 limits the column to a single character.
        var runtimeProperty1 = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)complexType).AddProperty(
            "SH",
            typeof(string),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetProperty("SH", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            maxLength: 1);
        // The prefix gives AnfangssaldoSH, distinct from SchlusssaldoSH.
        runtimeProperty1.AddAnnotation("Relational:ColumnName", "AnfangssaldoSH");
        runtimeProperty1.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Währung is accessed through the _währung field. maxLength 3 caps the column at three
        // characters.
        var runtimeProperty2 = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)complexType).AddProperty(
            "Währung",
            typeof(string),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetProperty("Währung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetField("_währung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            maxLength: 3);
        // The column is named AnfangssaldoWährung.
        runtimeProperty2.AddAnnotation("Relational:ColumnName", "AnfangssaldoWährung");
        runtimeProperty2.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // A null function name means the complex type is not read from a database function.
        complexType.AddAnnotation("Relational:FunctionName", null);
        // Schema and table match the entity's, so these four columns sit in the entity's own row
        // and not in a separate table.
        complexType.AddAnnotation("Relational:Schema", "QCASH");
        // No raw SQL query supplies this type.
        complexType.AddAnnotation("Relational:SqlQuery", null);
        complexType.AddAnnotation("Relational:TableName", "BankverbindungenUmsätze");
        // No view mapping is used, so the view name and view schema are both null.
        complexType.AddAnnotation("Relational:ViewName", null);
        complexType.AddAnnotation("Relational:ViewSchema", null);

        // The caller receives the finished complex property, with all four members and annotations
        // already attached.
        return runtimeComplexProperty;
    }
}

/// <summary>
/// Mirrors AnfangssaldoComplexProperty for the Schlusssaldo value. Only the property name, complex
/// type name and column prefix differ.
/// </summary>
public static class SchlusssaldoComplexProperty
{
    /// <summary>
    /// declaringType must again be the BankverbindungenUmsätze runtime type that also holds
    /// Anfangssaldo.
    /// </summary>
    public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
    {
        // The "Schlusssaldo#SaldoType" name keeps this complex type separate from Anfangssaldo's,
        // so their members and columns do not collide. The backing field is the auto-property's
        // hidden field.
        var runtimeComplexProperty = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)declaringType).AddComplexProperty(
            "Schlusssaldo",
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType),
            "Priletra.life.data.EntityClasses.BankverbindungenUmsätze.Schlusssaldo#SaldoType",
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetProperty("Schlusssaldo", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Priletra.life.data.EntityClasses.BankverbindungenUmsätze).GetField("<Schlusssaldo>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            propertyCount: 4);

        // The members below belong to Schlusssaldo's complex type only.
        var complexType = runtimeComplexProperty.ComplexType;

        // This uses the same settings as Anfangssaldo's Betrag: nullable, read and written through
        // _betrag, never generated, and saved on insert and update.
        var runtimeProperty = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)complexType).AddProperty(
            "Betrag",
            typeof(decimal?),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetProperty("Betrag", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetField("_betrag", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // The Schlussaldo prefix yields SchlusssaldoBetrag, so this column does not clash with
        // AnfangssaldoBetrag.
        runtimeProperty.AddAnnotation("Relational:ColumnName", "SchlusssaldoBetrag");
        // The precision and scale must stay equal to Anfangssaldo's if both balances are to hold
        // the same range of amounts.
        runtimeProperty.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
        // None means no identity or sequence generates this column.
        runtimeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Buchungsdatum has no ColumnType annotation, so the provider's default DateTime mapping
        // applies.
        var runtimeProperty0 = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)complexType).AddProperty(
            "Buchungsdatum",
            typeof(System.DateTime?),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetProperty("Buchungsdatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetField("_buchungsdatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // The column is named SchlusssaldoBuchungsdatum.
        runtimeProperty0.AddAnnotation("Relational:ColumnName", "SchlusssaldoBuchungsdatum");
        runtimeProperty0.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // SH has no field, so its property accessors are used, and it is limited to one character.
        var runtimeProperty1 = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)complexType).AddProperty(
            "SH",
            typeof(string),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetProperty("SH", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            maxLength: 1);
        // The column is named SchlusssaldoSH.
        runtimeProperty1.AddAnnotation("Relational:ColumnName", "SchlusssaldoSH");
        runtimeProperty1.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Währung is read and written through _währung and limited to three characters.
        var runtimeProperty2 = ((Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)complexType).AddProperty(
            "Währung",
            typeof(string),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetProperty("Währung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            typeof(Priletra.life.data.ValueTypeClasses.SaldoType).GetField("_währung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            maxLength: 3);
        // The column is named SchlusssaldoWährung.
        runtimeProperty2.AddAnnotation("Relational:ColumnName", "SchlusssaldoWährung");
        runtimeProperty2.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // These table annotations repeat Anfangssaldo's, so both complex properties map into the
        // same row of QCASH.BankverbindungenUmsätze.
        complexType.AddAnnotation("Relational:FunctionName", null);
        complexType.AddAnnotation("Relational:Schema", "QCASH");
        complexType.AddAnnotation("Relational:SqlQuery", null);
        complexType.AddAnnotation("Relational:TableName", "BankverbindungenUmsätze");
        complexType.AddAnnotation("Relational:ViewName", null);
        complexType.AddAnnotation("Relational:ViewSchema", null);

        // The caller receives the Schlusssaldo complex property with all four members and
        // annotations attached.
        return runtimeComplexProperty;
    }
}
    }
}
