using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    partial class InitialCreate
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "9.0.0")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            modelBuilder.Entity("Priletra.life.data.Model.VitaCheckVorlage", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("ID"));

                    b.Property<DateTime?>("AngelegtAm")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("datetime2");

                    b.Property<string>("AngelegtMit")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(max)");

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

                    b.Property<string>("BearbeitetMit")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(4)");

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
