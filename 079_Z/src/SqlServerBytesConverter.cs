/*
 * Converts a NetTopologySuite geometry into SQL Server geometry or geography bytes through
 * reflection. The writer assembly is loaded by name on first use and cached in NtsAssembly.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

internal class SqlServerBytesConverter
{
    public static Assembly NtsAssembly;
    public static Assembly LoadNtsAssembly()
    {
        // Once the cache is set, the load is not repeated.
        if (NtsAssembly != null) return NtsAssembly;

        try
        {
            NtsAssembly = Assembly.Load("NetTopologySuite.IO.SqlServerBytes");
        }
        catch (Exception)
        {
            throw new Exception("Oops! A reference to the https://www.nuget.org/packages/NetTopologySuite.IO.SqlServerBytes/ package must be added to use NetTopology with this library.");
        }

        return NtsAssembly;
    }

    public static byte[] ToSqlServerBytes(object geometry, bool isGeography)
    {
        if (geometry is null) return null;

        // Null is also returned for any object whose type is outside the
        // NetTopologySuite.Geometries namespace.
        if (!geometry.GetType().FullName.StartsWith("NetTopologySuite.Geometries.")) return null;

        var writerType = LoadNtsAssembly().GetType("NetTopologySuite.IO.SqlServerBytesWriter");
        // The writer is built with its parameterless constructor, and IsGeography is set before
        // Write is called.
        var writer = writerType.GetConstructor(new Type[] { }).Invoke(null);
        writerType.GetProperty("IsGeography").SetValue(writer, isGeography, null);
        // The first public Write method that takes exactly one parameter is used.
        var writeMethod = writerType.GetMethods().First(method => method.Name == "Write" && method.GetParameters().Length == 1);

        return (byte[])writeMethod.Invoke(writer, new object[] { geometry });
    }
}
