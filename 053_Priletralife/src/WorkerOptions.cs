using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.CompilerServices;

using Raldero.Components.UI;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life;

/// <summary>
/// Settings and results handed to a background job of the import wizard, and read back by the
/// caller after the job ends.
/// </summary>
public class WorkerOptions : ViewModelBase
{
    #region Enums

    /// <summary>
    /// Selects which step a background job performs on the shared data.
    /// </summary>
    public enum WorkerActions
    {
        Extract,
        Import,
        Save
    }

    #endregion

    #region Felder

    private WorkerActions _WorkerAction;

    //_Data
    public FileSystemInfo ImportFileSystemInfo;
    public DirectoryInfo TargetFolder;

    private ObservableCollection<ImportTnClass>   _TnDaten;
    private ObservableCollection<ImportRestClass> _RestDaten;
    private List<Auftraege>                       _Aufträge;

    private Exception _Exception;
    private List<WizardData.ImportError> _ImportErrors;

    /// <summary>
    /// Plain field with no change notification.
    /// </summary>
    public string Password;

    #endregion

    #region Properties

    /// <summary>
    /// Gibt die Art der zu verrichteten Arbeit an
    /// </summary>
    public WorkerActions WorkerAction
    {
        get => _WorkerAction;
        set => SetValue(ref _WorkerAction, value);
    }

    /// <summary>
    /// Alle Importierten Daten (des Importtyps: Teilnehmer)
    /// </summary>
    public ObservableCollection<ImportTnClass> TnDaten
    {
        get => _TnDaten;
        set => SetValue(ref _TnDaten, value);
    }

    /// <summary>
    /// Alle Importierten Daten (des Importtyps: Restdaten für Teilnehmer)
    /// </summary>
    public ObservableCollection<ImportRestClass> RestDaten
    {
        get => _RestDaten;
        set => SetValue(ref _RestDaten, value);
    }

    /// <summary>
    /// Gilt nur für Tn Imports
    /// </summary>
    public List<Auftraege> Aufträge
    {
        get => _Aufträge;
        set => SetValue(ref _Aufträge, value);
    }

    /// <summary>
    /// Der Datenbankcontext
    /// </summary>
    public QlDataContext dbContext { get; set; }

    /// <summary>
    /// Exception, die von den Backgroundmethoden geworfen wird.
    /// </summary>
    public Exception Exception
    {
        get => _Exception;
        set => SetValue(ref _Exception, value);
    }

    /// <summary>
    /// ImportErrors, die von den Backgroundmethoden geworfen werden.
    /// </summary>
    public List<WizardData.ImportError> ImportErrors
    {
        get => _ImportErrors;
        set => SetValue(ref _ImportErrors, value);
    }

    /// <summary>
    /// Turns off change tracking from ViewModelBase for this options object.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;

    #endregion
}
