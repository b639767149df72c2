/*
 * Base view model for dialogs that turns off change tracking and stores its title, description,
 * icon, default result and header items through the base class's expression-based GetProperty and
 * SetProperty. The constructor gives each optional dialog feature a command and a gray header
 * button.
 */
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Raldero.Components.BaseClasses
{
  public abstract class DialogViewModelBase : ViewModelBase
  {
    protected override bool ChangeTrackingEnabled => false;


    public DialogViewModelBase() : base()
    {
      // The list must exist before the checks below add to it, and buttons appear in check order,
      // with copy before print.
      this.HeaderItems = new(); 

      // The type test sees the runtime subclass, so a derived dialog gets a wired command and
      // header button just by implementing the interface.
      if (this is IDialogSupportsClipboard DialogSupportsClipboard)
      {
        DialogSupportsClipboard.CopyToClipboardCommand = new RelayCommand<object>(nameof(IDialogSupportsClipboard.CopyToClipboardCommand), DialogSupportsClipboard.CopyToClipboard);
        this.HeaderItems.Add(new DialogHeaderButton(DialogSupportsClipboard.CopyToClipboardCommand, "Meldung in die Zwischenablage kopieren", "CopyDialog", System.Windows.Media.Brushes.Gray));
      }
      if (this is IDialogSupportsPrinting DialogSupportsPrinting)
      {
        DialogSupportsPrinting.PrintCommand = new RelayCommand<object>(nameof(IDialogSupportsPrinting.PrintCommand), DialogSupportsPrinting.Print);
        this.HeaderItems.Add(new DialogHeaderButton(DialogSupportsPrinting.PrintCommand, "Meldung drucken", "PrintDialog", System.Windows.Media.Brushes.Gray));
      }

    }
    public String Title
    {
      get { return GetProperty(() => Title); }
      set { SetProperty(() => Title, value); }
    }
    public String WindowTitle
    {
      get { return GetProperty(() => WindowTitle); }
      set { SetProperty(() => WindowTitle, value); }
    }

    public String Description
    {
      get { return GetProperty(() => Description); }
      set { SetProperty(() => Description, value); }
    }

    public DialogIcons Icon
    {
      get { return GetProperty(() => Icon); }
      // Icon, default result and header items accept values only from within this assembly;
      // outside code can read them but not set them.
      internal set { SetProperty(() => Icon, value); }
    }

    public DialogResult DefaultResult
    {
      get { return GetProperty(() => DefaultResult); }
      internal set { SetProperty(() => DefaultResult, value); }
    }

    public List<DialogHeaderButton> HeaderItems
    {
      get { return GetProperty(() => HeaderItems); }
      internal set { SetProperty(() => HeaderItems, value); }
    }
  }
}
