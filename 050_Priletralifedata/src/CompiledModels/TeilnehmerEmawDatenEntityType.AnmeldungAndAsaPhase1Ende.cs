/*
 * Adds three complex properties to the runtime EF Core model of the TeilnehmerEmawDaten entity.
 * Each one holds an Ereignis value made of a nullable date, a bool flag and a nullable GUID. Each
 * nested class has a single Create method. It takes the entity type that is already built, adds
 * the complex property, then adds the three scalar properties to that property's complex type and
 * maps them to columns of the EMAW.TeilnehmerEmawDaten table. The three methods differ only in the
 * property they bind and the column prefix, and they share no state apart from the entity type
 * passed in.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using A=Priletra.life.data.ValueTypeClasses;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.CompiledModels
{
	public partial class TeilnehmerEmawDatenEntityType
	{
		/// <summary>
		/// Runtime property factory
		/// </summary>
		public static class AnmeldungComplexProperty
		{
			#pragma warning disable 1591

			/// <summary>
			/// Returns the complex property after it and its three scalar properties have been
			/// attached to declaringType, so the returned object is already part of that entity
			/// type's metadata.
			/// </summary>
			public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
			{
				// The CLR type and the complex type are both Ereignis. The name string adds the
				// owner path before #Ereignis, so each Ereignis use on this entity gets its own
				// complex type. PreferField makes EF read and write the auto-property backing
				// field of Anmeldung instead of its accessors. DeclaredOnly limits both lookups to
				// members declared on TeilnehmerEmawDaten itself, and a lookup that finds nothing
				// yields null. propertyCount 3 matches the three AddProperty calls below.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty complexProperty = declaringType.AddComplexProperty(
					"Anmeldung",
					typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
					"Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.Anmeldung#Ereignis",
					typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
					propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("Anmeldung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<Anmeldung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					propertyCount: 3);

				// The scalar properties are added to this complex type, not to declaringType, so
				// they are reached only through the Anmeldung value.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexType complexType = complexProperty.ComplexType;

				// Datum is stored through the private _datum field. A null sentinel marks null as
				// the unset value, which fits nullable: true.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty datum = complexType.AddProperty(
					"Datum",
					typeof(System.Nullable<System.DateTime>),
					propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					nullable: true,
					sentinel: null);
				// Prefixing the column with the property name keeps this Datum apart from the
				// Datum columns of AnmeldungKontakt and AsaPhase1Ende in the same table. For
				// example, Anmeldung.Datum is stored in AnmeldungDatum.
				datum.AddAnnotation("Relational:ColumnName", "AnmeldungDatum");
				// Strategy None means the SQL Server provider treats this column as neither
				// identity nor sequence generated, so its value always comes from the object.
				datum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

				// Erledigt is a non-nullable bool, so its column is required. Its sentinel, false,
				// equals the CLR default, so EF cannot tell an unset flag from one set to false.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty erledigt = complexType.AddProperty(
					"Erledigt",
					typeof(bool),
					propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					sentinel: false);
				// Changing this string changes which column the flag is read from and written to,
				// with no change in the Ereignis class.
				erledigt.AddAnnotation("Relational:ColumnName", "AnmeldungErledigt");
				erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

				// ID passes fieldInfo null. Unlike Datum and Erledigt, it has no backing field to
				// prefer, so EF goes through the ID property accessors.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty id = complexType.AddProperty(
					"ID",
					typeof(System.Nullable<System.Guid>),
					propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: null,
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					nullable: true,
					sentinel: null);
				// The property is nullable, so a null Guid is stored as NULL in AnmeldungID.
				id.AddAnnotation("Relational:ColumnName", "AnmeldungID");
				id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

				// These annotations place the complex type in EMAW.TeilnehmerEmawDaten, with no
				// function, raw SQL query or view mapping. Because the table name matches the
				// owning entity's table, the three columns sit in the owner's row.
				complexType.AddAnnotation("Relational:FunctionName", null);
				complexType.AddAnnotation("Relational:Schema", "EMAW");
				complexType.AddAnnotation("Relational:SqlQuery", null);
				complexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
				complexType.AddAnnotation("Relational:ViewName", null);
				complexType.AddAnnotation("Relational:ViewSchema", null);

				// The property is returned only after all of its scalar properties and annotations
				// are in place.
				return complexProperty;
			}

			#pragma warning restore 1591
		}
		/// <summary>
		/// Runtime property factory
		/// </summary>
		public static class AnmeldungKontaktComplexProperty
		{
			#pragma warning disable 1591

			/// <summary>
			/// Has the same shape as AnmeldungComplexProperty.Create, but is bound to the
			/// AnmeldungKontakt property and its backing field, and its columns are prefixed with
			/// AnmeldungKontakt.
			/// </summary>
			public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
			{
				// The complex type name ends in AnmeldungKontakt#Ereignis, so this value gets
				// metadata separate from Anmeldung even though both use the Ereignis CLR type.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty complexProperty = declaringType.AddComplexProperty(
					"AnmeldungKontakt",
					typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
					"Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.AnmeldungKontakt#Ereignis",
					typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
					propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("AnmeldungKontakt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<AnmeldungKontakt>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					propertyCount: 3);

				// Properties added here belong only to the AnmeldungKontakt complex type.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexType complexType = complexProperty.ComplexType;

				Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty datum = complexType.AddProperty(
					"Datum",
					typeof(System.Nullable<System.DateTime>),
					propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					nullable: true,
					sentinel: null);
				// AnmeldungKontakt.Datum is stored in AnmeldungKontaktDatum. Anmeldung is a prefix
				// of AnmeldungKontakt, so the column names of the two properties differ only by
				// Kontakt, and that difference has to be kept.
				datum.AddAnnotation("Relational:ColumnName", "AnmeldungKontaktDatum");
				datum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

				// Same required bool with a false sentinel as in the Anmeldung mapping.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty erledigt = complexType.AddProperty(
					"Erledigt",
					typeof(bool),
					propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					sentinel: false);
				// Stored in AnmeldungKontaktErledigt, apart from AnmeldungErledigt.
				erledigt.AddAnnotation("Relational:ColumnName", "AnmeldungKontaktErledigt");
				erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

				// No backing field here either, so EF uses the ID accessors.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty id = complexType.AddProperty(
					"ID",
					typeof(System.Nullable<System.Guid>),
					propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: null,
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					nullable: true,
					sentinel: null);
				// Stored in AnmeldungKontaktID; null is stored as NULL.
				id.AddAnnotation("Relational:ColumnName", "AnmeldungKontaktID");
				id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

				complexType.AddAnnotation("Relational:FunctionName", null);
				// Same schema and table as the other two complex types, so all three Ereignis
				// values are stored side by side as nine columns of one row.
				complexType.AddAnnotation("Relational:Schema", "EMAW");
				complexType.AddAnnotation("Relational:SqlQuery", null);
				complexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
				complexType.AddAnnotation("Relational:ViewName", null);
				complexType.AddAnnotation("Relational:ViewSchema", null);

				// Returns the fully configured AnmeldungKontakt complex property.
				return complexProperty;
			}

			#pragma warning restore 1591
		}
		/// <summary>
		/// Runtime property factory
		/// </summary>
		public static class AsaPhase1EndeComplexProperty
		{
			#pragma warning disable 1591

			/// <summary>
			/// The third factory, bound to AsaPhase1Ende, repeats the Ereignis mapping with the
			/// AsaPhase1Ende column prefix.
			/// </summary>
			public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
			{
				// Uses the AsaPhase1Ende#Ereignis complex type name and the AsaPhase1Ende backing
				// field, with field access preferred as in the other two factories.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty complexProperty = declaringType.AddComplexProperty(
					"AsaPhase1Ende",
					typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
					"Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.AsaPhase1Ende#Ereignis",
					typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
					propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("AsaPhase1Ende", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<AsaPhase1Ende>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					propertyCount: 3);

				Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexType complexType = complexProperty.ComplexType;

				// Nullable date with a null sentinel, read and written through _datum.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty datum = complexType.AddProperty(
					"Datum",
					typeof(System.Nullable<System.DateTime>),
					propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					nullable: true,
					sentinel: null);
				// AsaPhase1Ende.Datum is stored in AsaPhase1EndeDatum.
				datum.AddAnnotation("Relational:ColumnName", "AsaPhase1EndeDatum");
				datum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

				// Required bool whose false sentinel equals its default.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty erledigt = complexType.AddProperty(
					"Erledigt",
					typeof(bool),
					propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					sentinel: false);
				// Stored in AsaPhase1EndeErledigt.
				erledigt.AddAnnotation("Relational:ColumnName", "AsaPhase1EndeErledigt");
				erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

				// With fieldInfo null, this ID is accessed through its property.
				Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty id = complexType.AddProperty(
					"ID",
					typeof(System.Nullable<System.Guid>),
					propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
					fieldInfo: null,
					propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
					nullable: true,
					sentinel: null);
				// Stored in AsaPhase1EndeID; null is stored as NULL.
				id.AddAnnotation("Relational:ColumnName", "AsaPhase1EndeID");
				id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

				complexType.AddAnnotation("Relational:FunctionName", null);
				// Keeps this complex type in the EMAW schema, on the same table as the owning
				// entity.
				complexType.AddAnnotation("Relational:Schema", "EMAW");
				complexType.AddAnnotation("Relational:SqlQuery", null);
				complexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
				complexType.AddAnnotation("Relational:ViewName", null);
				complexType.AddAnnotation("Relational:ViewSchema", null);

				// Returns the AsaPhase1Ende complex property with its three columns mapped.
				return complexProperty;
			}

			#pragma warning restore 1591
		}
	}
}
