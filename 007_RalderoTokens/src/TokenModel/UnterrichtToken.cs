/*
 * Presents one Unterrichte record to reports through EntityTokenBase, which holds it as Entry. The
 * entry is either handed to a constructor or fetched by LoadData, which reads it by ID together
 * with its non-deleted contents and each content's Kompetenz. Properties wrap its fields in tokens
 * and yield null-valued tokens when Entry is null. ToString refuses to render unless exceptions
 * are suppressed.
 */
using Microsoft.EntityFrameworkCore;
using QL.Way.Client.Apps.LifeWay.ReportParser.Micro.Logic;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Persistence;
using Raldero.Types.Attributes;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Unterricht", "Unterrichte"), Description("Hiermit können Daten zu durchgeführten Unterrichten abgerufen werden.")]
    public class UnterrichtToken : EntityTokenBase<Unterrichte>
    {
        public UnterrichtToken()
        {
            
        }

        public UnterrichtToken(Tokenizer? tokenizer) : base(tokenizer, null)
        {
        }

        public UnterrichtToken(Tokenizer? tokenizer, Unterrichte? DbEntry) : base(tokenizer, DbEntry)
        {
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "Unterrichte";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }
        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        [Description("Beinhaltet einen Namen für den Unterricht.")]
        public TextToken Bezeichnung => new TextToken(Entry?.Bezeichnung);

        [Description("Gibt den Zeitraum für den Unterricht an.")]
        public ZeitraumToken Zeitraum => new ZeitraumToken(Entry?.Zeitraum, "d");

        [Description("Die Bemerkungen, die zum Unterricht erfasst wurden..")]
        public TextToken Bemerkungen => new TextToken(Entry?.Bemerkungen);


        [Description("Die interne Id für diesen Unterricht."), DirectoryVisibility(false)]
        public override ZahlToken<int> Id => new ZahlToken<int>(Entry?.ID);

        [Description("Die einzelnen Inhalte des Unterrichts.")]
        public ListToken<UnterrichteInhaltToken> Inhalte => new ListToken<UnterrichteInhaltToken>(Tokenizer, Entry?.Inhalte.Select(x => new UnterrichteInhaltToken(Tokenizer, x)).ToArray());

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung."), DirectoryVisibility(false)]
        public override TechDatenToken DsInfo => new TechDatenToken(Entry?.TechDaten);

        public override async Task LoadData(object PrimaryKey)
        {
            // Stored before querying; a fresh context is then opened and disposed when the method
            // returns.
            this.PrimaryKey = PrimaryKey;
            await using var db = Tokenizer.NewDataContext();

            // SingleAsync throws when no record matches, and (int)PrimaryKey throws unless the key
            // is a boxed int.
            Entry = await db.Unterrichte.OfType<Unterrichte>()
                .Include(x => x.Inhalte.Where(a => !a.TechDaten.Geloescht))
                    .ThenInclude(a => a.Kompetenz)
                .SingleAsync(x => x.ID == (int)PrimaryKey);
        }

        public override string? ToString()
        {
            // A null Tokenizer also takes the throwing branch, since null == true is false.
            if (Tokenizer?.SuppressExceptions == true)
                return null;
            else
                throw new ArgumentException("Der Feinziel-Platzhalter muss erweitert werden, z.B. mit .Ziel.");
        }
    }
}
