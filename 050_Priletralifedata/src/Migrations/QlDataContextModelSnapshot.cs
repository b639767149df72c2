/*
 * Records the model shape for QlDataContext, which EF Core compares with the model in code when a
 * new migration is added to work out what changed. BuildModel sets model-wide annotations and
 * makes SQL Server identity the default key strategy. It then declares the VitaCheckVorlage entity
 * with each property's column type, required flag and value generation, naming every property by
 * string.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    partial class QlDataContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // 128 is SQL Server's limit on identifier length, so EF shortens any key, index or
            // constraint name it derives that would be longer.
            modelBuilder
                .HasAnnotation("ProductVersion", "9.0.0")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes IDENTITY the default value generation for integer keys in the whole model; the
            // call on ID below sets it for that property directly.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            modelBuilder.Entity("Priletra.life.data.Model.VitaCheckVorlage", b =>
                {
                    // ValueGeneratedOnAdd tells EF to leave ID out of INSERT statements and read
                    // back the value the database assigns after SaveChanges.
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("ID"));

                    // With IsRequired, this DateTime? maps to a NOT NULL column even though the
                    // CLR type allows null.
                    b.Property<DateTime?>("AngelegtAm")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("datetime2");

                    // nvarchar(max) puts no length limit on this required string, unlike the
                    // nvarchar(4) text columns below.
                    b.Property<string>("AngelegtMit")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(max)");

                    // Each bool property maps to a NOT NULL bit column, stored as 1 for true and 0
                    // for false.
                    b.Property<bool>("Aktiv")
                        .IsRequired()
                        .HasColumnType("bit");

                    b.Property<bool>("AntwortOptionenListe")
                        .IsRequired()
                        .HasColumnType("bit");

                    b.Property<DateTime?>("BearbeitetAm")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("datetime2");

                    // nvarchar(4) caps the value at four characters, so saving "ABCDE" fails at
                    // the database.
                    b.Property<string>("BearbeitetMit")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(4)");

                    // Code has no generated value, so it must be set before saving.
                    b.Property<string>("Code")
                        .IsRequired()
                        .HasColumnType("nvarchar(4)");

                    b.Property<DateTime?>("ErstelltAm")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("datetime2");

                    b.Property<string>("ErstelltMit")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(4)");

                    b.Property<string>("Fachbereich")
                        .IsRequired()
                        .HasColumnType("nvarchar(4)");

                    b.Property<bool>("Hinweisfeld")
                        .IsRequired()
                        .HasColumnType("bit");

                    b.Property<bool>("Intervallcheck")
                        .IsRequired()
                        .HasColumnType("bit");

                    b.Property<bool>("Kundeneigen")
                        .IsRequired()
                        .HasColumnType("bit");

                    b.Property<bool>("Locked")
                        .IsRequired()
                        .HasColumnType("bit");

                    b.Property<bool>("Meldung")
                        .IsRequired()
                        .HasColumnType("bit");

                    b.Property<bool>("Schulung")
                        .IsRequired()
                        .HasColumnType("bit");

                    b.Property<bool>("Veraendert")
                        .IsRequired()
                        .HasColumnType("bit");

                    b.Property<int>("Versionsnummer")
                        .IsRequired()
                        .HasColumnType("int");

                    b.Property<bool>("WiederholungFolgetag")
                        .IsRequired()
                        .HasColumnType("bit");
                });
#pragma warning restore 612, 618
        }
    }
}
