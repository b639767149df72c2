using System;
using System.ComponentModel;
using evrilix.Reporting.AdhocDesign.ObjectModel;

namespace evrilix.Reporting.AdhocDesign.Converter
{
    /// <summary>
    /// <= ALPS 28.3: Do not use, will be removed in v31, Intended to be handled internally by ListLabel.CreateAdhocPreview and ListLabel.DesignAdhocAsync</summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public interface IAdhocDesignJobProcessor
    {
        /// <summary>
        /// ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        void CreatePreviewImage(string llProjectFile, LlProject llProjectType, string outputFile, CreatePreviewImageOptions options);
        /// <summary>
        /// ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        AdhocConverterResult ConvertAdhocProject(AdhocProject project, string outputFile, ProjectConverterContext context);
        /// <summary>
        /// ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        Tuple<string[], string[], string[]> GetColorSchemes();
        /// <summary>
        /// ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        void CancelCurrentJob();
    }
}
