using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using evrilix.Reporting.AdhocDesign.Converter;
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.Dom;

namespace evrilix.Reporting.AdhocDesign.Designs
{
    /// <summary>
    /// <= ALPS 28.3: Do not use, will be removed in v31
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public interface IAdhocDesign
    {
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        string InternalName { get; }
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        void ApplyFontStyle(StyleTypes type, PropertyFontExt font);
    }

    /// <summary>
    /// <= ALPS 28.3: Do not use, will be removed in v31
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public interface ITableDesign : IAdhocDesign
    {
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        Rectangle GetTitlePosition(ProjectRendererState state);
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        void InitializeRenderState(ProjectRendererState state);
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        PageObjectPosition GetDefaultPageDatePosition();
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        PageObjectPosition GetDefaultPageNumberPosition();
    }

    /// <summary>
    /// <= ALPS 28.3: Do not use, will be removed in v31
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public interface IAdhocDesignProvider
    {
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        void RegisterDesignFactory(string projectType, Func<Size, IAdhocDesign> factory);
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        T CreateDesignInstance<T>(string projectType, string designName, Size paperSize) where T : IAdhocDesign;
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        IEnumerable<string> GetKnownDesigns(string projectTypeCode);
    }
}
