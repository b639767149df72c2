/*
 * Gives access to one debtor entry of an order. The contact members themselves come from the
 * KontaktToken base class. LoadData first reads the order-debtor link row by its own ID, skipping
 * deleted rows. If it finds one, it hands that row's DebitorID to the base LoadData, and the base
 * fills the contact data. The token adds only the primary flag, and ToString refuses to render the
 * token on its own.
 */
using Raldero.Infrastructure;
using Raldero.Types;
using Raldero.Types.Attributes;
using Priletra.life.data;
using Priletra.life.FileAccess.FileAccess;
using Priletra.life.data.EntityClasses;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Tokens.TokenTypes;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Debitor (Auftrag)", "Auftrag-Debitoren", "Auftrag-Debitor")]
    [Description("Hiermit können Sie Debitordaten zum Auftrag abrufen.")]
    public class AuftragDebitorToken : KontaktToken
    {
        /// <summary>
        /// Link row between order and debtor; stays null until LoadData finds a matching
        /// non-deleted row, and IstPrimär then wraps null.
        /// </summary>
        AuftraegeDebitoren Debitor = null!;



        public AuftragDebitorToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }


        /// <summary>
        /// Only records the link row's ID; no data is present until LoadData runs with that key.
        /// </summary>
        public AuftragDebitorToken(Tokenizer tokenizer, int DebitorId) : this(tokenizer)
        {
            // wird aus der liste heraus aufgerufen, um aus einem überliegenend geladenen Auftrag den Debitor-Token zu erzeugen

            this.PrimaryKey = DebitorId;
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "Debitor";

        [DontShowInReport]
        public override bool IsRootToken        => false;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        public override bool SupportsLoadData => false;


        [Description("Gibt an, ob es sich um den primären Debitor zum Auftrag handelt (i.d.R. der Hauptauftraggeber).")]
        public BoolToken IstPrimär => new BoolToken(Debitor?.IstPrimaer);


        public async override Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;

            await using QlDataContext db = Tokenizer.NewDataContext();
            {
                // The key must be a boxed int, since the unboxing cast throws for any other type.
                Debitor = await db.Set<AuftraegeDebitoren>().AsNoTracking().SingleOrDefaultAsync(x => x.ID == (int)PrimaryKey && !x.TechDaten.Geloescht);

                // With no link row found, the base contact data stays unloaded, so inherited
                // members have nothing to show.
                if (Debitor is not null)
                {
                    await base.LoadData(Debitor.DebitorID);
                }
            }
        }

        #region Token-Members

        #endregion

        public override string ToString()
        {
            if (this.Tokenizer?.SuppressExceptions ?? false)
            {
                return null!;
            }

            // The token has no text of its own, so it must be used with a member such as
            // .Anzeigename; with exceptions suppressed it returns null instead.
            throw new ArgumentException("Der Debitor-Platzhalter muss erweitert werden, z.B. mit .Anzeigename.");
        }
    }
}
