using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class Item3011 : Migration
    {
    }
}
