using DevExpress.Spreadsheet;
using Microsoft.EntityFrameworkCore;
using Priletra.connect.core.Exceptions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Models;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.Navigator.Shared.Dtos;
using static Priletra.life.views.TrainerPage.TrainerPageViewModel;

namespace Priletra.life.Content.Library.Templates
{
    public class TnListeExportModel
    : ExportModelBase<TnListeExportRowModel, TnListeExportHeaderModel>
    {
        /// <summary>
        /// Hides the base "Export" prefix; reading it through ExportModelBase still returns
        /// "Export".
        /// </summary>
        public static new string TokenPräfix
        {
            get
            {
                return "Personen";
            }
        }
    }
}
