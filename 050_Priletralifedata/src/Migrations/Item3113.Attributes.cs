#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

[DbContext(typeof(QlDataContext))]
[Migration("20260701143544_Item3113")]
public partial class Item3113 : Migration
 { public Item3113()
   { // Empty constructor without any data.
   }
}

#pragma warning restore CA1814 // Prefer jagged arrays over multidimensional
