#nullable enable

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                    name: "QL_BLOB",
                    columns: table => new
                    {
                        ql_productid = table.Column<int>(type: "int", nullable: false),
                        ql_methodgroup = table.Column<int>(type: "int", nullable: false),
                        ql_method = table.Column<int>(type: "int", nullable: false),
                        ql_methodcase = table.Column<int>(type: "int", nullable: false),
                        ql_ref_id = table.Column<string>(type: "nvarchar(600)", nullable: false),
                        ql_blob = table.Column<string>(type: "nvarchar(max)", nullable: true),
                        ql_refid_1 = table.Column<string>(type: "nvarchar(500)", nullable: true),
                        ql_refid_2 = table.Column<string>(type: "nvarchar(500)", nullable: true),
                        ql_refid_3 = table.Column<string>(type: "nvarchar(500)", nullable: true),
                        ql_seq = table.Column<int>(type: "int", nullable: false),
                        ql_seq_doc = table.Column<int>(type: "int", nullable: true),
                        ql_seq_sub = table.Column<int>(type: "int", nullable: true),
                        ql_batchprocid = table.Column<string>(type: "nvarchar(50)", nullable: true),
                        ql_shardmapid = table.Column<int>(type: "int", nullable: true),
                        ql_shardid = table.Column<int>(type: "int", nullable: true),
                        ql_blobguid = table.Column<string>(type: "nvarchar(max)", nullable: true),
                        ql_blobtype = table.Column<int>(type: "int", nullable: false),
                        ql_lastace = table.Column<int>(type: "int", nullable: true),
                        ql_shardtype = table.Column<int>(type: "int", nullable: true),
                        ql_metatype = table.Column<int>(type: "int", nullable: true),
                        ql_history = table.Column<string>(type: "nvarchar(500)", nullable: true),
                        ql_encrypted = table.Column<bool>(type: "bit", nullable: true),
                        ql_dtt_encr = table.Column<DateTime>(type: "datetime2", nullable: true),
                        ql_fromuser = table.Column<string>(type: "nvarchar(4)", nullable: true),
                        ql_owner = table.Column<bool>(type: "bit", nullable: false),
                        ql_dtt_son = table.Column<DateTime>(type: "datetime2", nullable: false),
                        ql_from = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        ql_dtt_sof = table.Column<DateTime>(type: "datetime2", nullable: false),
                        ql_dbcol = table.Column<string>(type: "nvarchar(50)", nullable: true),
                        ql_dbfilter = table.Column<string>(type: "nvarchar(50)", nullable: true),
                        ql_dbsort = table.Column<int>(type: "int", nullable: true),
                        ql_dtt_lch = table.Column<DateTime>(type: "datetime2", nullable: false),
                        ql_userid_lch = table.Column<int>(type: "int", nullable: false),
                        ql_dtt_lmd = table.Column<DateTime>(type: "datetime2", nullable: false),
                        ql_userid_lmd = table.Column<int>(type: "int", nullable: false),
                        ql_dtt_cr = table.Column<DateTime>(type: "datetime2", nullable: false),
                        ql_userid_cr = table.Column<int>(type: "int", nullable: false)
                    });
        }
    }
}
