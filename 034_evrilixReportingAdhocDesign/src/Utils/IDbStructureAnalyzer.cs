using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.DataProviders;
using System.ComponentModel;
using System.Linq;

namespace evrilix.Reporting.AdhocDesign.Utils
{
    /// <summary>
    /// Provides a simple structural analysis of datasource columns.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IDbStructureAnalyzer
    {

        /// <summary>
        /// Extends the database model from data provider.
        /// </summary>
        /// <param name="existingModel">The existing model. null if a new model is created.</param>
        /// <param name="dataProvider">The data provider.</param>
        /// <returns>Returns the same DbStructure object instance with additional values if existing model was not null, otherwise a new object instance of DbStructure.</returns>
        DbStructure ExtendDbModelFromDataProvider(DbStructure existingModel, IDataProvider dataProvider);

        /// <summary>
        /// Determines whether binary columns are suppressed.
        /// </summary>
        bool SuppressBinaryColumns { get; set; }

        /// <summary>
        /// Determines whether lazy loading is applied, which means all columns will be loaded lazily when accessed (during analysis).
        /// </summary>
        bool LazyLoadColumns { get; set; }

        /// <summary>
        /// Extends the columns of a table that has been analyzed by name and other database metadata.
        /// </summary>
        /// <param name="tableWithBaseInfo">The table.</param>
        /// <param name="dbModel">The database model.</param>
        DbTableInfoWithColumns ExtendTableInfoWithColumns(DbTableInfo tableWithBaseInfo, DbStructure dbModel);
    }
}
