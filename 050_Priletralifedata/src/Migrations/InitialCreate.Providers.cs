/*
 * Defines a database migration for SQL Server through Entity Framework Core that builds a single
 * Providers table. Up creates the table with every column, its SQL type, length limit and
 * nullability, and Down removes the table again. The two attributes tie the migration to
 * QlDataContext and give it the identifier that EF Core records in its migration history. Down
 * undoes Up, so applying and then reverting the migration leaves the database without the table.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations;

/// <inheritdoc />
[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration
{
	/// <inheritdoc />
	protected override void Up(MigrationBuilder migrationBuilder)
	{
		// The identity annotation "1, 1" makes SQL Server fill in ProviderId itself, starting at 1
		// and adding 1 for each new row. For example, the first three inserts get 1, 2 and 3.
		// Columns marked nullable false, such as the bit flags and ProviderPort, have no default
		// value here, so every insert must supply them. Columns with a maxLength map to nvarchar
		// of that size and reject longer text, while nvarchar(max) columns have no such limit. The
		// constraints block is empty, so no key, foreign key or index is created, and nothing
		// checks ParentProviderId against ProviderId.
		migrationBuilder.CreateTable(
			name: "Providers",
			columns: table => new
			{
				ProviderId = table.Column<int>(type: "int", nullable: false)
					.Annotation("SqlServer:Identity", "1, 1"),
				ParentProviderId = table.Column<int>(type: "int", nullable: true),
				ProviderName = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
				Provider = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
				ProviderFTP = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
				ProviderPort = table.Column<int>(type: "int", nullable: false),
				Plugin = table.Column<bool>(type: "bit", nullable: false),
				PluginTypeId = table.Column<int>(type: "int", nullable: false),
				DefaultPlugin = table.Column<bool>(type: "bit", nullable: true),
				Discovery = table.Column<bool>(type: "bit", nullable: false),
				AutoRun = table.Column<bool>(type: "bit", nullable: false),
				HasErrors = table.Column<bool>(type: "bit", nullable: false),
				HasFound = table.Column<bool>(type: "bit", nullable: false),
				TestProvider = table.Column<bool>(type: "bit", nullable: false),
				SmartSourceDirectories = table.Column<bool>(type: "bit", nullable: false),
				ScanAllFolder = table.Column<bool>(type: "bit", nullable: false),
				DetectMovies = table.Column<bool>(type: "bit", nullable: false),
				Scan_Others = table.Column<bool>(type: "bit", nullable: false),
				Index_Movies = table.Column<bool>(type: "bit", nullable: false),
				Split_MovieCollection = table.Column<bool>(type: "bit", nullable: false),
				Index_Extra = table.Column<bool>(type: "bit", nullable: false),
				Index_Soundtracks = table.Column<bool>(type: "bit", nullable: false),
				Index_Others = table.Column<bool>(type: "bit", nullable: false),
				FileSystemCaching = table.Column<bool>(type: "bit", nullable: false),
				ProcessVideoTag = table.Column<bool>(type: "bit", nullable: false),
				DisplayTotalDuration = table.Column<bool>(type: "bit", nullable: false),
				DisplayTotalFolderAndFileCount = table.Column<bool>(type: "bit", nullable: false),
				DisplayTotalDiskSize = table.Column<bool>(type: "bit", nullable: false),
				ProviderRoot = table.Column<string>(type: "nvarchar(max)", nullable: true),
				ProviderOtherFTP = table.Column<string>(type: "nvarchar(max)", nullable: true),
				ProviderPassword = table.Column<string>(type: "nvarchar(max)", nullable: true),
				ProviderKeepHistoryLimit = table.Column<int>(type: "int", nullable: false),
				Image_CachingMethod = table.Column<int>(type: "int", nullable: false),
				DocViewer_PDFEnabled = table.Column<bool>(type: "bit", nullable: false),
				DocViewer_WordEnabled = table.Column<DateTime>(type: "datetime2", nullable: true),
				DocViewer_ExcelEnabled = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
				DocViewer_PowerPointEnabled = table.Column<DateTime>(type: "datetime2", nullable: false),
				PluginVersion = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
				DocViewer_EpubEnabled = table.Column<DateTime>(type: "datetime2", nullable: true),
				Image_Format = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
				MaxSourceDirectories = table.Column<bool>(type: "bit", nullable: false),
				LastCheckedDate = table.Column<DateTime>(type: "datetime2", nullable: true),
				LastCheckedStatus = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
				ProviderFTPUsername = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
				ProvideriFrameKey = table.Column<int>(type: "int", nullable: true),
				RefTmdbKey = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
				SettingsXML = table.Column<string>(type: "nvarchar(max)", nullable: true)
			},
			constraints: table =>
			{
			});
	}

	/// <inheritdoc />
	protected override void Down(MigrationBuilder migrationBuilder)
	{
		// Runs when the database is migrated back past this migration. Dropping the table deletes
		// all provider rows along with it, and they cannot be recovered by running Up again.
		migrationBuilder.DropTable(
			name: "Providers");
	}
}
