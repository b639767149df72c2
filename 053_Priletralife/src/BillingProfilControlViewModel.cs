/*
 * Backs the billing-profile editor. It owns the ordered collection of BillingProfilViewModel rows,
 * makes this instance the parent of rows that have none, and after a move lets CheckLast add or
 * remove a trailing row. The load and save commands exchange the whole collection as an XML array
 * with a file chosen in a dialog. Each command runs in three steps: a UI-thread start that sets
 * busy, a background step that returns either its result or the caught exception, and a completion
 * step that applies the result or shows a retry dialog. Cancelling a dialog clears busy, while a
 * retry starts the command again, which sets busy anew.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Xml.Serialization;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Infrastructure.Xml;
using Priletra.life.data.EntityClasses;

namespace Priletra.life;

/// <summary>
/// BillingProfilControlViewModel.
/// </summary>
public class BillingProfilControlViewModel : ViewModelBase
{
    private int? _WirtschaftsjahrID;
    private IEnumerable<Steuerarten> _Steuerarten;

    /// <summary>
    /// The synchronized accessors lock this instance. The setter moves the CollectionChanged
    /// subscription from the old collection to the new one, so only the current collection passes
    /// its added rows to BillingProfileChanged.
    /// </summary>
    private ObservableCollection<BillingProfilViewModel> _BillingProfiles
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        get
        {
            return this.__BillingProfiles;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (this.__BillingProfiles != null)
            {
                this.__BillingProfiles.CollectionChanged -= this.BillingProfileChanged;
            }

            // The field is replaced between unsubscribing and subscribing, so a replaced
            // collection no longer assigns parents.
            this.__BillingProfiles = value;
            if (this.__BillingProfiles != null)
            {
                this.__BillingProfiles.CollectionChanged += this.BillingProfileChanged;
            }
        }
    }

    /// <summary>
    /// Gets a value indicating whether changeTrackingEnabled.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// Initializes a BillingProfilControlViewModel.
    /// </summary>
    public BillingProfilControlViewModel()
        : base()
    {
        this.LoadProfilCommand = new ConditionCommand(this.LoadProfil);
        this.SaveProfilCommand = new ConditionCommand(this.SaveProfil);

        // Assigned through the private property, so the handler is attached before the first row
        // is added. The editor always starts with one row.
        this._BillingProfiles = [];
        this.BillingProfiles.Add(new BillingProfilViewModel(this));
    }

    /// <summary>
    /// Gets or sets the wah id,. 
    /// </summary>
    public int? WirtschaftsjahrID
    {
        get => this._WirtschaftsjahrID;
        set
        {
            this._WirtschaftsjahrID = value;
            // Changed is called on every set, without comparing to the old value.
            this.Changed();
        }
    }

    /// <summary>
    /// Gets or sets the value of the _Steuerarten field.
    /// </summary>
    /// <returns>
    /// The value of the _Steuerarten field.
    /// </returns>
    public IEnumerable<Steuerarten> Steuerarten
    {
        get => this._Steuerarten;
        set
        {
            this._Steuerarten = value;
            this.Changed();
        }
    }

    /// <summary>
    /// Backing field for _BillingProfiles. Write it only through that property, or the
    /// CollectionChanged subscription stays on the old collection.
    /// </summary>
    private ObservableCollection<BillingProfilViewModel> __BillingProfiles;

    /// <summary>
    /// Gets or sets the BillingProfiles.
    /// </summary>
    public ObservableCollection<BillingProfilViewModel> BillingProfiles
    {
        get => this._BillingProfiles;
        set
        {
            // Rows that already have a parent keep it. A null value throws here, before anything
            // is assigned.
            foreach (BillingProfilViewModel item in value.Where((x) => x.Parent == null))
            {
                item.SetParent(this);
            }

            // This goes through the private setter, which moves the CollectionChanged subscription
            // to the new collection.
            this._BillingProfiles = value;
            this.Changed();
        }
    }

    /// <summary>
    /// BillingProfileChanged,.
    /// </summary> 
    /// <param name="sender">sender.</param>
    /// <param name="e">NotifyCollectionChangedEventArgs.</param>
    private void BillingProfileChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // NewItems is null for a reset, such as Clear(), and for plain removals, so those change
        // no parents.
        if (e.NewItems != null)
        {
            // Only rows without a parent are adopted; rows that already have one keep it.
            foreach (BillingProfilViewModel item in e.NewItems.OfType<BillingProfilViewModel>().Where((x) => x.Parent == null))
            {
                item.SetParent(this);
            }
        }
    }

    /// <summary>
    /// The row must not be first: Index 0 leads to Insert(-1), which throws. Example: [A,B,C] with
    /// B, removing at 1 gives [A,C] and inserting at 0 gives [B,A,C]. Index 1 now holds A, so A and
    /// B are notified and CheckLast runs on A.
    /// </summary>
    internal void MoveUp(BillingProfilViewModel Profil)
    {
        int Index = this.BillingProfiles.IndexOf(Profil);
        this.BillingProfiles.RemoveAt(Index);
        this.BillingProfiles.Insert(Index - 1, Profil);
        this.BillingProfiles[Index].PositionChanged();
        Profil.PositionChanged();
        this.CheckLast(this.BillingProfiles[Index]);
    }

    /// <summary>
    /// The row must not be last: its index plus one lies past the shortened list, and Insert
    /// throws. Example: [A,B,C] with B, removing at 1 gives [A,C] and inserting at 2 gives [A,C,B].
    /// Index 1 now holds C, so C and B are notified and CheckLast runs on B.
    /// </summary>
    internal void MoveDown(BillingProfilViewModel Profil)
    {
        int Index = this.BillingProfiles.IndexOf(Profil);
        this.BillingProfiles.RemoveAt(Index);
        this.BillingProfiles.Insert(Index + 1, Profil);
        this.BillingProfiles[Index].PositionChanged();
        Profil.PositionChanged();
        this.CheckLast(Profil);
    }

    /// <summary>
    /// Gets the LoadProfilCommand.
    /// </summary>
    public ICommand LoadProfilCommand { get; private set; }

    /// <summary>
    /// Gets the SaveProfilCommand.
    /// </summary>
    public ICommand SaveProfilCommand { get; private set; }

    /// <summary>
    /// Lades the profil.
    /// </summary>
    /// <param name="Parameter">The parameter.</param>
    public void LoadProfil(object Parameter)
    {
        // Busy is set before the dialog opens. Each branch below clears it, restarts the command,
        // or leaves it to LoadProfilComplete.
        this.SetBusy("Profil wird geladen...");
        object Node = Dialog.ShowFileDialog();
        if (Node != null)
        {
            if (Node is DirectoryEntryFile File)
            {
                // The file stream is opened here and given to LoadProfilAsync. That method returns
                // the array or the exception, which LoadProfilComplete then handles.
                ThreadHelper.BeginAsyncThenDispatcher(this.LoadProfilAsync, this.LoadProfilComplete, File.ToStream(true, true, false));
            }
            else
            {
                if (Msg.Show("Preisprofile laden", "Keine Datei gewählt.", "Sie haben keine gültige Datei ausgewählt die Profile konnten so nicht geladen werden.", MsgButtons.Abbrechen | MsgButtons.Wiederholen, MsgIcons.Fehler) == MsgResult.Wiederholen)
                {
                    // Retry reopens the dialog; the new call sets busy again.
                    this.LoadProfil(null);
                }
                else
                {
                    this.ClearBusy();
                }
            }
        }
        else
        {
            this.ClearBusy();
        }
    }

    /// <summary>
    /// Lades the profil asynchronous.
    /// </summary>
    /// <param name="Param">The param.</param>
    /// <returns>An object.</returns>
    public object LoadProfilAsync(object Param)
    {
        try
        {
            XmlSerializer Ser = ManagedXmlSerializer.Create(typeof(BillingProfilViewModel[]));
            // Disposing the reader also closes the file stream passed in.
            using (StreamReader Sr = new((Stream)Param))
            {
                BillingProfilViewModel[] Profiles = (BillingProfilViewModel[])Ser.Deserialize(Sr);
                foreach (BillingProfilViewModel item in Profiles)
                {
                    // Every row gets this instance as parent. The setter and the collection
                    // handler, by contrast, fill only a null Parent.
                    item.SetParent(this);
                }

                // Errors come back as the exception object, so the completion step tells the two
                // outcomes apart by type.
                return Profiles;
            }
        }
        catch (Exception ex)
        {
            return ex;
        }
    }

    /// <summary>
    /// Lades the profil complete.
    /// </summary>
    /// <param name="Param">The param.</param>
    public void LoadProfilComplete(object Param)
    {
        if (Param is Exception ex)
        {
            if (Msg.Show("Preisprofile laden", "Fehler beim Laden.", "Die Profile konnten nicht geladen werden. Möglicherweise wurde eine falsche Datei ausgewählt. Genauere Informationen über die Ursache entnehmen Sie den Details.", MsgButtons.Abbrechen | MsgButtons.Wiederholen, MsgIcons.Fehler, MsgResult.Abbrechen, ex) == MsgResult.Wiederholen)
            {
                // Returns without ClearBusy, because LoadProfil sets busy again and its own
                // branches clear it.
                this.LoadProfil(null);
                return;
            }
        }
        else
        {
            // Clear and Add keep the same collection instance. Clear raises a reset, and each Add
            // goes through BillingProfileChanged.
            this.BillingProfiles.Clear();
            foreach (BillingProfilViewModel item in (IEnumerable<BillingProfilViewModel>)Param)
            {
                this.BillingProfiles.Add(item);
            }

            // Positions are refreshed in a second pass, once all rows are in, so each row is
            // notified against the final list.
            foreach (BillingProfilViewModel Profil in this.BillingProfiles)
            {
                Profil.PositionChanged();
            }
        }

        // Reached after a successful load, or when the user cancels the error dialog.
        this.ClearBusy();
    }

    /// <summary>
    /// Saves the profil.
    /// </summary>
    /// <param name="Parameter">The parameter.</param>
    public void SaveProfil(object Parameter)
    {
        this.SetBusy("Speicher Profil...");
        // Serialization runs off the UI thread. The save dialog opens only after it succeeds, in
        // SaveProfilComplete.
        ThreadHelper.BeginAsyncThenDispatcher(this.SaveProfilAsync, this.SaveProfilComplete, null);
    }

    /// <summary>
    /// Saves the profil asynchronous.
    /// </summary>
    /// <param name="Param">The param.</param>
    /// <returns>An object.</returns>
    public object SaveProfilAsync(object Param)
    {
        try
        {
            XmlSerializer Ser = ManagedXmlSerializer.Create(typeof(BillingProfilViewModel[]));
            StringWriter Sw = new();
            Ser.Serialize(Sw, this.BillingProfiles.ToArray());
            // Returns the XML text, or the exception if serialization failed; either way it
            // becomes Param of SaveProfilComplete.
            return Sw.ToString();
        }
        catch (Exception ex)
        {
            return ex;
        }
    }

    /// <summary>
    /// Saves the profil complete.
    /// </summary>
    /// <param name="Param">Parameter.</param>
    public void SaveProfilComplete(object Param)
    {
        if (Param is Exception ex)
        {
            if (Msg.Show("Preisprofile speichern", "Fehler beim Speichern", "Die Profile konnten nicht gespeichert werden. Genauere Informationen über die Ursache entnehmen Sie den Details.", MsgButtons.Abbrechen | MsgButtons.Wiederholen, MsgIcons.Fehler, MsgResult.Abbrechen, ex) == MsgResult.Wiederholen)
            {
                this.SaveProfil(null);
                return;
            }
        }
        else
        {
            // "Preiskalkulation.qpp" is the suggested name. The returned node is used only as the
            // target directory, and the chosen name is read from Dialog.SaveFilename.
            object Node = Dialog.ShowSaveFileDialog("Preiskalkulation.qpp");
            if (Node != null)
            {
                TreeNode Dir = Node as TreeNode;
                string Filename = Dialog.SaveFilename;
                // A result that is not a TreeNode is treated like no chosen location.
                if (Dir == null)
                {
                    if (Msg.Show("Preisprofile speichern", "Kein Speicherort gewählt.", "Sie haben keinen gültigen Speicherort gewählt die Profile konnten so nicht gespeichert werden.", MsgButtons.Abbrechen | MsgButtons.Wiederholen, MsgIcons.Fehler) == MsgResult.Wiederholen)
                    {
                        this.SaveProfil(null);
                        return;
                    }

                    this.ClearBusy();
                    return;
                }
                else if (string.IsNullOrWhiteSpace(Filename))
                {
                    if (Msg.Show("Preisprofile speichern", "Kein Dateiname gewählt.", "Sie haben keinen gültigen Dateinamen gewählt die Profile konnten so nicht gespeichert werden.", MsgButtons.Abbrechen | MsgButtons.Wiederholen, MsgIcons.Fehler) == MsgResult.Wiederholen)
                    {
                        this.SaveProfil(null);
                        return;
                    }

                    this.ClearBusy();
                    return;
                }

                // The XML string is written into a memory stream, flushed and rewound to position
                // 0, so CreateFile or FillWithStream reads it from the start.
                using (MemoryStream Ms = new())
                {
                    StreamWriter Sw = new(Ms);
                    Sw.Write(Param);
                    Sw.Flush();
                    Ms.Position = 0;
                    try
                    {
                        // An existing file of that name in the chosen directory is overwritten;
                        // otherwise a new file is created.
                        DirectoryEntryFile File = Dir.GetFile(Filename, false);
                        if (File == null)
                        {
                            Dir.CreateFile(Ms, Filename);
                        }
                        else
                        {
                            File.FillWithStream(Ms);
                        }
                    }
                    catch (Exception ex2)
                    {
                        // Here Wiederholen is the default button. A retry starts over from
                        // serialization, not just from the write.
                        if (Msg.Show("Preisprofile speichern", "Fehler beim Speichern", "Es ist ein Fehler beim Speichern der Profile aufgetreten. Überprüfen sie die Details, um die Fehlerursache herauszufinden.", MsgButtons.Abbrechen | MsgButtons.Wiederholen, MsgIcons.Fehler, MsgResult.Wiederholen, ex2) == MsgResult.Wiederholen)
                        {
                            this.SaveProfil(null);
                        }
                    }
                }
            }
        }

        this.ClearBusy();
    }

    /// <summary>
    /// Checks the last.
    /// </summary>
    /// <param name="Item">The item.</param>
    public void CheckLast(BillingProfilViewModel Item)
    {
        // Acts only when Item is the last row, or the second-to-last row followed by a row whose
        // HasData is false. The list must be non-empty and contain Item. If Item.CheckIfLast() is
        // true and such a row follows Item, that trailing row is removed. If it is false and Item
        // is last, a new row is appended. Example: [A, R] where R has no data and A reports true
        // gives [A]; [A] where A reports false gives [A, new row].
        if (this.BillingProfiles.Last() == Item || (!this.BillingProfiles.Last().HasData && this.BillingProfiles[BillingProfiles.Count - 2] == Item))
        {
            if (Item.CheckIfLast())
            {
                if (this.BillingProfiles.Last() != Item)
                {
                    this.BillingProfiles.Remove(this.BillingProfiles.Last());
                    this.BillingProfiles.Last().PositionChanged();
                }
            }
            else if (this.BillingProfiles.Last() == Item)
            {
                this.BillingProfiles.Add(new BillingProfilViewModel(this));
                Item.PositionChanged();
                this.BillingProfiles.Last().PositionChanged();
            }
        }
    }
}
