/*
 * Print definition whose layout is fetched from a download URL when first needed. The stream may
 * be handed in already loaded. Otherwise EnsureStream downloads it through ReportManager and
 * blocks the caller until the asynchronous download finishes. No ReportSubId is passed to the base
 * class.
 */
using System.IO;
using Priletra.life.data;
using Priletra.life.Managers;
using Priletra.life.Managers.Reports;
using System.Security;
using Raldero.Infrastructure.Extensions;
using System.Linq.Expressions;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Doku.Berichte;
using DevExpress.Mvvm.UI.ModuleInjection;
using Priletra.life.Managers.Permissions;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Enumerations;
using System.Windows.Controls;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Viewsettings;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Raldero.Components.Dialogs;

namespace Priletra.life.Printing
{
    public class PrintDefinitionViewModel : PrintDefinitionViewModelBase
    {
        internal string DownloadUrl;

        public PrintDefinitionViewModel(
            string Name,
            string Description,
            bool IsDefault,
            bool IsQlDefault,
            string DownloadUrl,
            string QlNavPath,
            MemoryStream? Stream = null) : base(Name, Description, IsDefault, IsQlDefault, QlNavPath, null)
        {
            this.Stream = Stream;
            this.DownloadUrl = DownloadUrl;
        }


        /// <summary>
        /// Downloads again whenever the current stream is missing or no longer readable, for
        /// example after it was closed, so callers always get a readable stream afterwards.
        /// </summary>
        internal override void EnsureStream()
        {
            if (Stream == null || !Stream.CanRead)
                Stream = AsyncHelper.RunSync(() => ReportManager.Instance.DownloadReportDefinitionAsync(DownloadUrl));
        }
    }
}
