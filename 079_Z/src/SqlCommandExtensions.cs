/*
 * Runs a SqlCommand through a SqlDataAdapter and returns the result sets it produces, filled into
 * a new DataSet.
 */
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Collection of extension methods for System.Data.SqlClient.SqlCommand.
/// </summary>
internal static class SqlCommandExtensions
{
    public static DataSet ToDataSet(this SqlCommand @this)
    {
        var dataSet = new DataSet();
        using (var dataAdapter = new SqlDataAdapter(@this))
        {
            dataAdapter.Fill(dataSet);
        }

        return dataSet;

    }
}
