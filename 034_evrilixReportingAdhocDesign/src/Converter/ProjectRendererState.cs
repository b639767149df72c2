/*
 * Mutable layout cursor and extents used while rendering a project, plus a map from each
 * RenderItems key to its DOM object.
 */
using System.Collections.Generic;
using System.ComponentModel;
using evrilix.Reporting.Dom;

namespace evrilix.Reporting.AdhocDesign.Converter;

[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public class ProjectRendererState
{
    public int CurrentY { get; set; }

    public int CurrentX { get; set; }

    public int MaximumX { get; set; }

    public int MaximumY { get; set; }

    internal Dictionary<RenderItems, ObjectBase> RenderedItems { get; private set; }

    public ProjectRendererState()
    {
        // Starts empty, and a key can hold only one object.
        this.RenderedItems = [];
    }
}
