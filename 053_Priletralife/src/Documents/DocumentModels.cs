/*
 * Holds the options a document creator starts with: a start mode, an optional initial reference
 * kind, and optional preselected target or template paths or a practical activity ID. The
 * constructors chain so that each one sets only the values it is given.
 */
using System.Windows;
using Ql.Connect;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life.Documents;

/// <summary>
/// Describes a path to preselect, with a flag for whether it is online; TreeNodeID stays null when
/// it is omitted.
/// </summary>
public class DocCreatorPreselectPathInfo(string Path, bool IsOnline, int? TreeNodeID = null)
{
    public string Path { get; set; } = Path;
    public bool IsOnline { get; set; } = IsOnline;
    public int? TreeNodeID { get; set; } = TreeNodeID;
}

public class DocumentCreatorParameter
{
    public DocumentCreatorParameter() { }

    public DocumentCreatorParameter(DocumentCreatorBezugsarten? InitalBezugsart) { this.InitalBezugsart = InitalBezugsart; }

    public DocumentCreatorParameter(DocumentCreatorStartMode StartMode) { this.StartMode = StartMode; }

    public DocumentCreatorParameter(DocumentCreatorBezugsarten? InitalBezugsart, DocumentCreatorStartMode StartMode) : this(InitalBezugsart) { this.StartMode = StartMode; }

    public DocumentCreatorParameter(DocumentCreatorStartMode StartMode, DocCreatorPreselectPathInfo PreselectedTargetPathInfo) : this(StartMode) { this.PreselectedTargetPathInfo = PreselectedTargetPathInfo; }

    /// <summary>
    /// Chains to the start-mode constructor with PracticalActivityDocument and then sets the
    /// reference kind to Tätigkeit, so an activity ID alone is enough to configure this start.
    /// </summary>
    public DocumentCreatorParameter(long PreselectedPracticalActivityID) : this(DocumentCreatorStartMode.PracticalActivityDocument)
    {
        this.InitalBezugsart = DocumentCreatorBezugsarten.Tätigkeit;
        this.PreselectedPracticalActivityID = PreselectedPracticalActivityID;
    }


    public DocumentCreatorStartMode StartMode { get; set; }
    public DocumentCreatorBezugsarten? InitalBezugsart { get; set; }


    internal DocCreatorPreselectPathInfo PreselectedTargetPathInfo { get; set; }
    internal DocCreatorPreselectPathInfo PreselectedTemplatePathInfo { get; set; }
    internal long? PreselectedPracticalActivityID { get; set; }
}
