using System;
using System.Security.Cryptography;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

namespace Raldero.Infrastructure.Interfaces;

/// <summary>
/// wird in den Viewmodels eingesetzt, um den aktuellen z.b. Lehrgang gesetzten ViewPermission zu erhalten.
/// </summary>
public interface ISupportViewPermission
{
    ViewPermission[] ViewPermissions { get; }
    ViewPermission CurrentViewPermission { get; }
    bool HasCurrentViewAdminPermission { get; }

    PageRightZuständigkeitart Zuständigkeitsart { get; }
    string ObjectPrefix { get; }
    /// <summary>
    /// Read and write checks take the target view's Type; CanWritePageData takes no argument.
    /// </summary>
    bool CanReadViewData(Type targetView);
    bool CanWriteViewData(Type targetView);
    bool CanWritePageData();
}
