/*
 * WPF user control that exposes its view model through the read-only Values property and passes
 * the bindable Keys collection on to that view model. Whenever Keys is replaced, or the collection
 * behind it reports a change, the control starts the UpdateKeys sub-process, which copies Keys
 * into the view model.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Scheduling.Visual;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Threading;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;

namespace Priletra.life.Aw
{
    /// <summary>
    /// Interaction logic for AwBlockControl.xaml
    /// </summary>
    public partial class AwBlockControl : UserControl
    {
        /// <summary>
        /// Registered read-only, so only code holding this key, through the protected setter, can
        /// assign Values.
        /// </summary>
        public static readonly DependencyPropertyKey ValuesPropertyKey
            = DependencyProperty.RegisterReadOnly("Values",
                                                    typeof(IAwBlockValues),
                                                    typeof(AwBlockControl),
                                                  new PropertyMetadata(null));
        public static readonly DependencyProperty ValuesProperty
            = ValuesPropertyKey.DependencyProperty;

        public IAwBlockValues Values
        {
            get
            {
                return (IAwBlockValues)GetValue(ValuesProperty);
            }
            protected set
            {
                SetValue(ValuesPropertyKey, value);
            }
        }


        public static readonly DependencyProperty KeysProperty
            = DependencyProperty.Register("Keys",
                                          typeof(IEnumerable<Anwesenheitsschluessel>),
                                          typeof(AwBlockControl),
                                          new PropertyMetadata(null, KeysChanged));

        public IEnumerable<Anwesenheitsschluessel>? Keys
        {
            get
            {
                return (IEnumerable<Anwesenheitsschluessel>?)GetValue(KeysProperty);
            }
            set
            {
                SetValue(KeysProperty, value);
            }
        }

        /// <summary>
        /// Moving the handler from the old collection to the new one stops a replaced collection
        /// from still starting updates and from keeping this control referenced through its event.
        /// </summary>
        private static void KeysChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is not null && e.OldValue is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)(e.OldValue)).CollectionChanged -= ((AwBlockControl)(d)).KeysChanged;
            }
            if (e.NewValue is not null && e.NewValue is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)(e.NewValue)).CollectionChanged += ((AwBlockControl)(d)).KeysChanged;
            }
            ((AwBlockControl)(d)).UpdateKeys.Start();
        }
        /// <summary>
        /// Handles in-place changes such as adds or removes, where the Keys reference itself stays
        /// the same.
        /// </summary>
        private void KeysChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateKeys.Start();
        }
        readonly DelayedSubProcess UpdateKeys;
        readonly AwBlockViewModel ViewModel;

        public AwBlockControl()
        {
            // The lambda reads ViewModel only when it runs, so it may be created before ViewModel
            // is assigned below.
            UpdateKeys = new(ProcessExecutionMode.OnlyOne, () => ViewModel.Keys = Keys);
            InitializeComponent();
            // Must follow InitializeComponent, because the resource is defined in the XAML;
            // FindResource throws if the key is missing.
            ViewModel = (AwBlockViewModel)FindResource("ViewModel");
            Values = ViewModel;
        }
    }
}
