/*
 * Supplies what a tree view needs to show a node: caption, expanded state and an optional image
 * template. All three are hidden from the property grid and XML.
 */
using System.ComponentModel;
using System.Windows;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools;

public interface ITreeViewable
{
    [Browsable(false)]
    [XmlIgnore]
    string NodeCaption { get; }

    [Browsable(false)]
    [XmlIgnore]
    bool IsExpanded { get; set; }

    [Browsable(false)]
    [XmlIgnore]
    DataTemplate? NodeImage { get; }
}
