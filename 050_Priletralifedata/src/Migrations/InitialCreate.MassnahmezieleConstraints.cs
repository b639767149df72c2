/*
 * Declares the Massnahmeziele table's keys during table creation, using one column as both primary
 * and foreign key, so each row pairs with at most one Teilnahmeverlauf row.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Priletra.life.data.Migrations;

public partial class InitialCreate
{
    private static void ConfigureMassnahmezieleConstraints<TColumns>(CreateTableBuilder<TColumns> table, Expression<Func<TColumns, object>> teilnahmeverlaufId)
    {
        // The builder's return value is discarded; only the registered constraint matters.
        _ = table.PrimaryKey("PK_Massnahmeziele", teilnahmeverlaufId);
        // Deleting a Teilnahmeverlauf row in schema QBASE also deletes its matching row here,
        // while key updates are not propagated.
        _ = table.ForeignKey("FK_Massnahmeziele_Teilnahmeverlauf_TeilnahmeverlaufID", teilnahmeverlaufId, "Teilnahmeverlauf", "ID", "QBASE", onDelete: ReferentialAction.Cascade, onUpdate: ReferentialAction.NoAction);
    }
}
