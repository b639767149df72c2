/*
 * Holds the notes shown for a course report: each note has a type, caption, description,
 * common-note flag and optional actions. The Add overloads of the collection all end in
 * KursNotesItem constructors, which wrap each action's command in a guard. The guard counter is
 * shared by all wrapped commands, so while one runs, every wrapper reports CanExecute false and
 * ignores further Execute calls. Any change to the collection re-raises its HasItems-based
 * visibility properties for bindings, and RemoveNonCommonNotes drops the notes whose IsCommonNote
 * flag is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.RichEdit;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.Shared.Models;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Components.Utils;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.Auftragsbearbeitung;
using Priletra.life.Auftragsbearbeitung.KursplanungTN;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Helpers;
using Priletra.life.Enumerations;
using Priletra.life.Managers;
using Priletra.life.Managers.Interfaces;

namespace Priletra.life
{
    public partial class KursmeldungenPageViewModel : NavigationViewModelBase
    {
    }


    public class KursNotesAction
    {
        /// <summary>
        /// Wraps any ICommand so that at most one wrapped command runs at a time across all
        /// instances, and forwards the inner command's CanExecuteChanged as its own.
        /// </summary>
        private class SingleExecuteCommand : ICommand, IDisposable
        {
            /// <summary>
            /// Static, so it is one flag for every wrapper: 0 means idle and 1 means a wrapped
            /// command is running.
            /// </summary>
            private static int CommandExecutes;
            private ICommand InnerCommand;
            /// <summary>
            /// Only used when the inner command is a RoutedCommand; null means it is executed like
            /// any plain ICommand.
            /// </summary>
            private readonly IInputElement CommandTarget;

            /// <summary>
            /// Raised at the start and the end of each guarded run so that every wrapper, not just
            /// the running one, tells its bindings to query CanExecute again.
            /// </summary>
            public static event EventHandler GlobalCommandExecuteChanged;

            public SingleExecuteCommand(ICommand ActionCommand, IInputElement ActionCommandTarget)
            {
                InnerCommand = ActionCommand;
                CommandTarget = ActionCommandTarget;

                ActionCommand.CanExecuteChanged += InnerCanExecuteChanged;
                // The static event is subscribed weakly so it does not keep this instance alive.
                WeakEventManager<SingleExecuteCommand, EventArgs>.AddHandler(null, nameof(GlobalCommandExecuteChanged), InnerCanExecuteChanged);
            }

            /// <summary>
            /// Both the inner command's event and the global event land here and are raised again
            /// with this wrapper as sender.
            /// </summary>
            private void InnerCanExecuteChanged(object sender, EventArgs e)
            {
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }

            public event EventHandler CanExecuteChanged;

            public void Execute(object parameter)
            {
                // Atomically claims the flag only if it is 0. If another wrapped command is
                // running, or this call is nested inside one, the call returns without executing;
                // for example, B.Execute called from inside A's handler does nothing.
                if (Interlocked.CompareExchange(ref CommandExecutes, 1, 0) == 0)
                {
                    try
                    {
                        // Raised after the flag is set, so every wrapper now answers false from
                        // CanExecute.
                        GlobalCommandExecuteChanged?.Invoke(this, EventArgs.Empty);

                        // A RoutedCommand with a target is routed from that element; without a
                        // target it falls to the plain ICommand.Execute call.
                        if (InnerCommand is System.Windows.Input.RoutedCommand && CommandTarget != null)
                        {
                            (InnerCommand as System.Windows.Input.RoutedCommand).Execute(parameter, CommandTarget);
                        }
                        else
                        {
                            InnerCommand.Execute(parameter);
                        }
                    }
                    finally
                    {
                        // Runs in finally, so the flag is released even when the inner command
                        // throws; the exception still propagates after the second notification.
                        Interlocked.Exchange(ref CommandExecutes, 0);
                        GlobalCommandExecuteChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
            }

            /// <summary>
            /// Uses the same routed or plain branch as Execute, and returns false while any wrapper
            /// holds the flag.
            /// </summary>
            public bool CanExecute(object parameter)
            {
                if (InnerCommand is System.Windows.Input.RoutedCommand && CommandTarget != null)
                {
                    return CommandExecutes == 0 && (InnerCommand as System.Windows.Input.RoutedCommand).CanExecute(parameter, CommandTarget);
                }

                return CommandExecutes == 0 && InnerCommand.CanExecute(parameter);
            }

            #region IDisposable Support
            private bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.

            protected virtual void Dispose(bool disposing)
            {
                // The flag makes a second Dispose call a no-op.
                if (!disposedValue)
                {
                    if (disposing)
                    {
                        // Both handlers are removed so no further notifications reach this wrapper.
                        InnerCommand.CanExecuteChanged -= InnerCanExecuteChanged;
                        WeakEventManager<SingleExecuteCommand, EventArgs>.RemoveHandler(null, nameof(GlobalCommandExecuteChanged), InnerCanExecuteChanged);

                        // The wrapper takes ownership of the inner command and disposes it, so a
                        // command shared with other code is disposed along with the first action
                        // that wraps it.
                        if (InnerCommand is IDisposable)
                        {
                            (InnerCommand as IDisposable).Dispose();
                        }

                        // After this the wrapper no longer holds the inner command and must not be
                        // executed or queried.
                        InnerCommand = null;
                    }

                    disposedValue = true;
                }
            }

            // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
            public void Dispose()
            {
                // Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in Dispose(bool disposing) weiter oben ein.
                Dispose(true);
            }
            #endregion
        }

        private string _Action;
        public string Action
        {
            get { return this._Action; }
            set { this._Action = value; }
        }

        private ICommand _ActionCommand;

        private object _ActionCommandParameter;

        /// <summary>
        /// The given command is never stored directly; it is always wrapped in the single-run
        /// guard, together with the optional routing target.
        /// </summary>
        public KursNotesAction(string Action, ICommand ActionCommand, object ActionCommandParameter = null, IInputElement ActionCommandTarget = null)
        {
            this.Action = Action;
            this.ActionCommand = new SingleExecuteCommand(ActionCommand, ActionCommandTarget);
            this.ActionCommandParameter = ActionCommandParameter;
        }

        /// <summary>
        /// The setter stores whatever is assigned, so a command set here skips the guard the
        /// constructor adds.
        /// </summary>
        public ICommand ActionCommand
        {
            get { return this._ActionCommand; }
            set { this._ActionCommand = value; }
        }

        public object ActionCommandParameter
        {
            get { return this._ActionCommandParameter; }
            set { this._ActionCommandParameter = value; }
        }
    }

    /// <summary>
    /// Hinweise zur Kursmeldung zum <see cref="KursmeldungenPageView" />
    /// </summary>
    public class KursNotesCollection : ObservableCollection<KursNotesItem>
    {

        /// <summary>
        /// Computed on each read; the OnCollectionChanged override below raises the notifications
        /// for this and both visibility properties.
        /// </summary>
        public bool HasItems => Count > 0;

        public Visibility HasItemsVisibility => HasItems.ToVisibility();

        public Visibility HasNoItemsVisibility => (!HasItems).ToVisibility();

        /// <summary>
        /// Counts both Error and InfoError as errors, and is evaluated each time it is read.
        /// </summary>
        public bool HasErrorItems => this.Any(x => x.Type == KursNoteTypes.Error || x.Type == KursNoteTypes.InfoError);

        /// <summary>
        /// Passes null as action and command, so the item gets no action.
        /// </summary>
        public void Add(KursNoteTypes Type, string Caption, string Description, bool IsCommonNote)
        {
            Add(Type, Caption, Description, IsCommonNote, null, null);
        }

        public void Add(KursNoteTypes Type, string Caption, string Description, bool IsCommonNote, String Action, ICommand ActionCommand, object ActionCommandParameter = null, IInputElement ActionCommandTarget = null)
        {
            Add(new KursNotesItem(Type, Caption, Description, IsCommonNote, Action, ActionCommand, ActionCommandParameter, ActionCommandTarget));
        }

        /// <summary>
        /// Neheme eine Nachricht mit einer Liste von Handlungen (z. B. KursNotesAction) auf.
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="Caption"></param>
        /// <param name="Description"></param>
        /// <param name="IsCommonNote"></param>
        /// <param name="Actions"></param>
        public void Add(KursNoteTypes Type, string Caption, string Description, bool IsCommonNote, IEnumerable<KursNotesAction> Actions)
        {
            Add(new KursNotesItem(Type, Caption, Description, IsCommonNote, Actions));
        }

        /// <summary>
        /// The forms the exam checks call: a note that is not common, with one link or a list of
        /// actions.
        /// </summary>
        public void Add(KursNoteTypes Type, string Caption, string Description, string hyperlink = null, ICommand command = null, object commandParameter = null, IInputElement commandTarget = null)
        {
            // Always adds the note with IsCommonNote false, so RemoveNonCommonNotes removes it
            // again.
            Add(Type, Caption, Description, false, hyperlink, command, commandParameter, commandTarget);
        }

        /// <summary>
        /// With no actions given, the params array is empty and the note has no actions; it is also
        /// added with IsCommonNote false.
        /// </summary>
        public void Add(KursNoteTypes Type, string Caption, string Description, params KursNotesAction[] Actions)
        {
            Add(Type, Caption, Description, false, Actions);
        }

        public void RemoveNonCommonNotes()
        {
            // The ToArray snapshot is needed because removing items while enumerating this
            // collection would throw; each removal raises its own change notification.
            this.Where(i => !i.IsCommonNote).ToArray().ForEach(i => this.Remove(i));
        }

        /// <summary>
        /// The property notifications go out before the base raises CollectionChanged, so listeners
        /// of either event see the new Count.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(HasItems)));
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(HasItemsVisibility)));
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(HasNoItemsVisibility)));

            base.OnCollectionChanged(e);
        }
    }

    /// <summary>
    /// Eine Hinweiszeile für den GB-BAMF-Hinweisdialog.
    /// </summary>
    public class KursNotesItem : Raldero.Components.UI.ViewModelBase
    {
        public KursNotesItem()
        {
        }

        public KursNotesItem(KursNoteTypes Type, string Caption, string Description, bool IsCommonNote)
            : this()
        {
            this.Type = Type;
            this.Caption = Caption;
            this.Description = Description;
            this.IsCommonNote = IsCommonNote;
        }

        public KursNotesItem(KursNoteTypes Type, string Caption, string Description, bool IsCommonNote, string Action, ICommand ActionCommand, object ActionCommandParameter = null, IInputElement ActionCommandTarget = null)
            : this(Type, Caption, Description, IsCommonNote)
        {
            // The action is added only when both a non-blank text and a command are given; a link
            // text with a null command gives a note with no actions.
            if (!String.IsNullOrWhiteSpace(Action) && ActionCommand != null)
            {
                Actions.Add(new KursNotesAction(Action, ActionCommand, ActionCommandParameter, ActionCommandTarget));
            }
        }

        /// <summary>
        /// Erstellt einen Hinweis nach den übergebenen Parametern und kann auch eine Liste von Handlungen (z. B. KursNotesAction) bereitstellen.
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="Caption"></param>
        /// <param name="Description"></param>
        /// <param name="IsCommonNote"></param>
        /// <param name="Actions"></param>
        public KursNotesItem(KursNoteTypes Type, string Caption, string Description, bool IsCommonNote, IEnumerable<KursNotesAction> Actions)
            : this(Type, Caption, Description, IsCommonNote)
        {
            // List.AddRange throws on null, so callers must pass at least an empty sequence.
            this.Actions.AddRange(Actions);
        }

        /// <summary>
        /// A plain list filled only by the constructors here; no change notification is raised for
        /// it, so the HasActionItems properties are read as of construction.
        /// </summary>
        public List<KursNotesAction> Actions { get; } = new List<KursNotesAction>();

        /// <summary>
        /// Der Fehlertyp
        /// </summary>
        public KursNoteTypes Type
        {
            get { return GetValue<KursNoteTypes>(); }
            set { SetValue<KursNoteTypes>(value); }
        }

        /// <summary>
        /// Eine kurze Überschrift (1-3 Wörter)
        /// </summary>
        public string Caption
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        /// <summary>
        /// Eine Meldung und/oder Lösungsvorschlag für den Fehler
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        /// <summary>
        /// <value>true</value>, wenn der Hinweis wirklich generell bei der Kurs-Meldung gilt, anderenfalls <value>false</value> für andere Hinweise
        /// </summary>
        public bool IsCommonNote
        {
            get { return GetValue<bool>(); }
            set { SetValue<bool>(value); }
        }

        /// <summary>
        /// True when at least one action exists, and drives which of the two visibility properties
        /// below is Visible.
        /// </summary>
        public bool HasActionItems => Actions.Any();

        public Visibility HasActionItemsVisibility => HasActionItems.ToVisibility();

        public Visibility HasNoActionItemsVisibility => (!HasActionItems).ToVisibility();

        protected override bool ChangeTrackingEnabled => false;
    }
}
