/*
 * Adds a non-nullable int column Reihenfolge to the EMAW tables Verbleibsgruende and
 * Beendigungsgruende, and Down drops both, so reverting restores the prior schema.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations;

public partial class Item2662 : Migration {

	protected override void Up(MigrationBuilder migrationBuilder) {
		// The default of 0 fills rows that already exist, because a non-null column cannot be
		// added empty to a populated table.
		migrationBuilder.AddColumn<int>(
			name: "Reihenfolge",
			schema: "EMAW",
			table: "Verbleibsgruende",
			type: "int",
			nullable: false,
			defaultValue: 0);

		migrationBuilder.AddColumn<int>(
			name: "Reihenfolge",
			schema: "EMAW",
			table: "Beendigungsgruende",
			type: "int",
			nullable: false,
			defaultValue: 0);
	}

	protected override void Down(MigrationBuilder migrationBuilder) {
		// Dropping discards any values stored in the column since Up ran.
		migrationBuilder.DropColumn(
			name: "Reihenfolge",
			schema: "EMAW",
			table: "Verbleibsgruende");

		migrationBuilder.DropColumn(
			name: "Reihenfolge",
			schema: "EMAW",
			table: "Beendigungsgruende");
	}
}
