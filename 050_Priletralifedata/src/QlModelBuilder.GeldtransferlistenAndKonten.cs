/*
 * Declares the Entity Framework Core table mappings for eight entity types, each placed in the
 * schema named by QcashSchemaName. Each method only records configuration on the EntityTypeBuilder
 * it is given: key generation, column lengths, required columns and one-to-many links. The mapped
 * types form chains of dependency: profiles belong to a Mandant and own fields, and fields are
 * referenced by both column settings and stored values. Accounts, BWA headers and cost centres
 * hang off a Wirtschaftsjahr, and BWA entries hang off their BWA header. Because the methods are
 * protected virtual, a subclass can replace any single mapping without touching the others.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Security.Cryptography.X509Certificates;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Metadata;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System.Collections.Concurrent;


namespace Priletra.life.data
    {
	public partial class QlModelBuilder
	{

		protected virtual void MapGeldtransferlistenFelder(EntityTypeBuilder<GeldtransferlistenFelder> config)
		{
			// Turning off the OUTPUT clause makes EF Core's SQL Server provider read back
			// database-generated values such as ID by other SQL after an insert or update.
			// Removing this changes the statements every save of this table issues.
			config.ToTable("GeldtransferlistenFelder", QcashSchemaName, table => table.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			// The database assigns ID on insert, so EF Core sends no value for it and fills it in
			// on the entity after SaveChanges.
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.ProfilID);
			// Under SQL Server conventions a string with HasMaxLength(100) becomes a 100-character
			// column, and IsRequired makes it NOT NULL, so a null heading fails at save time.
			config.Property(t => t.Überschrift).HasMaxLength(100).IsRequired();
			config.Property(t => t.Variablenname).HasMaxLength(20);
			config.Property(t => t.Beschreibung);
			config.Property(t => t.Datentyp);
			config.Property(t => t.Feldtyp);
			config.Property(t => t.Formel);
			config.Property(t => t.AgregatTyp);
			config.Property(t => t.FormatString).HasMaxLength(100);
			config.Property(t => t.Reihenfolge);
			config.Property(t => t.Eigenschaften);
			config.ConfigureTechDatenProperty(true);
			// Links each field to its profile through ProfilID, and the profile's Felder
			// collection is the other end of the same relationship.
			config.HasOne(t => t.Profil).WithMany(t => t.Felder).HasForeignKey(t => t.ProfilID);
		}

		protected virtual void MapGeldtransferlistenProfile(EntityTypeBuilder<GeldtransferlistenProfile> config)
		{
			config.ToTable("GeldtransferlistenProfile", QcashSchemaName, table => table.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.MandantID);
			config.Property(t => t.Art);
			config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
			config.Property(t => t.IstEinnahme);
			config.Property(t => t.Eigenschaften);
			config.ConfigureTechDatenProperty(true);
			// Each profile belongs to one Mandant, which lists all of its profiles in
			// GeldtransferlistenProfile.
			config.HasOne(t => t.Mandant).WithMany(t => t.GeldtransferlistenProfile).HasForeignKey(t => t.MandantID);
		}

		protected virtual void MapGeldtransferlistenSpalteneinstellungen(EntityTypeBuilder<GeldtransferlistenSpalteneinstellungen> config)
		{
			config.ToTable("GeldtransferlistenSpalteneinstellungen", QcashSchemaName, table => table.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.GeldtransferlisteID);
			config.Property(t => t.FeldID);
			config.Property(t => t.Breite);
			config.Property(t => t.Eigenschaften);
			// A column setting points at both a list and a field, so deleting either side is
			// subject to the delete behaviour EF Core derives for these relationships.
			config.HasOne(t => t.Geldtransferliste).WithMany(t => t.Spalteneinstellungen).HasForeignKey(t => t.GeldtransferlisteID);
			config.HasOne(t => t.Feld).WithMany(t => t.Spalteneinstellungen).HasForeignKey(t => t.FeldID);
		}

		protected virtual void MapGeldtransferlistenWerte(EntityTypeBuilder<GeldtransferlistenWerte> config)
		{
			config.ToTable("GeldtransferlistenWerte", QcashSchemaName, table => table.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.BuchungID);
			config.Property(t => t.FeldID);
			config.Property(t => t.WertString);
			// Scale 0 keeps no digits after the decimal point, so a value such as 12.75 cannot be
			// stored as given in this column.
			config.Property(t => t.WertDecimal).HasColumnType("decimal(18,0)");
			config.Property(t => t.WertBoolean);
			config.Property(t => t.WertDate);
			// Each stored value belongs to one Buchung and one field; together they pick out which
			// field of which booking the value fills.
			config.HasOne(t => t.Buchung).WithMany(t => t.Werte).HasForeignKey(t => t.BuchungID);
			config.HasOne(t => t.Feld).WithMany(t => t.Werte).HasForeignKey(t => t.FeldID);
		}

		protected virtual void MapKonten(EntityTypeBuilder<Konten> config)
		{
			config.ToTable("Konten", QcashSchemaName, table => table.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.WirtschaftsjahrID);
			config.Property(t => t.Konto);
			config.Property(t => t.Beschriftung).HasMaxLength(300);
			config.Property(t => t.IndividuelleBeschriftung);
			config.Property(t => t.Zusatzfunktion).HasMaxLength(200);
			config.Property(t => t.Kontoart);
			// Only two characters fit, so a longer key is rejected by the database column on save.
			config.Property(t => t.BUSchluessel).HasMaxLength(2);
			config.Property(t => t.HFTyp);
			config.Property(t => t.Funktion);
			config.Property(t => t.FE);
			config.Property(t => t.Kontenzweck).HasMaxLength(500);
			config.Property(t => t.SteuerartID);
			config.ConfigureTechDatenProperty(true);
			// An account has two parents, a Steuerart and a Wirtschaftsjahr, each exposing a
			// Konten collection.
			config.HasOne(t => t.Steuerart).WithMany(t => t.Konten).HasForeignKey(t => t.SteuerartID);
			config.HasOne(t => t.Wirtschaftsjahr).WithMany(t => t.Konten).HasForeignKey(t => t.WirtschaftsjahrID);
		}

		protected virtual void MapKontenBWA(EntityTypeBuilder<KontenBWA> config)
		{
			config.ToTable("KontenBWA", QcashSchemaName, table => table.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.Bezeichnung).HasMaxLength(500).IsRequired();
			config.Property(t => t.WirtschaftsjahreID);
			config.ConfigureTechDatenProperty(true);
			// The foreign key property here is WirtschaftsjahreID and the navigation is
			// Wirtschaftsjahre, whose collection on the other side is named BWA.
			config.HasOne(t => t.Wirtschaftsjahre).WithMany(t => t.BWA).HasForeignKey(t => t.WirtschaftsjahreID);
		}

		protected virtual void MapKontenBWAEintraege(EntityTypeBuilder<KontenBWAEintraege> config)
		{
			config.ToTable("KontenBWAEintraege", QcashSchemaName, table => table.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.BWAID);
			config.Property(t => t.EintragNr);
			config.Property(t => t.Beschriftung);
			config.Property(t => t.KontoVon);
			config.Property(t => t.KontoBis);
			// SH holds at most one character.
			config.Property(t => t.SH).HasMaxLength(1);
			config.Property(t => t.Funktion);
			config.Property(t => t.EintragVon);
			config.Property(t => t.EintragBis);
			config.ConfigureTechDatenProperty(true);
			config.HasOne(t => t.BWA).WithMany(t => t.Eintraege).HasForeignKey(t => t.BWAID);
		}

		protected virtual void MapKostenstellen(EntityTypeBuilder<Kostenstellen> config)
		{
			config.ToTable("Kostenstellen", QcashSchemaName, table => table.UseSqlOutputClause(false));
			config.HasKey(t => t.ID);
			config.Property(t => t.ID).ValueGeneratedOnAdd();
			config.Property(t => t.WirtschaftsjahrID);
			// KostNr, Bezeichnung and Kurzbezeichnung are all NOT NULL, so a cost centre cannot be
			// saved without all three.
			config.Property(t => t.KostNr).HasMaxLength(10).IsRequired();
			config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
			config.Property(t => t.Kurzbezeichnung).HasMaxLength(50).IsRequired();
			config.Property(t => t.Eigenschaften).HasMaxLength(50);
			config.ConfigureTechDatenProperty(true);
			config.HasOne(t => t.Wirtschaftsjahr).WithMany(t => t.Kostenstellen).HasForeignKey(t => t.WirtschaftsjahrID);
		}
	}
}
