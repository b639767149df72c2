/*
 * Maps two entity types for Entity Framework Core Code First: bank connections and the
 * transactions booked on them. Both methods follow the same path: table name and schema, primary
 * key, scalar columns with length and type limits, value-type complex objects through
 * ComplexPropertyValueType, technical data through ConfigureTechDatenProperty, and finally
 * relationships. Both tables go into the schema from QcashSchemaName, which the methods read from
 * the rest of the partial class. Transactions are linked to their bank connection with cascade
 * delete. The two methods are protected virtual, so a derived builder can replace one mapping and
 * keep the other.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;

using Priletra.life.data.ValueTypeClasses;



using Ql = Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
    /// <summary>Partialklasse mit EntityModel-Konfigurationen für Code First.</summary>
    public partial class QlModelBuilder
    {
        #region Konfigurationen Ql-Entitäten

        /// <summary>
        /// UseSqlOutputClause(false) stops EF Core from reading generated values such as the ID
        /// through an OUTPUT clause on insert and update; SQL Server rejects that clause on tables
        /// that have triggers.
        /// </summary>
        protected virtual void MapBankverbindungen(EntityTypeBuilder<Ql.Bankverbindungen> config)
        {
            // passenden Datenbankschema-Namen setzen
            config.ToTable("Bankverbindungen", QcashSchemaName, tb => tb.UseSqlOutputClause(false));

            // Primary Key setzen
            config.HasKey(t => t.ID);

            // Columns konfigurieren
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // Required with length 100 becomes a NOT NULL column capped at 100 characters, and
            // saving a longer or null value fails.
            config.Property(t => t.Bezeichnung).HasMaxLength(100).IsRequired();
            // FirmaID and PersonID carry no facets, so nullability follows their CLR types; they
            // are the foreign keys for the two relationships at the end of the method.
            config.Property(t => t.FirmaID);
            config.Property(t => t.PersonID);
            config.Property(t => t.NutzungsartID);
            // The entity's own validity gets the name Gültigkeit, while the account's validity
            // below gets KontoGültigkeit, so the two value objects do not share columns in the
            // same table.
            config.ComplexPropertyValueType(t => t.Gültigkeit, "Gültigkeit", false); //Wertetyp-Complex-Object
            config.Property(t => t.IsOnlineKonto);
            config.Property(t => t.LastOnlineSync);
            // decimal(18,2) keeps two decimal places, so a balance of 1234.567 is stored as
            // 1234.57.
            config.Property(t => t.LastSaldo).HasColumnType("decimal(18,2)");
            config.Property(t => t.LastSaldoDate);
            config.Property(t => t.Currency).HasMaxLength(10);
            config.Property(t => t.LastStatementNo);
            config.Property(t => t.LastStatementYear);
            config.Property(t => t.Eigenschaften);
            config.ConfigureTechDatenProperty(true, false);

            // Konfigurationen der complexType-Properties
            config.ComplexProperty(t => t.Konto, b =>
            {
                // The Konto properties are flattened into the Bankverbindungen table; most columns
                // get a Konto prefix, while Bankleitzahl, IBAN, Institut and SWIFT keep short
                // names.
                b.Property(t => t.Ausführungsmodalität).HasColumnName("KontoAusführungsmodalität");
                b.Property(t => t.Bankleitzahl).HasColumnName("Bankleitzahl").HasMaxLength(8);
                b.Property(t => t.Bemerkungen).HasColumnName("KontoBemerkungen");
                b.Property(t => t.GläubigerID).HasColumnName("KontoGläubigerID").HasMaxLength(30);
                b.ComplexPropertyValueType(t => t.Gültigkeit, "KontoGültigkeit");
                // 34 characters is the longest IBAN format.
                b.Property(t => t.IBAN).HasColumnName("IBAN").HasMaxLength(34);
                b.Property(t => t.Inhaber).HasColumnName("Kontoinhaber").HasMaxLength(200);
                b.Property(t => t.Institut).HasColumnName("Institut").HasMaxLength(100);
                b.Property(t => t.Kontoklasse).HasColumnName("KontoKontoklasse");
                b.Property(t => t.Mandatsart).HasColumnName("KontoMandatsart");
                b.Property(t => t.Nummer).HasColumnName("Kontonummer").HasMaxLength(30);
                b.Property(t => t.SepaLastschriftmandat).HasColumnName("KontoSepaLastschriftmandat");
                b.Property(t => t.SepaLastschriftmandatDatum).HasColumnName("KontoSepaLastschriftmandatDatum");
                // 11 characters fits a BIC in either its 8- or 11-character form.
                b.Property(t => t.SWIFT).HasColumnName("SWIFT").HasMaxLength(11);
                // A required complex property means Konto must not be null when the entity is
                // saved.
                b.IsRequired();
            });

            // Relationships konfigurieren
            config.HasOne(t => t.Firma).WithMany(t => t.Bankverbindungen).HasForeignKey(t => t.FirmaID);
            // Neither the Firma nor the Person relationship sets OnDelete, so both keep EF Core's
            // default delete behavior, unlike the cascade on transactions.
            config.HasOne(t => t.Person).WithMany(t => t.Bankverbindungen).HasForeignKey(t => t.PersonID);
        }

        protected virtual void MapBankverbindungenUmsätze(EntityTypeBuilder<Ql.BankverbindungenUmsätze> config)
        {
            // passenden Datenbankschema-Namen setzen
            config.ToTable("BankverbindungenUmsätze", QcashSchemaName, tb => tb.UseSqlOutputClause(false));

            // Primary Key setzen
            config.HasKey(t => t.ID);

            // Columns konfigurieren
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // The foreign key to the owning bank connection is used by the cascade relationship at
            // the end of the method.
            config.Property(t => t.BankverbindungID);
            config.Property(t => t.Auftragsreferenz).HasMaxLength(50).IsRequired();
            config.Property(t => t.Bezugsreferenz).HasMaxLength(50);
            config.Property(t => t.Kontobezeichnung).HasMaxLength(35).IsRequired();
            config.Property(t => t.AuszugsnummerORG).HasMaxLength(9).IsRequired();
            config.Property(t => t.Auszugsnummer);
            config.Property(t => t.Blattnummer);
            config.Property(t => t.Valuta);
            config.Property(t => t.UmsatzIstStorno);
            config.Property(t => t.Buchungsschlüssel).HasMaxLength(4);
            config.Property(t => t.Referenz).HasMaxLength(50);
            config.Property(t => t.Bankreferenz).HasMaxLength(50);
            config.Property(t => t.GeschäftsvorfallCode);
            config.Property(t => t.Buchungstext).HasMaxLength(50);
            config.Property(t => t.Primanotennummer).HasMaxLength(10);
            config.Property(t => t.Verwendungszweck).HasMaxLength(500);
            config.Property(t => t.AuftraggeberBankkennung).HasMaxLength(12);
            config.Property(t => t.AuftraggeberKontonummer).HasMaxLength(50);
            config.Property(t => t.AuftraggeberName).HasMaxLength(200);
            config.Property(t => t.Textschlüsselergänzung).HasMaxLength(3);
            config.Property(t => t.Tageslaufnummer);
            config.Property(t => t.Geprüft);
            // Each balance and amount is a value-type complex object with its own name, so the six
            // values map to separate columns in the same row.
            config.ComplexPropertyValueType(t => t.AktuellerValutensaldo, "AktuellerValutensaldo"); //Wertetyp-Complex-Object
            config.ComplexPropertyValueType(t => t.Anfangssaldo, "Anfangssaldo"); //Wertetyp-Complex-Object
            config.ComplexPropertyValueType(t => t.Schlusssaldo, "Schlusssaldo"); //Wertetyp-Complex-Object
            config.ComplexPropertyValueType(t => t.Umsatz, "Umsatz"); //Wertetyp-Complex-Object
            config.ComplexPropertyValueType(t => t.Ursprungsumsatz, "Ursprungsumsatz"); //Wertetyp-Complex-Object
            config.ComplexPropertyValueType(t => t.ZukünftigerValutensaldo, "ZukünftigerValutensaldo"); //Wertetyp-Complex-Object
            config.Property(t => t.Vermerk).HasMaxLength(100);
            config.Property(t => t.AuszugJahr);
            config.Property(t => t.BelegID);
            config.Property(t => t.CreditorId).HasMaxLength(35);
            config.Property(t => t.EndToEndId).HasMaxLength(35);
            config.Property(t => t.IsDebit);
            config.Property(t => t.IsReversal);
            config.Property(t => t.MandateId).HasMaxLength(35);
            config.Property(t => t.OwnerRef).HasMaxLength(16);
            config.Property(t => t.SupplementaryDetails).HasMaxLength(34);
            config.Property(t => t.UltimateOriginatorName).HasMaxLength(200);
            config.Property(t => t.UltimatePayeePayerName).HasMaxLength(200);
            // The call uses the same arguments as in the Bankverbindungen mapping, so both tables
            // get the same technical data columns.
            config.ConfigureTechDatenProperty(true, false);

            // Relationships konfigurieren
            config.HasOne(t => t.Beleg).WithMany(t => t.BankverbindungenUmsätze).HasForeignKey(t => t.BelegID);
            // Cascade delete means that deleting a Bankverbindung also deletes all of its Umsätze.
            // The Beleg relationship above keeps EF Core's default delete behavior.
            config.HasOne(t => t.Bankverbindung).WithMany(t => t.Umsätze).HasForeignKey(t => t.BankverbindungID).OnDelete(DeleteBehavior.Cascade);
        }

        #endregion

    }
}
