/*
 * Builds Entity Framework Core's runtime metadata for the SchedulerAppointments entity directly in
 * code. Create registers the entity type on a RuntimeModel and adds seventeen scalar properties,
 * each bound to its public property and backing field. It then passes the same entity type to
 * TechDatenComplexProperty.Create, which attaches the TechDaten complex property with twelve
 * members, and finally makes UniqueID the primary key. CreateAnnotations takes the entity type
 * that Create returned and maps it to table SchedulerAppointments in schema QBASE. The complex
 * type's members are stored in that same table, in columns prefixed with TechDaten.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Carries EF Core's internal-API marker. The class has only static members, so it is used
    /// through Create and CreateAnnotations without creating instances.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class SchedulerAppointmentsEntityType
    {
        /// <summary>
        /// Returns the entity type with its properties, the TechDaten complex property and the
        /// primary key, but without table mapping, which CreateAnnotations adds. When
        /// baseEntityType keeps its default of null, the entity is registered as a root type with
        /// no base entity.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // Registers the entity under its full CLR type name. With Snapshot tracking, EF finds
            // changes by comparing current values against copies taken when an entity is loaded or
            // attached, so the entity class needs no change-notification code.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.SchedulerAppointments",
                typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0, 17, 1, 1, 0, 0, 0, 0, 0, 1, 0);

            // UniqueID is the only non-nullable int on the entity and later forms the whole
            // primary key. ValueGenerated.OnAdd with sentinel 0 means a new appointment whose
            // UniqueID is still 0 gets its value from the database on insert. Any other value, say
            // 42, counts as explicitly set. afterSaveBehavior Throw makes EF reject a change to
            // UniqueID on an appointment that is already saved.
            var uniqueID = runtimeEntityType.AddProperty(
                "UniqueID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("UniqueID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<UniqueID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: false,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The identity-column strategy tells the SQL Server provider that the database fills
            // UniqueID on insert, which the OnAdd generation above relies on.
            uniqueID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each property is bound both to its public property and to the auto-property backing
            // field named <Name>k__BackingField. DeclaredOnly requires both members to be declared
            // on SchedulerAppointments itself, not inherited. The ! only silences nullable
            // warnings, so if a property is renamed in the entity class without updating these
            // strings, null reaches AddProperty at runtime. AllDay is bool?, so a row can hold
            // true, false or NULL.
            var allDay = runtimeEntityType.AddProperty(
                "AllDay",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("AllDay", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<AllDay>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            // This and the other non-key columns opt out of value generation explicitly, so EF
            // sends whatever value the entity holds, including null, on insert.
            allDay.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Categories sets no maxLength, so the model puts no length limit on it. The same is
            // true of Description, Location, RecurrenceInfo, ReminderInfo, ResourceIDs and
            // Subject.
            var categories = runtimeEntityType.AddProperty(
                "Categories",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("Categories", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<Categories>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            categories.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Description is an optional free-text string with no declared length limit.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("Description", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<Description>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EndDate and StartDate are independent nullable DateTime values. Nothing in this
            // model ties one to the other, so an EndDate before StartDate, or only one of the two
            // being set, is not rejected here.
            var endDate = runtimeEntityType.AddProperty(
                "EndDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("EndDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<EndDate>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            endDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Label is stored as a nullable int with no value converter. This model gives its
            // values no meaning or range, so any int or NULL is accepted.
            var label = runtimeEntityType.AddProperty(
                "Label",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("Label", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<Label>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            label.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Location is an optional, unbounded string, stored as the entity holds it.
            var location = runtimeEntityType.AddProperty(
                "Location",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("Location", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<Location>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            location.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OutlookCalendarId is the only property here capped at 256 characters. A longer value
            // still fits the CLR string but exceeds the length the model declares for the column.
            var outlookCalendarId = runtimeEntityType.AddProperty(
                "OutlookCalendarId",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("OutlookCalendarId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<OutlookCalendarId>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                maxLength: 256,
                nullable: true);
            outlookCalendarId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Recurrence data is kept as a single unbounded string. Any structure inside it is
            // left to the code that reads and writes the property.
            var recurrenceInfo = runtimeEntityType.AddProperty(
                "RecurrenceInfo",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("RecurrenceInfo", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<RecurrenceInfo>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            recurrenceInfo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ReminderInfo is likewise one optional string with no declared length, and this model
            // does not interpret it.
            var reminderInfo = runtimeEntityType.AddProperty(
                "ReminderInfo",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("ReminderInfo", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<ReminderInfo>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            reminderInfo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ResourceID holds one nullable int. ResourceIDs, below, holds a string. The model
            // keeps them as separate columns and declares no relationship or foreign key for
            // either.
            var resourceID = runtimeEntityType.AddProperty(
                "ResourceID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("ResourceID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<ResourceID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            resourceID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ResourceIDs is an unbounded nullable string. Nothing here keeps it consistent with
            // ResourceID above.
            var resourceIDs = runtimeEntityType.AddProperty(
                "ResourceIDs",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("ResourceIDs", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<ResourceIDs>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            resourceIDs.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var startDate = runtimeEntityType.AddProperty(
                "StartDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("StartDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<StartDate>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            startDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status and Type, like Label, are nullable ints with no converter, so any enum
            // meaning they carry lives outside this model.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Subject is optional and unbounded, so an appointment can be saved without one.
            var subject = runtimeEntityType.AddProperty(
                "Subject",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("Subject", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<Subject>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            subject.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TimeZoneId omits nullable: true, so it takes AddProperty's non-nullable default.
            // Unlike every other string on the entity, it is declared required, meaning an
            // appointment needs a time zone id of at most 100 characters when saved.
            var timeZoneId = runtimeEntityType.AddProperty(
                "TimeZoneId",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("TimeZoneId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<TimeZoneId>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                maxLength: 100);
            timeZoneId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Type is the last scalar property. Together with the sixteen above it makes the
            // seventeen scalar properties of this entity.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("Type", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<Type>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                nullable: true);
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten to this same entity type before the key is defined. Its members
            // become extra columns of the SchedulerAppointments table rather than a separate
            // entity with its own key.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of UniqueID alone. Once it becomes the primary key, two tracked
            // appointments with the same non-sentinel UniqueID conflict in the change tracker.
            var key = runtimeEntityType.AddKey(
                new[] { uniqueID });
            // SetPrimaryKey makes the key just added the entity's primary key. Without this call
            // it would stay an ordinary key.
            runtimeEntityType.SetPrimaryKey(key);

            // Table and schema mapping is not yet set on this object. CreateAnnotations adds it
            // when it is handed the same entity type.
            return runtimeEntityType;
        }

        /// <summary>
        /// Applies relational mapping to the entity type that Create produced. The null function,
        /// SQL query and view annotations state that the entity maps only to a table, not to a
        /// function, raw query or view.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema QBASE together with table SchedulerAppointments gives the mapped table
            // QBASE.SchedulerAppointments. The complex type repeats both values so its columns
            // resolve to the same table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SchedulerAppointments");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False tells the SQL Server provider not to use an OUTPUT clause when saving this
            // table. Generated values such as UniqueID are then read back by another means.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the setup of the TechDaten complex property. Because it is nested, Create above
        /// can call it by its short name.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType and builds its complex type of twelve scalar
            /// members. Each member gets an explicit column name, and the complex type gets the
            /// same table and schema as the owning entity. Create above ignores the returned
            /// complex property.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(
                RuntimeEntityType declaringType)
            {
                // Both the CLR type and a complex type name tied to
                // SchedulerAppointments.TechDaten are given. propertyCount 12 matches the twelve
                // AddProperty calls below and should change whenever a member is added or removed.
                var runtimeProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.SchedulerAppointments.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchedulerAppointments).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, 
                    propertyCount: 12);
        
                // Members are added to the complex type, not to the entity, so each appointment
                // reaches them through its TechDaten value.
                var runtimeComplexType = runtimeProperty.ComplexType;
        
                // Unlike the entity's auto-properties, TechDatenType members are bound to
                // explicitly named private fields such as _archiviert, and these names must match
                // that class. Each ColumnName adds the TechDaten prefix, so Archiviert is stored
                // as TechDatenArchiviert and cannot collide with the entity's own column names.
                // Archiviert is a non-nullable bool whose sentinel is false.
                var archiviert = runtimeComplexType.AddProperty("Archiviert", typeof(bool), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, sentinel: default(bool));
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // ArchiviertDatum is nullable, so an unarchived record can leave it NULL. Nothing
                // here requires it to be set when Archiviert is true.
                var archiviertDatum = runtimeComplexType.AddProperty("ArchiviertDatum", typeof(DateTime?), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // ArchiviertUser, like the other user columns in this type, is capped at four
                // characters. A value such as ABCD fits, while ABCDE exceeds the declared column
                // length.
                var archiviertUser = runtimeComplexType.AddProperty("ArchiviertUser", typeof(string), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, maxLength: 4, nullable: true);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // ErstelltDatum is the only required DateTime in the complex type.
                // ValueGenerated.Never means EF never expects the database to supply it. Its
                // sentinel is 0001-01-01 with unspecified kind, which is the CLR default for
                // DateTime, and even that value is written as is.
                var erstelltDatum = runtimeComplexType.AddProperty("ErstelltDatum", typeof(DateTime), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, valueGenerated: ValueGenerated.Never, sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // ErstelltUser omits nullable: true, so, unlike the other three user columns, it
                // is declared non-nullable. Every saved record therefore needs a creator value of
                // at most four characters.
                var erstelltUser = runtimeComplexType.AddProperty("ErstelltUser", typeof(string), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // GeaendertDatum and GeaendertUser are both nullable, so a record that has never
                // been changed can carry NULL in both.
                var geaendertDatum = runtimeComplexType.AddProperty("GeaendertDatum", typeof(DateTime?), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var geaendertUser = runtimeComplexType.AddProperty("GeaendertUser", typeof(string), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, maxLength: 4, nullable: true);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Geloescht follows the same pattern as Archiviert: a non-nullable bool with
                // sentinel false, paired with a nullable date and a four-character user. The model
                // only stores the flag and declares no query filter here, so rows flagged true are
                // not hidden by this code.
                var geloescht = runtimeComplexType.AddProperty("Geloescht", typeof(bool), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, sentinel: default(bool));
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var geloeschtDatum = runtimeComplexType.AddProperty("GeloeschtDatum", typeof(DateTime?), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var geloeschtUser = runtimeComplexType.AddProperty("GeloeschtUser", typeof(string), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, maxLength: 4, nullable: true);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // V5DbName allows up to 50 characters, and V5ID below is a nullable int. Neither
                // is part of a key or index in this model.
                var v5DbName = runtimeComplexType.AddProperty("V5DbName", typeof(string), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, maxLength: 50, nullable: true);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var v5ID = runtimeComplexType.AddProperty("V5ID", typeof(int?), typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!, nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // The complex type carries the same relational annotations as the entity, mapping
                // its members to QBASE.SchedulerAppointments. If CreateAnnotations changes the
                // entity's schema or table name, these values must change with it so the two
                // mappings agree.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "SchedulerAppointments");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The returned complex property is not used by Create above, but it is available
                // to any caller that needs the property object.
                return runtimeProperty;
            }
        }
    }
}
