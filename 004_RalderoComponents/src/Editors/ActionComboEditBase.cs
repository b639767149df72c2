/*
 * Adds an action button to a DevExpress combo box editor, and derived editors supply the action
 * through ActionExecute and ActionCanExecute. The constructor wraps these two methods in
 * ActionCommand and binds that command to a single ButtonInfo that the editor keeps.
 * AddActionButton puts that button into the editor's Buttons, and ActionGlyph swaps its icon.
 * Running the command raises ActionStarting, which can cancel the run, then ActionStarted, then
 * calls ActionExecute, then raises ActionEnded. ButtonsLeft moves the buttons present at that
 * moment to one side.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Editors;
using Raldero.Components.Miscellaneous;
using Raldero.Components.Commands;
using System.Linq;
using Binding = System.Windows.Data.Binding;
using ComboBox = System.Windows.Controls.ComboBox;
using DevExpress.Mvvm;
using Ql.Commands;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using TextBlock = DevExpress.Xpf.Editors.TextBlock;
using CheckBox = System.Windows.Controls.CheckBox;
using Raldero.Components.Navigation;
using Raldero.Components.Contracts;

namespace Raldero.Components.Editors
{
    /// <summary>
    /// Derived editors must implement both abstract members. The button shows only after
    /// AddActionButton has been called.
    /// </summary>
    public abstract class ActionComboEditBase : ComboBoxEdit
    {
        #region Einstellungen

        /// <summary>
        /// Zu verwendender Glyph für Aktions-Button
        /// </summary>
        public static readonly DependencyProperty ActionGlyphProperty =
         DependencyProperty.Register("ActionGlyph", typeof(object), typeof(ActionComboEditBase),
         new UIPropertyMetadata(null, ActionGlyphChanged));

        /// <summary>
        /// Buttons links
        /// </summary>
        public static readonly DependencyProperty ButtonsLeftProperty = DependencyProperty.Register(
            "ButtonsLeft", typeof(bool), typeof(ActionComboEditBase), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(ButtonsLeftChanged)));

        /// <summary>
        /// Werden die Actions unterstützt
        /// </summary>
        public static bool IsActionSupported = true;

        #endregion



        /// <summary>
        /// Aktions-Button der Combo
        /// </summary>
        private readonly ButtonInfo ActionButtonInfo;

        abstract public void ActionExecute();
        abstract public bool ActionCanExecute();

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ActionComboEditBase()
        {
            // Can-execute requires both the global flag and the subclass check. If
            // IsActionSupported is false, ActionCanExecute is not called at all.
            ActionCommand = new RelayCommand<string>(GetType().ToString(),
                          ActionCommandExecuted,
                          () => IsActionSupported && ActionCanExecute());


            ActionButtonInfo = new ButtonInfo() { IsLeft = false, GlyphKind = GlyphKind.User, Command = ActionCommand };

        }

        /// <summary>
        /// Aktions-Button hinzufügen
        /// </summary>
        /// <param name="GlyphResource"></param>
        public void AddActionButton(string GlyphResource)
        {
            ActionButtonInfo.GlyphKind = GlyphKind.User;
            ActionButtonInfo.Content = new Miscellaneous.Icon { Margin = new Thickness(2), Source = GlyphResource };

            // Each call appends this same shared action button and a new cancel toggle button, in
            // that order.
            Buttons.Add(ActionButtonInfo);
            Buttons.Add(new ButtonInfo() { GlyphKind = GlyphKind.Cancel, IsDefaultButton = true, ButtonKind = ButtonKind.Toggle });
        }

        #region Action-Event



        public event ActionStartingEventHandler ActionStarting;
        public event ActionStartedEventHandler ActionStarted;
        public event ActionEndedEventHandler ActionEnded;

        public RelayCommand<string> ActionCommand { get; set; }

        /// <summary>
        /// The command parameter is ignored. If a handler sets Cancel on ActionStarting, no other
        /// event is raised and ActionExecute is not called.
        /// </summary>
        private void ActionCommandExecuted(string obj)
        {
            var aa = new ActionStartingEventArgs();

            if (ActionStarting != null)
            {
                ActionStarting(this, aa);
            }
            if (!aa.Cancel)
            {
                if (ActionStarted != null)
                {
                    ActionStarted(this, new ActionStartedEventArgs());
                }
                ActionExecute();
                if (ActionEnded != null)
                {
                    ActionEnded(this, new ActionEndedEventArgs());
                }
            }
        }

        /// <summary>
        /// Only replaces the icon of the shared button. The button stays out of the editor until
        /// AddActionButton has added it.
        /// </summary>
        static private void ActionGlyphChanged(DependencyObject d,
                                    DependencyPropertyChangedEventArgs e)
        {
            var tb = (ActionComboEditBase)d;
            var bi = tb.ActionButtonInfo;

            bi.GlyphKind = GlyphKind.User;
            bi.Content = new Miscellaneous.Icon { Margin = new Thickness(2), Source = e.NewValue };
        }

        public object ActionGlyph
        {
            get { return GetValue(ActionGlyphProperty); }
            set { SetValue(ActionGlyphProperty, value); }
        }
        #endregion

        #region Buttons links


        /// <summary>
        /// Buttons links anzeigen
        /// </summary>
        public bool ButtonsLeft
        {
            get { return Convert.ToBoolean(GetValue(ButtonsLeftProperty)); }
            set { SetValue(ButtonsLeftProperty, value); }
        }

        static private void ButtonsLeftChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            var editor = (ActionComboEditBase)d;
            // The buttons are copied into a list first. Buttons added later keep their own IsLeft;
            // the action button gets false from the constructor.
            foreach (var button in editor.Buttons.ToList())
            {
                button.IsLeft = Convert.ToBoolean(e.NewValue);
            }
        }

        #endregion

        public delegate void ActionStartingEventHandler(object sender, ActionStartingEventArgs e);
        public delegate void ActionStartedEventHandler(object sender, ActionStartedEventArgs e);
        public delegate void ActionEndedEventHandler(object sender, ActionEndedEventArgs e);

    }
}
