/*
 * Describes a configurable page setting: a read-only name, caption, type name, creation time and
 * description, plus settable current and default values typed as object.
 */
using System;
using System.Runtime.CompilerServices;

namespace Raldero.Types
{
    public interface IPageConfigurationTool
    {
        String Name { get; }
        String NormalizedCaption { get; }
        String TypeName { get; }
        DateTime CreationTime { get; }
        String Description { get; }
        Object Value { get; set; }
        Object DefaultValue { get; set; }

    }
}
