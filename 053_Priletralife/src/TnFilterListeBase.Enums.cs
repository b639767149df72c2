/*
 * Declares two enums nested in the filter list view model: object kinds numbered in steps of ten,
 * and access levels whose Description attributes hold their display texts.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;

namespace Priletra.life.data.Extensions
{
    public abstract partial class TnFilterListeBase<T> : Raldero.Infrastructure.UI.ViewModelBase
    {
        #region enums

        public enum ObjectTypen
        {
            Page = 0,
            Command = 10,
            Kontakt = 20,
            Teilnehmer = 30,
            Konten = 40,
        };

        /// <summary>
        /// Values rise from no access to admin access, with ShowNMn placed between Hide and Show.
        /// </summary>
        public enum AcessLevelTnFilter
        {
            [System.ComponentModel.Description("Kein Zugriff")]
            Hide = 0,
            [System.ComponentModel.Description("Zugriff auf Tn ohne Maßnahme")]
            ShowNMn = 5,
            [System.ComponentModel.Description("Zugriff")]
            Show = 10,
            [System.ComponentModel.Description("Zugriff (Admin)")]
            ShowAdmin = 20,
        };

        #endregion
    }
}
