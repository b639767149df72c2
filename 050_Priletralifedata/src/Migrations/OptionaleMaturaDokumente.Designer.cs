using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.Model.Teilnehmer;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20260418194452_OptionaleMaturaDokumente")]
    partial class OptionaleMaturaDokumente
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "10.0.7")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            modelBuilder.Entity("Priletra.life.data.Model.Teilnehmer.CloudDokumente", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<DateTime>("ChangeDateTime")
                        .HasColumnType("datetime2");

                    b.Property<int>("CloudID")
                        .HasColumnType("int");

                    b.Property<int>("CloudTyp")
                        .HasColumnType("int");

                    b.Property<DateTime>("CreationDateTime")
                        .HasColumnType("datetime2");

                    b.Property<string>("DokumentID")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    b.Property<string>("DokumentType")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    b.Property<long?>("HinweisID")
                        .HasColumnType("bigint");

                    b.Property<int>("NotAfter")
                        .HasColumnType("int");

                    b.Property<int>("SignLimit")
                        .HasColumnType("int");

                    b.HasKey("Id");

                    b.HasIndex("HinweisID");

                    b.ToTable("CloudDokumente");
                });

            modelBuilder.Entity("Priletra.life.data.Model.Teilnehmer.Berufsdaten.BerufsdatenWerdegang", b =>
                {
                    b.Property<long>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    b.Property<int?>("AnsprechpartnerBetriebID");

                    b.Property<int?>("BerufsdatenTeilnehmerID");

                    b.Property<int?>("BetriebID");

                    b.Property<string>("Beruf")
                        .HasMaxLength(2147483647)
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Hinweise")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    b.Property<int?>("Vergleich")
                        .HasColumnType("int");

                    b.HasKey("ID");

                    b.HasIndex("AnsprechpartnerBetriebID");

                    b.HasIndex("BerufsdatenTeilnehmerID");

                    b.HasIndex("BetriebID");

                    b.ToTable("BerufsdatenWerdegang");
                });

            modelBuilder.Entity("Priletra.life.data.Model.Teilnehmer.Gesundheitsdaten.MedDatDiagnosen", b =>
                {
                    b.Property<long>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    b.Property<int?>("Diagnose")
                        .HasColumnType("int");

                    b.Property<string>("Hinweise")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("MedDatTeilnehmerID");

                    b.HasKey("ID");

                    b.HasIndex("MedDatTeilnehmerID");

                    b.ToTable("MedDatDiagnosen");
                });

            modelBuilder.Entity("Priletra.life.data.Model.Teilnehmer.CloudDokumente", b =>
                {
                    b.HasOne("Priletra.life.data.Model.Teilnehmer.Infos.EntryBase", "Hinweis")
                        .WithMany()
                        .HasForeignKey("HinweisID");

                    b.Navigation("Hinweis");
                });

            modelBuilder.Entity("Priletra.life.data.Model.Teilnehmer.Berufsdaten.BerufsdatenWerdegang", b =>
                {
                    b.HasOne("Priletra.life.data.Model.Teilnehmer.Berufsdaten.Berufsdaten", "Berufsdaten")
                        .WithMany("Werdegang")
                        .HasForeignKey("BerufsdatenTeilnehmerID");

                    b.HasOne("Priletra.life.data.Model.Kontakte.Infos.KontaktAnsprechpartner", "Ansprechpartner")
                        .WithMany()
                        .HasForeignKey("AnsprechpartnerBetriebID");

                    b.HasOne("Priletra.life.data.Model.Kontakte.Kontakt", "Kontakt")
                        .WithMany()
                        .HasForeignKey("BetriebID");

                    b.Navigation("Ansprechpartner");

                    b.Navigation("Berufsdaten");

                    b.Navigation("Kontakt");
                });

            modelBuilder.Entity("Priletra.life.data.Model.Teilnehmer.Gesundheitsdaten.MedDatDiagnosen", b =>
                {
                    b.HasOne("Priletra.life.data.Model.Teilnehmer.Infos.EntryBase", "EntryBase")
                        .WithOne("MedDatDiagnosen")
                        .HasForeignKey("Priletra.life.data.Model.Teilnehmer.Gesundheitsdaten.MedDatDiagnosen", "ID");

                    b.HasOne("Priletra.life.data.Model.Teilnehmer.Gesundheitsdaten.MedDat", "MedDat")
                        .WithMany("Diagnosen")
                        .HasForeignKey("MedDatTeilnehmerID");

                    b.Navigation("EntryBase");

                    b.Navigation("MedDat");
                });
#pragma warning restore 612, 618
        }
    }
}
