/*
 * Edits one Leistung in the AsA flex documentation, taking the product list and the parent from an
 * AsaFlexProductBaseViewModel. It adds the commands SETSBB and SETSUF, which set the Leistung's
 * ProduktId to the SbB or SuF product stored in the order properties and clear
 * HasIncorrectProduct. Any other command parameter goes to the base class.
 */
#nullable disable

using DevExpress.Mvvm;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Managers;

namespace Priletra.life.Content.Doku
{
    public class AsaFlexLeistungEditViewModel : LeistungEditBaseViewModel
    {
        public AsaFlexLeistungEditViewModel(LeistungBaseViewModel item) : base(item)
        {
        }
        /// <summary>
        /// Chains to the item constructor first, so the base setup runs before Parent and Produkte
        /// are set. HasProductSelection is fixed here from the order's AsA flex 2024 flag and does
        /// not change later.
        /// </summary>
        public AsaFlexLeistungEditViewModel(AsaFlexProductBaseViewModel parent, LeistungBaseViewModel item)
            : this(item)
        {
            this.Parent = parent;
            this.Produkte = parent.Produkte;
            this.HasProductSelection = this.Parent.SpecificParent.IsAsaFlex2024;
        }
        public AsaFlexProductBaseViewModel Parent
        {
            get;
        }
        public bool HasProductSelection
        {
            get;
        }
        public ProduktViewModel[] Produkte
        {
            get;
        }
        /// <summary>
        /// The two product commands are always enabled; the base class decides for every other
        /// parameter.
        /// </summary>
        internal override bool ActionCommandCanExecute(object Parameter)
        {
            switch (Parameter as string)
            {
                case "SETSBB":
                case "SETSUF":
                    return (true);
            }
            return (base.ActionCommandCanExecute(Parameter));
        }
        internal override void ActionCommandExecuted(object Parameter)
        {
            switch (Parameter as string)
            {
                case "SETSBB":
                    {
                        // The product id comes from the current order properties, so it matches
                        // what the order is configured with at the time the command runs.
                        var properties = this.Parent.SpecificParent.Order.Properties;
                        this.Leistung.ProduktId = properties.AsaProductSbb;
                        this.Leistung.HasIncorrectProduct = (false);
                        break;
                    }
                case "SETSUF":
                    {
                        var properties = this.Parent.SpecificParent.Order.Properties;
                        this.Leistung.ProduktId = properties.AsaProductSuf;
                        this.Leistung.HasIncorrectProduct = (false);
                        break;
                    }
                default:
                    base.ActionCommandExecuted(Parameter);
                    return;
            }
        }
    }
}
