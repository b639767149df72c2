using evrilix.Reporting.AdhocDesign.Converter;
using evrilix.Reporting.AdhocDesign.ObjectModel;
using System.Security.Principal;

namespace evrilix.Reporting.AdhocDesign.SessionHandling
{
    /// <summary>
    /// 🔵Defines the interface for an AdhocDesigner session.
    /// A session is exactly for one designer invocation. 
    /// It is used to transfer the report and preferences, save the report at the bottom layer and finalize the session.
    /// </summary>
    public interface IAdhocDesignerSession
    {
        /// <summary>
        /// Gets the AdhocDesigner options.
        /// </summary>
        AdhocDesignerSessionOptionsBase Options { get; }

        /// <summary>
        /// Gets the AdhocDesigner project type. 
        /// Must match the type of the project that is exchanged via GetProject() and SaveProject().
        /// </summary>
        string ProjectType { get; }

        /// <summary>
        /// Gets the session identifier.
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// Checks whether a user has access to the session.
        /// </summary>
        /// <param name="user">The user.</param>
        bool CheckAccessFor(IPrincipal user);

        /// <summary>
        /// Gets the JSON-serialized designer report project to load.
        /// </summary>
        string GetProject();
        /// <summary>
        /// Saves the current designer report project
        /// and all the designer preferences.
        /// </summary>
        /// <param name="serializedProject">The JSON-serialized designer report project.</param>
        /// <param name="context">Supplemental context information.</param>
        void SaveProject(string serializedProject, SaveProjectContext context);

        /// <summary>
        /// Gets the database schema.
        /// </summary>
        DbStructure GetDataSchema();

        /// <summary>
        /// Gets the AdhocDesignJobProcessor that the designer may use to execute jobs.
        /// </summary>
        IAdhocDesignJobProcessor GetJobProcessor();

        /// <summary>
        /// Gets the session-specific server-side temporary directory.
        /// </summary>
        string GetSessionSpecificTempDirectory();
    }
}
