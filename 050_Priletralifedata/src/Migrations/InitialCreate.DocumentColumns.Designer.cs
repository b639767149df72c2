#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class InitialCreate
    {
        private static object DocumentColumns(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
        {
            return new
            {
                identifier = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                documentId = table.Column<int>(type: "int", nullable: false),
                taskId = table.Column<int>(type: "int", nullable: false),
                document_path = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                document_date = table.Column<global::System.DateTime>(type: "datetime2", nullable: false),
                document_name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                encrypted = table.Column<bool>(type: "bit", nullable: false),
                compressed = table.Column<bool>(type: "bit", nullable: false),
                signed_date = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                signed_by = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                created_date = table.Column<global::System.DateTime>(type: "datetime2", nullable: false),
                created_by = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                updated_date = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                updated_by = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                deleted = table.Column<bool>(type: "bit", nullable: false),
                deleted_date = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                deleted_by = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                source = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                appointmentId = table.Column<int>(type: "int", nullable: true)
            };
        }
    }
}
#pragma warning restore 219, 612, 618
