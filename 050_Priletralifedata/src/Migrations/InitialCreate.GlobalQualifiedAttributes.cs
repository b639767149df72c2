namespace Priletra.life.data.Migrations;

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

[global::Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(QlDataContext))]
[global::Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20250103134155_InitialCreate")]
public partial class InitialCreate : global::Microsoft.EntityFrameworkCore.Migrations.Migration {
}
