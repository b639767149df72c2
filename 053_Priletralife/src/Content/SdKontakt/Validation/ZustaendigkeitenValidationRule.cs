/*
 * Validates a date period in WPF bindings. ZeitraumValidationRule rejects a period whose end is on
 * or before its start. DependencyObjectWrapper carries from and to dates as dependency properties,
 * because a ValidationRule is not a DependencyObject and cannot take bindings itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.SdKontakt.Views.Components;

namespace Priletra.life.Content.SdKontakt.Validation
{
    public class ZeitraumValidationRule : ValidationRule
    {
        public DependencyObjectWrapper Wrapper { get; set; }

        /// <summary>
        /// Value is a BindingExpression only when the rule runs after the value was updated;
        /// anything else passes. It also passes when both wrapper dates are null. The dates
        /// compared come from the binding's resolved source, not from the wrapper. Only Von &lt;
        /// Bis passes, so Von and Bis both 1 March fails, while a missing date passes.
        /// </summary>
        public override ValidationResult Validate(object Value, CultureInfo CultureInfo)
        {
            var valueAsExpression = Value as System.Windows.Data.BindingExpression;
            if (valueAsExpression == null || (Wrapper.FromDate == null && Wrapper.ToDate == null))
            {
                return ValidationResult.ValidResult;
            }
            var zeitVM = valueAsExpression.ResolvedSource as ZeitraumTypeViewModel;
            if (zeitVM == null || zeitVM.Von == null || zeitVM.Bis == null || zeitVM.Von < zeitVM.Bis)
            {
                return ValidationResult.ValidResult;
            }            

            return new ValidationResult(false, "Das Ende-Datum darf nicht vor dem Start-Datum liegen.");
        }
    }

    /// <summary>
    /// In the rule its dates work only as a switch: when both are null, validation is skipped.
    /// </summary>
    public class DependencyObjectWrapper : DependencyObject
    {
        
        public static readonly DependencyProperty ToDateProperty = DependencyProperty.Register("ToDate", typeof(DateTime?), typeof(DependencyObjectWrapper), new PropertyMetadata(null));
        public DateTime? ToDate
        {
            get { return (DateTime?)GetValue(ToDateProperty); }
            set { SetValue(ToDateProperty, value); }
        }
        public static readonly DependencyProperty FromDateProperty = DependencyProperty.Register("FromDate", typeof(DateTime?), typeof(DependencyObjectWrapper), new PropertyMetadata(null));
        public DateTime? FromDate
        {
            get { return (DateTime?)GetValue(FromDateProperty); }
            set { SetValue(FromDateProperty, value); }
        }
    }
}
