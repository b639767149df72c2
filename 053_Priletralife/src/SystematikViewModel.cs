/*
 * Holds one entry of a Systematik tree: its number, description, parent number and the node and
 * expansion flags. An entry is built from a running number, optionally with its number, or from
 * string fields. In the string-field form, GroupName becomes SystematikNr and ParentGroupName
 * becomes ParentSystematikNr, which is the value that links an entry to its parent. Change
 * tracking is off.
 */
using Priletra.life.data;
using Raldero.Components.UI;
using Priletra.life.Types.Grunddaten;
using Raldero.Components.Commands;
using System.ComponentModel;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Enums;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Infrastructure.UI;
using Priletra.life.Code;
using Priletra.life.Interfaces.Ref;
using Priletra.life.Interfaces.Ref.Entities;
using Priletra.life.Infrastructure.Framework;
using Raldero.Infrastructure.Collection;
using Raldero.Infrastructure.Messages;
using Raldero.Components.Dialogs;
using Priletra.life.Infrastructure;
using Raldero.Infrastructure.Ref;

namespace Priletra.life
{
    /// <summary>
    /// Zusammenfassung für SystematikViewModel.
    /// </summary>
    public class SystematikViewModel : ViewModelBase
    {
        #region C'Tor
        public SystematikViewModel(int LfdNr)
        {
            this.LfdNr = LfdNr;
        }

        public SystematikViewModel(int LfdNr, string SystematikNr) : this(LfdNr)
        {
            this.SystematikNr = SystematikNr;
        }

        public SystematikViewModel(string ID, string GroupName, string Description, string ParentGroupName, bool IsNode, bool IsExpanded)
        {
            // ID is parsed with int.Parse, so a null or non-numeric ID throws; LfdNr stays 0 with
            // this constructor.
            this.ID = int.Parse(ID);
            this.SystematikNr = GroupName;
            this.Bezeichnung = Description;
            this.ParentSystematikNr = ParentGroupName;
            this.IsNode = IsNode;
            this.IsExpanded = IsExpanded;
        }
        #endregion

        #region extended Properties
        public string DisplayText
        {
            get
            {
                // Number and description are joined by one space: "12" and "Sprachen" give "12
                // Sprachen". A null part counts as empty, so a null description leaves "12 ".
                return this.SystematikNr + " " + this.Bezeichnung;
            }
        }
        #endregion
        #region Aktionen
        #endregion
        #region Public und Bondable Properties
        public int ID { get; set; }
        // Systematikzahl
        public string SystematikNr { get; set; }
        // Systematiziertes Suchwort
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Filled from ParentGroupName, the same kind of value as SystematikNr, which ties this
        /// entry to its parent entry.
        /// </summary>
        public string ParentSystematikNr { get; set; }
        public bool IsNode { get; set; }
        public int LfdNr { get; set; }
        public bool IsExpanded { get; set; }
        #endregion
        #region Miscellaneous

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

        #endregion
    }
}
