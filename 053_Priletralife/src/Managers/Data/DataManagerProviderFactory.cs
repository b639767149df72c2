/*
 * Builds the data manager context that matches a DataManagerTypes value.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Managers.Data;

public class DataManagerProviderFactory
{
    public IDataManagerContext Create(DataManagerTypes type, Func<IDialogService> dlgService)
    {
        // Default, and any value not listed, falls back to EmptyDataManagerContext; the dialog
        // service is passed on as a delegate and not resolved here.
        return type switch
        {
            DataManagerTypes.Personen => new PersonenDataManagerContext(dlgService),
            DataManagerTypes.Dokumentationen => new DokumentationDataManagerContext(dlgService),
            DataManagerTypes.Abschnitte => new AbschnitteDataManagerContext(dlgService),
            _ => new EmptyDataManagerContext()
        };
    }
}
