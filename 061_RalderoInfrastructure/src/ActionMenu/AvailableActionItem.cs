/*
 * Declares an action menu entry as a WPF element whose caption, description, icon name and icon
 * are dependency properties that can be set from XAML or bindings. Each of these four has a change
 * callback that copies the new value into the ActionItemViewModel held in Properties, so anything
 * bound to that view model sees the same data. Setting Icon also derives IconResourceName, which
 * then reaches the view model through its own callback. Command, CommandParameter and
 * CommandTarget serve ICommandSource and are not mirrored.
 */
using Raldero.Infrastructure.ActionMenu;
using Raldero.Infrastructure.Extensions;
using System.Windows;
using System.Windows.Input;

namespace Raldero.Infrastructure.ActionMenu
{
    public class AvailableActionItem : AvailableActionItemBase, ICommandSource
    {
        #region Dependency Properties

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(AvailableActionItem), new PropertyMetadata(null, new PropertyChangedCallback(OnCommandChanged)));
        /// <summary>
        /// CommandParameter and CommandTarget have no change callback; they are only stored and
        /// read back through the ICommandSource properties.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(AvailableActionItem), new PropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(AvailableActionItem), new PropertyMetadata((PropertyChangedCallback)null));

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(AvailableActionItem), new PropertyMetadata(null, new PropertyChangedCallback(OnCaptionChanged)));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(AvailableActionItem), new PropertyMetadata(null, new PropertyChangedCallback(OnDescriptionChanged)));
        public static readonly DependencyProperty IconResourceNameProperty = DependencyProperty.Register("IconResourceName", typeof(string), typeof(AvailableActionItem), new PropertyMetadata(null, new PropertyChangedCallback(OnIconResourceNameChanged)));
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ActionIcons?), typeof(AvailableActionItem), new PropertyMetadata(null, new PropertyChangedCallback(OnIconPropertyChanged)));


        /// <summary>
        /// Properties is created here and is get-only, so the change callbacks can always write
        /// into it; values still at their null defaults never reach it, because callbacks run only
        /// when a value changes.
        /// </summary>
        public AvailableActionItem()
        {
            this.Properties = new ActionItemViewModel();
        }

        /// <summary>Command</summary>
        public ICommand Command
        {
            get => (ICommand)this.GetValue(CommandProperty);
            set => this.SetValue(CommandProperty, value);
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }



        /// <summary>CommandParameter</summary>
        public object CommandParameter
        {
            get => this.GetValue(CommandParameterProperty);
            set => this.SetValue(CommandParameterProperty, value);
        }


        /// <summary>CommandTarget</summary>
        public IInputElement CommandTarget
        {
            get => (IInputElement)this.GetValue(CommandTargetProperty);
            set => this.SetValue(CommandTargetProperty, value);
        }

        /// <summary>Properties</summary>
        public ActionItemViewModel Properties { get;  }


        /// <summary>Caption</summary>
        public string Caption
        {
            get => (string)this.GetValue(CaptionProperty);
            set => this.SetValue(CaptionProperty, value);
        }

        /// <summary>
        /// Copies the new caption into Properties; the cast succeeds because the property is
        /// registered on AvailableActionItem, so d is always such an item.
        /// </summary>
        private static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((d as AvailableActionItem)).Properties.Caption = (string) e.NewValue;
        }



        /// <summary>Description</summary>
        public string Description
        {
            get => (string)this.GetValue(DescriptionProperty);
            set => this.SetValue(DescriptionProperty, value);
        }

        private static void OnDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((d as AvailableActionItem)).Properties.Description = (string) e.NewValue;
        }



        /// <summary>Icon Ressourcenname in Kurzform</summary>
        public string IconResourceName

        {
            get => (string)this.GetValue(IconResourceNameProperty);

            set => this.SetValue(IconResourceNameProperty, value);
        }

        private static void OnIconResourceNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((d as AvailableActionItem)).Properties.IconResourceName = (string) e.NewValue;
        }



        /// <summary>Icon</summary>
        public ActionIcons? Icon
        {
            get => (ActionIcons?)this.GetValue(IconProperty);
            set => this.SetValue(IconProperty, value);
        }

        /// <summary>
        /// When Icon gets a value, IconResourceName is first set to the text ToDescription returns
        /// for it, which runs OnIconResourceNameChanged and updates Properties.IconResourceName
        /// before Properties.Icon is set below. Setting Icon back to null leaves IconResourceName
        /// as it was.
        /// </summary>
        private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sender = d as AvailableActionItem;

            if ((e.NewValue as ActionIcons?).HasValue)
            {
                sender.IconResourceName = (e.NewValue as ActionIcons?).Value.ToDescription();
            }

            sender.Properties.Icon = (ActionIcons?) e.NewValue;
        }
        #endregion
    }
}
