/*
 * Drives the message queue behind ImportantMessagePage. MessageLinks maps message dates to URLs.
 * NextMessage loads the first remaining URL into the parent's browser, or sets the parent's
 * ModalReturnValue to true once the queue is empty. ChooseCommand picks an action from its
 * parameter string. OK and NOTRELEVANT store an answer for the current message and then advance.
 * SKIPALL, after the user confirms, stores one Ignored answer for all remaining messages. LATER
 * sets the return value without storing anything. Each answer becomes one UserMessageReg row
 * written through its own data context. Parent must be set before any of this runs.
 */
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Raldero.Components.GridControl;
using Priletra.life.Controls.Browser;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
	public class ImportantMessagePageViewModel : ViewModelBase
	{
		public ImportantMessagePage Parent;

        #region Constrcutor
		public ImportantMessagePageViewModel()
		{
			this.ChooseCommand = new RelayCommand(this.ChooseExecuted, this.ChooseCanExecute);
        }
		#endregion

        private Dictionary<DateTime, string> _MessageLinks;
		/// <summary>
		/// The setter raises MessageLinks only, so the code that removes items also raises the
		/// SkipLink properties itself.
		/// </summary>
		public Dictionary<DateTime, string> MessageLinks { get { return this._MessageLinks; } set { this._MessageLinks = value; this.Changed("MessageLinks"); } }

		/// <summary>
		/// The greeting depends on ActUser.Gender. Gender 0 gives "Sehr geehrter Herr " plus
		/// Lastname and a comma, and 1 gives "Sehr geehrte Frau " plus Lastname. Any other value
		/// uses FullName with "Sehr geehrte(r) ". A null Gender gives the general greeting "Sehr
		/// geehrte Damen und Herren,".
		/// </summary>
		public string Anrede
        {
            get { return MainModule.ActUser.Gender.HasValue ? (MainModule.ActUser.Gender.Value == 0 ? "Sehr geehrter Herr " + MainModule.ActUser.Lastname + "," : (MainModule.ActUser.Gender.Value == 1 ? "Sehr geehrte Frau " + MainModule.ActUser.Lastname + "," : "Sehr geehrte(r) " + MainModule.ActUser.FullName + ",")) : "Sehr geehrte Damen und Herren,"; }
        }

        
        public RelayCommand ChooseCommand { get; set; }
		private void ChooseExecuted(object Parameter)
		{
            // A parameter string that matches none of the cases does nothing.
            switch (Parameter.ToString())
            {
                case "SKIPALL":
                    if (Msg.Show("Infocenter", "Nachrichten nicht lesen", "Sie haben sich dafür entschieden, die Nachrichten nicht zu lesen. Wir weisen darauf hin, dass die Nachrichten normalerweise wichtige, evtl. sogar vertragsrelevante Inhalte haben. Sie können die Infos jederzeit auf der Startseite unter \"Aktuelle Nachrichten\" noch einmal einsehen.", MsgButtons.OKCancel, MsgIcons.Information, MsgResult.Cancel) == MsgResult.OK)
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                        // Max picks the newest date among the remaining keys. Of two messages, for
                        // example, only the later date is stored, so one Ignored row stands for
                        // the whole batch.
                        this.SaveAnswer(InfocenterMessagestates.Ignored, InfocenterKindOfFeed.News, this.MessageLinks.Keys.Max());
                        // The links are not removed here; setting the return value ends the queue
                        // as it stands.
                        this.Parent.ModalReturnValue = true;
                        Mouse.OverrideCursor = null;
                    }
                    break;
				case "OK":
				case "NOTRELEVANT":
                    Mouse.OverrideCursor = Cursors.Wait;
                    // Only the message shown at the moment, which is the first key, is answered,
                    // then removed before the next one loads. OK is stored as Readed and NOTRELEVANT
                    // as Ignored.
                    this.SaveAnswer(Parameter.ToString() == "OK" ? InfocenterMessagestates.Readed : InfocenterMessagestates.Ignored, InfocenterKindOfFeed.News, this.MessageLinks.First().Key);
                    // The answered entry is removed before NextMessage, so First() then yields the
                    // following message.
                    this.MessageLinks.Remove(this.MessageLinks.First().Key);
                    this.NextMessage();
                    Mouse.OverrideCursor = null;
                    break;
                case "LATER":
                    // Nothing is saved, so the remaining messages keep no answer state.
                    this.Parent.ModalReturnValue = true;
                    break;
            }
        }

        private void SaveAnswer(InfocenterMessagestates State, InfocenterKindOfFeed Feed, DateTime Date)
        {
            // A fresh context per answer is saved and then disposed, so each answer is written at
            // once and does not depend on any other unit of work.
            using (QlDataContext db = ConnectionManager.NewDataContext("SaveAnswer"))
            {
                UserMessageReg NewMessageReg = new UserMessageReg()
                {
                    AnswerState = (int)State,
                    UserID = MainModule.ActUser.UserId,
                    KindOfFeed = (int)Feed,
					LastMessageTime = Date,
                };
                db.UserMessageReg.AddObject(NewMessageReg);
                db.SaveChanges();
            }
        }
		/// <summary>
		/// With one or more links left, NextMessage shows the first one. Otherwise it sets
		/// ModalReturnValue to true.
		/// </summary>
		public void NextMessage()
		{
			if (this.MessageLinks.Any())
			{
				this.Parent.Browser.MainFrame.LoadUrl(this.MessageLinks.First().Value);
				// The popup handler is assigned again on every load and is bound to the page's
				// Dispatcher.
				this.Parent.Browser.OpenPopupHandler = new NavigationPopupHandler(this.Parent.Dispatcher);
				// Removing an item does not go through the MessageLinks setter, so these two
				// notifications are how the bindings learn the new count.
				this.Changed("SkipLinkText");
				this.Changed("SkipLinkVisibility");
            }
			else
				this.Parent.ModalReturnValue = true;
        }
        /// <summary>
        /// Always true, so every choice stays enabled.
        /// </summary>
        private bool ChooseCanExecute(object Parameter)
        {
            return true;
		}

		/// <summary>
		/// With 3 links the skip link is Visible and reads "Alle 3 Nachrichten ignorieren". With 1
		/// link it is Collapsed, and with a null dictionary the text is null.
		/// </summary>
		public Visibility SkipLinkVisibility { get { return this.MessageLinks != null && this.MessageLinks.Count >= 2 ? Visibility.Visible : Visibility.Collapsed; } }
		public string SkipLinkText { get { return this.MessageLinks == null ? null : $"Alle {this.MessageLinks.Count} Nachrichten ignorieren"; } }

        protected override bool ChangeTrackingEnabled
		{
			get { return false; }
		}
	}
}
