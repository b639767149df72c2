/*
 * Builds the participant list page either as a full WPF page or in a background mode that has no
 * visual tree. Both constructors first set Mitarbeiterable and subscribe to the shared filter
 * list's ListLoadedComplete event, then run helper and model setup. Only the UI constructor loads
 * the XAML, binds resources, shows a splash screen and also hooks Filterchanged to the same event.
 */
using System.CodeDom;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Serialization;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using Microsoft.EntityFrameworkCore;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Raldero.Reporting.Enums;
using Priletra.life.Reporting;
using Raldero.Types.Attributes;
using Ql.Persistence.Classes;
using Raldero.Types.Enums;
using Raldero.Types;
using DevExpress.Xpf.Core.ServerMode;
using System.Security.Cryptography;
using Priletra.Setup.Helper;
using Raldero.Components;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Environment;
using Raldero.Types.CustomPageAttributeTypes;
using Priletra.ai.Desktop;
using Ql.Logging;
using Priletra.life.NavigatorModule;

namespace Priletra.life
{
    /// <summary>
    /// Teilnehmerlisten Interaction logic
    /// </summary>
    public partial class TeilnehmerListen : BasePage
    {

        #region Konstruktor

        /// <summary>
        /// Set only by the background constructor. GetPropertyFields reads it to skip looking up
        /// the row number column style from page resources.
        /// </summary>
        private bool BackgroundMode = false;
        private string loadedProfil = "Neues Listenprofil.qtl";
        /// <summary>
        /// Background path: skips InitializeComponent, resource binding, the splash screen and the
        /// Filterchanged subscription. BackgroundMode is set before InitializeModels runs.
        /// </summary>
        public TeilnehmerListen(bool NeverCallInitializeComponent) : base(NeverCallInitializeComponent)
        {
            ResolveMitarbeiterable();
            InitializeHelper();
            BackgroundMode = true;
            InitializeModels();

        }

        /// <summary>
        /// InitializeModels runs after InitializeComponent here, so the XAML elements and resources
        /// already exist when the models are set up.
        /// </summary>
        public TeilnehmerListen()
        {
            ResolveMitarbeiterable();
            InitializeHelper();
            InitializeComponent();
            InitializeModels();
            BindDataToResources();
            MainModule.ActivateSplashScreen("Daten werden abgerufen...", true, true, SplashScreenPosition.CenterPage);
            TeilnehmerFilter.TnFilterListe.ListLoadedComplete += Filterchanged;
        }

        /// <summary>
        /// Each construction adds one more subscription to the shared filter list's event.
        /// </summary>
        private void ResolveMitarbeiterable()
        {
            if (TeilnehmerFilter.TnFilterListe.CurrentPersonType == PersonenFilterMode.Mitarbeiter)
                Mitarbeiterable = true;
            else
                Mitarbeiterable = false;

            TeilnehmerFilter.TnFilterListe.ListLoadedComplete += TnFilterListe_ListLoadedComplete;
        }


        #endregion


    }
}
