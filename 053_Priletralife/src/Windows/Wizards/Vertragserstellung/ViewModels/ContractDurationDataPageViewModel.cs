/*
 * Wizard page for contract duration: order date, period type, period and runtime. The page keeps
 * its own copies, loaded from the wizard's shared Data when the page is shown and written back
 * when it is left. Data therefore carries the entered values to the other pages, and a page shown
 * again starts from them.
 */
using Raldero.Components.Wizard;


using Priletra.life.data.ValueTypeClasses;

using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Windows.Wizards.Vertragserstellung.ViewModels
{
    class ContractDurationDataPageViewModel : WizardPageViewModelBase<NewContractWizardViewModel>
    {
        public ContractDurationDataPageViewModel()
        {
        }

        public DateTime OrderDate
        {
            get { return GetValue<DateTime>(); }
            set { SetValue(value); }
        }

        public ZeitraumType OrderPeriod
        {
            get { return GetValue<ZeitraumType>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Period and Runtime are nullable, so an unset value in Data stays null on the page and
        /// back.
        /// </summary>
        public int? Period
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public int? Runtime
        {
            get { return GetValue<int?>(); }
            set { SetValue(value);}
        } 

        // called automatically when navigated to
        public override void NavigatedTo(NavigationEventArgs e)
        {
            this.OrderDate = this.WizardViewModel.Data.OrderDate;
            this.Period = this.WizardViewModel.Data.Period;
            this.Runtime = this.WizardViewModel.Data.Runtime;
            this.OrderPeriod = this.WizardViewModel.Data.OrderPeriod;
        }

        // called automatically when navigated away
        public override void NavigatingFrom(NavigatingEventArgs e)
        {
            this.WizardViewModel.Data.OrderDate = this.OrderDate;
            this.WizardViewModel.Data.Period = this.Period;
            this.WizardViewModel.Data.OrderPeriod = this.OrderPeriod;
            this.WizardViewModel.Data.Runtime = this.Runtime;
        }
    }
}
