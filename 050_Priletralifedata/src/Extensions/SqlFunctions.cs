using System;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.data.Extensions;

/// <summary>
/// CLR stubs that EF Core maps to SQL functions inside LINQ queries.
/// </summary>
static public class SqlFunctions
{
    /// <summary>
    /// Datumsanteile erfragen. Übereinstimmend mit dbo.DatePart
    /// </summary>
    /// <param name="datePartArg">Datumsanteil</param>
    /// <param name="date">Datum</param>
    /// <returns>Ganzzahliger Anteil</returns>
    [DbFunction("DATEPART", "dbo")]
    public static int? DatePart(string datePartArg, DateTime? date) => throw new NotSupportedException("Darf nur als DbFunction in einem LinqToSql-Befehl verwendet werden.");
}
