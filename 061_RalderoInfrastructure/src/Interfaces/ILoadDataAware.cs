/*
 * Contract for types that load data on a LoadEventMessage and track whether they are loaded.
 */
using Raldero.Infrastructure.Messages;

namespace Raldero.Infrastructure.Interfaces;

public interface ILoadDataAware
{
    void LoadData(LoadEventMessage data);
    bool LoadDataRequested(LoadEventMessage data);
    bool IsLoaded { get; set; }
}
