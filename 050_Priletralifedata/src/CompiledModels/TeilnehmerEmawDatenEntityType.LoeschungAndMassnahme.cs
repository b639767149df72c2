/*
 * Describes two complex properties of the TeilnehmerEmawDaten entity to Entity Framework Core's
 * runtime model: LöschungAusEmaw, of type Ereignis, and Massnahme, of type MassnahmeTyp. Each
 * Create method adds the complex property to the type it is given, fills its complex type with
 * scalar properties and mappings, and returns the new property. Every member column is prefixed
 * with the property name and lands in the owner's table TeilnehmerEmawDaten in schema EMAW, so
 * both values are stored inline in the entity's row. MassnahmeComplexProperty.Create also hands
 * its complex type to MassnahmenummerComplexProperty.Create, which adds one more level of nesting.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
	public partial class TeilnehmerEmawDatenEntityType
	{
		/// <summary>
		/// Holds the model-building step for the LöschungAusEmaw property, whose value is stored in
		/// three columns of the owner's row.
		/// </summary>
		public static class LöschungAusEmawComplexProperty
		{
			/// <summary>
			/// Expects the runtime entity type of TeilnehmerEmawDaten, because the reflection
			/// lookups below read members of that class, and returns the complex property after its
			/// type is fully populated.
			/// </summary>
			public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
			{
				// The type name joins the owner's property path and the CLR type after '#', so
				// this use of Ereignis gets its own complex type with its own column names.
				// DeclaredOnly means the property and the auto-property backing field must be
				// declared on TeilnehmerEmawDaten itself; after a rename or a move to a base
				// class, the lookup finds nothing. nullable: false makes the complex value itself
				// required. Snapshot tracking detects changes by comparing against saved original
				// values. propertyCount 3 matches Datum, Erledigt and ID below.
				var runtimeComplexProperty = ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)declaringType).AddComplexProperty("LöschungAusEmaw", typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis), "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.LöschungAusEmaw#Ereignis", typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis), propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("LöschungAusEmaw", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<LöschungAusEmaw>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: false, collection: false, changeTrackingStrategy: ChangeTrackingStrategy.Snapshot, indexerPropertyInfo: null, propertyBag: false, discriminatorProperty: null, discriminatorValue: null, propertyCount: 3, complexPropertyCount: 0);
				// Later AddProperty calls and annotations target this complex type, not the entity
				// type.
				var priletra_life_data_ValueTypeClasses_Ereignis = runtimeComplexProperty.ComplexType;
				// PreferField makes EF read and write _datum directly rather than going through
				// the Datum accessors, so logic in those accessors is bypassed when values are
				// loaded.
				var datum = ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)priletra_life_data_ValueTypeClasses_Ereignis).AddProperty("Datum", typeof(global::System.Nullable<global::System.DateTime>), propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
				// The prefix keeps this column apart from columns of any other Ereignis value
				// stored in the same table.
				datum.AddAnnotation("Relational:ColumnName", (object)"LöschungAusEmawDatum");
				// None means the database generates no value for the column; it is written exactly
				// as set.
				datum.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
				// Erledigt is a non-nullable bool. The sentinel false is the value EF treats as
				// unset, which is also the CLR default.
				var erledigt = ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)priletra_life_data_ValueTypeClasses_Ereignis).AddProperty("Erledigt", typeof(bool), propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, sentinel: false);
				erledigt.AddAnnotation("Relational:ColumnName", (object)"LöschungAusEmawErledigt");
				erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
				// ID has no fieldInfo, so EF reaches it only through the public ID property. That
				// property therefore needs accessors EF can use.
				var id = ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)priletra_life_data_ValueTypeClasses_Ereignis).AddProperty("ID", typeof(global::System.Nullable<global::System.Guid>), propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true);
				id.AddAnnotation("Relational:ColumnName", (object)"LöschungAusEmawID");
				id.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
				// These null entries, together with the ones below, map the complex type only to a
				// table: no function, raw SQL query or view.
				priletra_life_data_ValueTypeClasses_Ereignis.AddAnnotation("Relational:FunctionName", (object)null);
				priletra_life_data_ValueTypeClasses_Ereignis.AddAnnotation("Relational:Schema", (object)"EMAW");
				priletra_life_data_ValueTypeClasses_Ereignis.AddAnnotation("Relational:SqlQuery", (object)null);
				// The same table as the owning entity, so the three columns are part of each
				// TeilnehmerEmawDaten row rather than a separate table.
				priletra_life_data_ValueTypeClasses_Ereignis.AddAnnotation("Relational:TableName", (object)"TeilnehmerEmawDaten");
				priletra_life_data_ValueTypeClasses_Ereignis.AddAnnotation("Relational:ViewName", (object)null);
				priletra_life_data_ValueTypeClasses_Ereignis.AddAnnotation("Relational:ViewSchema", (object)null);
				return runtimeComplexProperty;
			}
		}
		public static partial class MassnahmeComplexProperty
		{
			/// <summary>
			/// Builds the Massnahme property in the same way as LöschungAusEmaw, with five scalar
			/// members and one nested complex property.
			/// </summary>
			public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
			{
				// The counts match the calls below: Bezeichnung, CoSachID, LosLfdNr, LosNr and
				// VergabeNr make 5, and the MassnahmenummerComplexProperty call makes 1. Like
				// LöschungAusEmaw, the complex value is required while each of its members may be
				// null.
				var runtimeComplexProperty = ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)declaringType).AddComplexProperty("Massnahme", typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp), "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.Massnahme#MassnahmeTyp", typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp), propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("Massnahme", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<Massnahme>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: false, collection: false, changeTrackingStrategy: ChangeTrackingStrategy.Snapshot, indexerPropertyInfo: null, propertyBag: false, discriminatorProperty: null, discriminatorValue: null, propertyCount: 5, complexPropertyCount: 1);
				// Both the scalar properties and the nested complex property are attached to this
				// complex type.
				var priletra_life_data_ValueTypeClasses_MassnahmeTyp = runtimeComplexProperty.ComplexType;
				// maxLength 64 sets the length EF uses for the column type and its validation of
				// Bezeichnung.
				var bezeichnung = ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)priletra_life_data_ValueTypeClasses_MassnahmeTyp).AddProperty("Bezeichnung", typeof(string), propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetField("_bezeichnung", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, maxLength: 64);
				bezeichnung.AddAnnotation("Relational:ColumnName", (object)"MassnahmeBezeichnung");
				bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
				// A nullable Guid, mapped through the _coSachID field to MassnahmeCoSachID.
				var coSachID = ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)priletra_life_data_ValueTypeClasses_MassnahmeTyp).AddProperty("CoSachID", typeof(global::System.Nullable<global::System.Guid>), propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetProperty("CoSachID", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetField("_coSachID", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
				coSachID.AddAnnotation("Relational:ColumnName", (object)"MassnahmeCoSachID");
				coSachID.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
				// Both LosLfdNr and LosNr are nullable ints, each read through its own backing
				// field.
				var losLfdNr = ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)priletra_life_data_ValueTypeClasses_MassnahmeTyp).AddProperty("LosLfdNr", typeof(global::System.Nullable<int>), propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetProperty("LosLfdNr", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetField("_losLfdNr", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
				losLfdNr.AddAnnotation("Relational:ColumnName", (object)"MassnahmeLosLfdNr");
				losLfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
				var losNr = ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)priletra_life_data_ValueTypeClasses_MassnahmeTyp).AddProperty("LosNr", typeof(global::System.Nullable<int>), propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetProperty("LosNr", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetField("_losNr", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
				losNr.AddAnnotation("Relational:ColumnName", (object)"MassnahmeLosNr");
				losNr.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
				// VergabeNr is limited to 30 characters, shorter than Bezeichnung's 64.
				var vergabeNr = ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeTypeBase)priletra_life_data_ValueTypeClasses_MassnahmeTyp).AddProperty("VergabeNr", typeof(string), propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetProperty("VergabeNr", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetField("_vergabeNr", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, maxLength: 30);
				vergabeNr.AddAnnotation("Relational:ColumnName", (object)"MassnahmeVergabeNr");
				vergabeNr.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
				// Passes the MassnahmeTyp complex type, not the entity type, so the nested
				// property belongs inside Massnahme. It runs before the table annotations below
				// and accounts for complexPropertyCount 1.
				global::Priletra.life.data.CompiledModels.TeilnehmerEmawDatenEntityType.MassnahmeComplexProperty.MassnahmenummerComplexProperty.Create(priletra_life_data_ValueTypeClasses_MassnahmeTyp);
				// These mapping entries repeat the LöschungAusEmaw pattern: schema EMAW, table
				// TeilnehmerEmawDaten, and no function, query or view.
				priletra_life_data_ValueTypeClasses_MassnahmeTyp.AddAnnotation("Relational:FunctionName", (object)null);
				priletra_life_data_ValueTypeClasses_MassnahmeTyp.AddAnnotation("Relational:Schema", (object)"EMAW");
				priletra_life_data_ValueTypeClasses_MassnahmeTyp.AddAnnotation("Relational:SqlQuery", (object)null);
				priletra_life_data_ValueTypeClasses_MassnahmeTyp.AddAnnotation("Relational:TableName", (object)"TeilnehmerEmawDaten");
				priletra_life_data_ValueTypeClasses_MassnahmeTyp.AddAnnotation("Relational:ViewName", (object)null);
				priletra_life_data_ValueTypeClasses_MassnahmeTyp.AddAnnotation("Relational:ViewSchema", (object)null);
				// The caller receives the property with its columns and nested complex type
				// already attached.
				return runtimeComplexProperty;
			}
		}
	}
}
