using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data;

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
                .HasAnnotation("ProductVersion", "8.0.12")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            modelBuilder.Entity("Priletra.Zeugnis.Models.Entries.Pruefungsergebnis", b =>
                {
                    b.Property<long>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("ID"));

                    b.Property<int>("FolioID")
                        .HasColumnType("int");

                    b.Property<string>("MasterLink")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(50)");

                    b.Property<int>("Note")
                        .HasColumnType("int");

                    b.Property<int>("NoteExtern")
                        .HasColumnType("int");

                    b.Property<double>("Punkte")
                        .HasColumnType("float");

                    b.Property<string>("Sonstiges")
                        .HasColumnType("nvarchar(max)");

                    b.Property<long>("TeilnahmeverlaufID")
                        .HasColumnType("bigint");

                    b.Property<long>("ZeugnisID")
                        .HasColumnType("bigint");

                    b.HasKey("ID");

                    b.ToTable("Pruefungsergebnisse");
                });

            modelBuilder.Entity("Priletra.Zeugnis.Models.Entries.ZeugnisEintrag", b =>
                {
                    b.Property<long>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("ID"));

                    b.Property<long>("FachID")
                        .HasColumnType("bigint");

                    b.Property<string>("MasterLink")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(50)");

                    b.Property<int>("Note")
                        .HasColumnType("int");

                    b.Property<int>("NoteExtern")
                        .HasColumnType("int");

                    b.Property<long>("ZeugnisID")
                        .HasColumnType("bigint");

                    b.HasKey("ID");

                    b.ToTable("ZeugnisseEintraege");
                });
#pragma warning restore 612, 618
        }
    }
}
