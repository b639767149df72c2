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
    [Migration("20260421122902_DossierCloudDokumentNamenMigration")]
    partial class DossierCloudDokumentNamenMigration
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
                        .HasMaxLength(2147483647)
                        .HasColumnType("nvarchar(max)");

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

            modelBuilder.Entity("Priletra.life.data.Model.Teilnehmer.CloudDokumente", b =>
                {
                    b.HasOne("Priletra.life.data.Model.Teilnehmer.Infos.EntryBase", "Hinweis")
                        .WithMany()
                        .HasForeignKey("HinweisID");

                    b.Navigation("Hinweis");
                });
#pragma warning restore 612, 618
        }
    }
}
