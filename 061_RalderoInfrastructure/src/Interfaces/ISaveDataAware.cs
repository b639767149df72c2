/*
 * Contract receiving a SaveEventMessage at three points: the request, the save itself and its end;
 * the first two return bool.
 */
using Raldero.Infrastructure.Messages;

namespace Raldero.Infrastructure.Interfaces;

public interface ISaveDataAware
{
    bool SaveDataRequested(SaveEventMessage data);
    bool SaveData(SaveEventMessage data);

    void SaveDataEnded(SaveEventMessage data);
}
