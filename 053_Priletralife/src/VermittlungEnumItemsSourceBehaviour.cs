/*
 * Attached WPF behaviour that builds the Vermittlungsarten choices for one Auftragstyp. OnAttached
 * creates an EnumItemsSource sorted by display order. Each time Auftragstyp changes to a value,
 * OnAuftragstypenChanged rebuilds Items and applies the per-type DisplayAuftragstypAttribute
 * overrides. It then pushes the list into ViewSource. Setting ViewSource alone pushes nothing; the
 * list arrives on the next Auftragstyp change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm.UI.Interactivity;
using Raldero.Components.Miscellaneous;
using Raldero.Infrastructure;
using Raldero.Types;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class VermittlungEnumItemsSourceBehaviour : Behavior<FrameworkElement>
    {
        /// <summary>
        /// The change handler reads EnumItemsSource, so it needs OnAttached to have run before
        /// Auftragstyp gets a value.
        /// </summary>
        public static readonly DependencyProperty AuftragstypProperty =
            DependencyProperty.Register("Auftragstyp", typeof(Auftragstyp?), typeof(VermittlungEnumItemsSourceBehaviour), new PropertyMetadata(null, OnAuftragstypenChanged));

        internal EnumItemsSource EnumItemsSource;

        /// <summary>
        /// This stays null until the first non-null Auftragstyp, and it is cleared again on detach.
        /// </summary>
        private IEnumerable<EnumMemberInfo> _Items;
        public static readonly DependencyProperty ViewSourceProperty =
            DependencyProperty.Register("ViewSource", typeof(CollectionViewSource), typeof(VermittlungEnumItemsSourceBehaviour), new PropertyMetadata(null));

        protected override void OnAttached()
        {
            base.OnAttached();
            // Order values copied from attributes later do not re-sort this list; it keeps the
            // display order given here.
            EnumItemsSource = new EnumItemsSource { EnumType = typeof(Vermittlungsarten), SortMode = EnumItemsSortModes.ByDisplayOrder };
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // After a re-attach, Items stays null until Auftragstyp changes again.
            EnumItemsSource = null;
            _Items = null;
        }

        public IEnumerable<EnumMemberInfo> Items => _Items;

        public Auftragstyp? Auftragstyp
        {
            get { return (Auftragstyp?)GetValue(AuftragstypProperty); }
            set { SetValue(AuftragstypProperty, value); }
        }

        private static void OnAuftragstypenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var Behaviour = (VermittlungEnumItemsSourceBehaviour)d;

            // A change to null leaves the previous Items and ViewSource contents untouched.
            if (Behaviour.Auftragstyp.HasValue)
            {
                var EnumMemberInfos = new List<EnumMemberInfo>();
                foreach (var EnumMemberInfo in Behaviour.EnumItemsSource.ProvideValue(null) as IEnumerable<EnumMemberInfo>)
                {
                    // SingleOrDefault throws when more than one attribute on a member targets the
                    // same Auftragstyp.
                    var attribute = ((Vermittlungsarten)EnumMemberInfo.Id).GetAttributes<DisplayAuftragstypAttribute>().Where(x => x.Auftragstyp == Behaviour.Auftragstyp.Value).SingleOrDefault();
                    // If no attribute targets this type, the member is kept unchanged; if
                    // IsVisible is false, the member is dropped.
                    if (attribute != null)
                    {
                        if (attribute.IsVisible)
                        {
                            // The attribute's texts and Order replace the member's own, so one
                            // enum shows different labels per order type.
                            EnumMemberInfo.Name = attribute.Name;
                            EnumMemberInfo.ShortName = attribute.ShortName;
                            EnumMemberInfo.Description = attribute.Description;
                            EnumMemberInfo.GroupName = attribute.GroupName;
                            EnumMemberInfo.Order = attribute.Order;
                            EnumMemberInfos.Add(EnumMemberInfo);
                        }
                    }
                    else
                        EnumMemberInfos.Add(EnumMemberInfo);
                }
                // The list is replaced as a whole, never edited in place.
                Behaviour._Items = EnumMemberInfos;
                Behaviour.ApplyViewSource();
            }
        }

        private void ApplyViewSource()
        {
            // Without a ViewSource the list is reachable only through Items.
            if (ViewSource != null)
                ViewSource.Source = Items;
        }

        public CollectionViewSource ViewSource
        {
            get { return (CollectionViewSource)GetValue(ViewSourceProperty); }
            set { SetValue(ViewSourceProperty, value); }
        }
    }
}
