using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations;

/// <inheritdoc />
[DbContext(typeof(QlDataContext))]
[Migration("20251210145235_AddDocumentLinkType")]
public partial class AddDocumentLinkType : Migration {
}
