using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        private static void ConfigureTeilnahmeverlaufConstraints(CreateTableBuilder<TeilnahmeverlaufColumns> table)
        {
            table.PrimaryKey("PK_Teilnahmeverlauf", x => x.ID);
            table.ForeignKey(
                name: "FK_Teilnahmeverlauf_AuftraegeDebitoren_DebitorID",
                column: x => x.DebitorID,
                principalSchema: "QCASH",
                principalTable: "AuftraegeDebitoren",
                principalColumn: "ID",
                onDelete: ReferentialAction.NoAction);
            table.ForeignKey(
                name: "FK_Teilnahmeverlauf_Auftraege_AuftragID",
                column: x => x.AuftragID,
                principalSchema: "QBASE",
                principalTable: "Auftraege",
                principalColumn: "ID",
                onDelete: ReferentialAction.NoAction);
            table.ForeignKey(
                name: "FK_Teilnahmeverlauf_FirmenBase_FirmaID",
                column: x => x.FirmaID,
                principalSchema: "QBASE",
                principalTable: "FirmenBase",
                principalColumn: "ID",
                onDelete: ReferentialAction.NoAction);
            table.ForeignKey(
                name: "FK_Teilnahmeverlauf_KontakteAnsprechpartner_BetreuungKontaktAnsprechpartnerID",
                column: x => x.BetreuungKontaktAnsprechpartnerID,
                principalSchema: "QBASE",
                principalTable: "KontakteAnsprechpartner",
                principalColumn: "ID",
                onDelete: ReferentialAction.NoAction);
            table.ForeignKey(
                name: "FK_Teilnahmeverlauf_KontakteAnsprechpartner_DebitorAnsprechpartnerID",
                column: x => x.DebitorAnsprechpartnerID,
                principalSchema: "QBASE",
                principalTable: "KontakteAnsprechpartner",
                principalColumn: "ID",
                onDelete: ReferentialAction.NoAction);
            table.ForeignKey(
                name: "FK_Teilnahmeverlauf_Kontakte_BetreuungKontaktID",
                column: x => x.BetreuungKontaktID,
                principalSchema: "QBASE",
                principalTable: "Kontakte",
                principalColumn: "ID",
                onDelete: ReferentialAction.NoAction);
            table.ForeignKey(
                name: "FK_Teilnahmeverlauf_MandantenMitarbeiter_BetreuerID",
                column: x => x.BetreuerID,
                principalSchema: "QBASE",
                principalTable: "MandantenMitarbeiter",
                principalColumn: "ID",
                onDelete: ReferentialAction.NoAction);
            table.ForeignKey(
                name: "FK_Teilnahmeverlauf_PersonenBase_TeilnehmerID",
                column: x => x.TeilnehmerID,
                principalSchema: "QBASE",
                principalTable: "PersonenBase",
                principalColumn: "ID",
                onDelete: ReferentialAction.NoAction);
            table.ForeignKey(
                name: "FK_Teilnahmeverlauf_Teilnahmeverlauf_AktuellID",
                column: x => x.AktuellID,
                principalSchema: "QBASE",
                principalTable: "Teilnahmeverlauf",
                principalColumn: "ID",
                onDelete: ReferentialAction.NoAction);
        }
    }
}
