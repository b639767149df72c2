using DevExpress.Xpf.Editors;
using Raldero.Components.Commands;
using System;
using System.Linq;
using System.Windows;

namespace Raldero.Components.Editors
{
    /// <summary>
    /// Text edit with one custom action. <para/>
    /// Description: <para/>
    /// /// 1)Include action <see cref="ActionEditBase"/> <para/>
    /// /// 2)Override methods <see cref="ActionCanExecute()"/> and <see cref="ActionExecute"/> <para/>
    /// /// 3)Subscribe to the events <see cref="ActionStarting"/> and <see cref="ActionStarted"/> and <see cref="ActionEnded"/> <para/>
    /// /// 4)Include property <see cref="ActionGlyph"/> with ressource name in MainWindow or com.xaml <para/>
    /// /// 4)Configure <see cref="IsActionSupported"/> in settings <para/>
    /// </summary>   
    public abstract class ActionEditBase : TextEdit
    {
        #region abstract methods

        /// <summary>
        /// Specifies which actions will be descried when the control is executed
        /// </summary>
        public abstract void ActionExecute();
        /// <summary>
        /// Allows you to set when to execute an action. 
        /// You can do this inside if
        /// </summary>
        public abstract bool ActionCanExecute();

        #endregion abstract methods

        private readonly ButtonInfo ActionButtonInfo;
        /// <summary>
        /// Shared by every instance. The command's can-execute check reads it, so setting it false
        /// disables the action button of all action edits at once.
        /// </summary>
        public static bool IsActionSupported = true;

        #region events
        public event ActionStartingEventHandler ActionStarting;
        public event ActionStartedEventHandler ActionStarted;
        public event ActionEndedEventHandler ActionEnded;

        public delegate void ActionStartingEventHandler(object sender, ActionStartingEventArgs e);
        public delegate void ActionStartedEventHandler(object sender, ActionStartedEventArgs e);
        public delegate void ActionEndedEventHandler(object sender, ActionEndedEventArgs e);
        #endregion events

        public RelayCommand ActionCommand
        {
            get;
        }

        /// <summary>
        /// Raises ActionStarting first. If any handler sets Cancel, then ActionStarted,
        /// ActionExecute and ActionEnded are all skipped.
        /// </summary>
        private void ActionCommandExecuted(object obj)
        {
            //Start action
            ActionStartingEventArgs startArgs = new ActionStartingEventArgs();
            this.ActionStarting?.Invoke(this, startArgs);
            if (!startArgs.Cancel)
            {
                // ActionEnded is raised only if ActionExecute returns normally. An exception
                // thrown there skips it.
                this.ActionStarted?.Invoke(this, new ActionStartedEventArgs());
                this.ActionExecute();
                this.ActionEnded?.Invoke(this, new ActionEndedEventArgs());
            }
        }

        public ActionEditBase()
        {
            // Both the static switch and the subclass check must return true for the action button
            // to be enabled.
            this.ActionCommand = new RelayCommand(nameof(ActionCommand), ActionCommandExecuted, () => IsActionSupported && this.ActionCanExecute());
            // The command is created before the button so the button never holds a null command.
            this.ActionButtonInfo = new ButtonInfo() { IsLeft = false, GlyphKind = DevExpress.Xpf.Editors.GlyphKind.User, Command = this.ActionCommand };
            // Collapses the editor's own clear button, leaving the custom action button as the
            // visible control.
            this.ClearButtonVisibility = Visibility.Collapsed;
            // Appended to Buttons. SelectEditBase later inserts its info button at index 1, which
            // relies on this button already being in the collection.
            this.Buttons.Add(ActionButtonInfo);
        }


        #region Dependency properties

        public static readonly DependencyProperty ActionGlyphProperty =
        DependencyProperty.Register(nameof(ActionGlyph), typeof(object), typeof(ActionEditBase),
        new UIPropertyMetadata(null, ActionGlyphChanged));

        /// <summary>
        /// Rebuilds the button content on every change. A null glyph still produces an icon, just
        /// with no source.
        /// </summary>
        private static void ActionGlyphChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var buttonInfo = ((ActionEditBase)d).ActionButtonInfo;
            buttonInfo.GlyphKind = DevExpress.Xpf.Editors.GlyphKind.User;
            buttonInfo.Content = new Miscellaneous.Icon() { Margin = new Thickness(2), Height = 16, Source = e.NewValue };
        }

        public object ActionGlyph
        {
            get { return this.GetValue(ActionGlyphProperty); }
            set { this.SetValue(ActionGlyphProperty, value); }
        }

        public static readonly DependencyProperty ButtonsLeftProperty =
        DependencyProperty.Register(nameof(ButtonsLeft), typeof(bool), typeof(ActionEditBase),
        new FrameworkPropertyMetadata(false, ButtonsLeftChanged));

        public bool ButtonsLeft
        {
            get { return (bool)this.GetValue(ButtonsLeftProperty); }
            set { this.SetValue(ButtonsLeftProperty, value); }
        }

        /// <summary>
        /// Applies only to buttons present at the time of the change. ToList iterates a snapshot,
        /// and buttons added later keep their own IsLeft.
        /// </summary>
        private static void ButtonsLeftChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //Поменять направление кнопок
            foreach (DevExpress.Xpf.Editors.ButtonInfoBase button in ((ActionEditBase)d).Buttons.ToList())
            {
                button.IsLeft = (bool)e.NewValue;
            }
        }

        #endregion Dependency properties
    }

    #region Event arguments

    /// <summary>
    /// Defaults to false. Handlers run in order and share one instance, so a later handler sees and
    /// can reset an earlier handler's Cancel.
    /// </summary>
    public class ActionStartingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class ActionStartedEventArgs : EventArgs
    {
    }

    public class ActionEndedEventArgs : EventArgs
    {
    }

    #endregion Event arguments
}
