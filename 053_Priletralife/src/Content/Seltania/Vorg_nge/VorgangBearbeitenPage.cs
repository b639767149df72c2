/*
 * Page for editing a single Vorgang that hands its work to a view model. Each constructor creates
 * the view model, makes it the DataContext and only then builds the XAML, so bindings resolve
 * against it from the start. Loading is delegated to the view model only when it has a non-zero
 * Id. Saving succeeds only if both the view model and the base page report success. Access-rights
 * queries answer Self.
 */
using System;
using System.Runtime.CompilerServices;
using System.Resources;

using D = DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;
using DO = DocumentFormat.OpenXml.Office2013.WebExtension;

using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Spreadsheet;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.Docking;
using DevExpress.XtraBars;
using DevExpress.Xpf.Bars;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Dialogs;
using Ql.ModelTools.BaseClasses;
using Raldero.Components.Controls.MedienbibliothekDialog;
using Raldero.Types.Converters;
using Raldero.Types.Enums;
using Raldero.Types.Attributes;


using seltania.controlsWPF;

using Priletra.emaw.Core;
using Priletra.life;
using Priletra.life.Content.Seltania.Vorgänge.Views;

using Priletra.connect.core;
using Priletra.life.Content.Seltania.Vorgänge.ViewModels;
using Priletra.connect.Core.Exchange;
using Priletra.life.Qualliservices.QLViews;
using Priletra.life.Core;
using Priletra.life.Content.Forms;

namespace Priletra.life.Content.Seltania.Vorgänge
{
    /// <summary>
    /// Vorgang bearbeiten
    /// </summary>
    public partial class VorgangBearbeitenPage : BasePage
    {
        #region Peoperties
        ViewModels.VorgangBearbeitenPageViewModel viewModel;
        #endregion
        #region Constructor

        public VorgangBearbeitenPage()
        {
            this.viewModel = new ViewModels.VorgangBearbeitenPageViewModel();
            this.DataContext = this.viewModel;

            this.InitializeComponent();
        }

        /// <summary>
        /// This constructor passes the Id to the view model; LoadDataAsyncBegin then loads data
        /// only if that Id is not 0.
        /// </summary>
        public VorgangBearbeitenPage(int Id)
        {
            this.viewModel = new ViewModels.VorgangBearbeitenPageViewModel(Id);
            this.DataContext = this.viewModel;

            this.InitializeComponent();
        }

        #endregion

        #region Metoden

        /// <summary>
        /// Both overloads ignore their arguments and return Self.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Self;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Self;
        }

        protected override bool LoadDataAsyncBegin(Object Argument)
        {
            // An Id of 0 skips loading entirely, and the method returns true in both cases.
            if (this.viewModel.Id != 0)
            {
                this.viewModel.LoadDataAsync();
            }

            return true;
        }

        protected override bool SaveData(Boolean Cancel, Boolean Closing = false)
        {
            // The && short-circuits: if the view model's save returns false, base.SaveData is
            // never called and the page reports false.
            return this.viewModel.SaveData(Cancel, Closing) && base.SaveData(Cancel, Closing);
        }

        #endregion

    }
}
