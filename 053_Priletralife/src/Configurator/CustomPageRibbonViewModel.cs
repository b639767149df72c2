/*
 * Holds the stored settings of one custom page and its place in the ribbon as plain internal
 * fields: titles, layout, ribbon category, group and title, state, client id and related values.
 * It is built either empty or through the constructor, which fills only part of the fields and
 * turns an integer state into CustomPageStates. The ribbon layout arrives as the text in
 * ribbonProperties, and DeserializeRibbonConfig turns it into RibbonConfig through
 * CustomPageModel.GetRibbonConfig, so ribbonProperties has to be set before that call.
 */
using DevExpress.Mvvm.POCO;
using System.Transactions;

namespace Priletra.life.Configurator
{
    public class CustomPageRibbonViewModel
    {



        internal string availableFormula;
        internal DataCategories dataCategory;
        internal string icon;
        internal string iD;
        internal string lastSaveAppVersion;
        internal int? mandantID;
        internal int? PersonListFileID;
        internal int? RessourcenartId;
        internal string pageTitle;
        internal int pageLayout;
        internal string pageToolTip;
        internal string ribbonCategory;
        internal string ribbonGroup;
        internal string ribbonTitle;
        internal string ribbonProperties;
        internal Raldero.Types.Enums.CustomPageStates state;
        internal Priletra.life.data.ValueTypeClasses.TechDatenType techDaten;
        internal string userInfoText;

        internal string? PersonListFileIdText;
        internal string? RessourcenartIdText;

        /// <summary>
        /// Stays null until DeserializeRibbonConfig runs.
        /// </summary>
        internal RibbonConfig? RibbonConfig;


        public CustomPageRibbonViewModel()
        {

        }

        /// <summary>
        /// ribbonProperties, PersonListFileID, RessourcenartId, the two Text fields and
        /// RibbonConfig are not set here and keep their default values.
        /// </summary>
        public CustomPageRibbonViewModel(string availableFormula, DataCategories dataCategory, string icon, string iD, string lastSaveAppVersion, int? mandantID, string pageTitle, int pageLayout, string pageToolTip, string ribbonCategory, string ribbonGroup, string ribbonTitle, int state, Priletra.life.data.ValueTypeClasses.TechDatenType techDaten, string userInfoText)
        {
            this.availableFormula = availableFormula;
            this.dataCategory = dataCategory;
            this.icon = icon;
            this.iD = iD;
            this.lastSaveAppVersion = lastSaveAppVersion;
            this.mandantID = mandantID;
            this.pageTitle = pageTitle;
            this.pageLayout = pageLayout;
            this.pageToolTip = pageToolTip;
            this.ribbonCategory = ribbonCategory;
            this.ribbonGroup = ribbonGroup;
            this.ribbonTitle = ribbonTitle;
            // The integer is cast directly, so a number that no CustomPageStates member has is
            // kept as that raw value.
            this.state = (Raldero.Types.Enums.CustomPageStates)state;
            this.techDaten = techDaten;
            this.userInfoText = userInfoText;
        }


        public void DeserializeRibbonConfig ()
        {
            // Overwrites any earlier RibbonConfig; each call parses the current ribbonProperties
            // again.
            RibbonConfig = CustomPageModel.GetRibbonConfig(ribbonProperties);
        }

    }
}
