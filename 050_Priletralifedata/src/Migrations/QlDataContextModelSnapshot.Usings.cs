using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.Contracts;
using Priletra.life.data.Helpers;

#nullable disable

namespace Priletra.life.data.Migrations
{
    internal partial class QlDataContextModelSnapshot : ModelSnapshot
    {
    }
}
