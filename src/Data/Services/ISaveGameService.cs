/*
 * Four save operations, each returning an RSG promise that callers can chain on.
 */
using RSG;

namespace Data.Services
{
    public interface ISaveGameService
    {
        IPromise Save();
        IPromise SaveAtCurrentPosition();
        IPromise DoBackupAtCurrentPosition();
        IPromise ReSave();
    }
}
