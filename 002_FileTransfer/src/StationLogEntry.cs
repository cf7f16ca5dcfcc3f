/*
 * Wraps one station log item, which is set only by the constructor.
 */
using QuaroNor.Console;

namespace FileTransfer
{
  public class StationLogEntry
  {
    public StationLogEntry( StationLogItem logItem )
    {
      LogItem = logItem;
    }
    public StationLogItem LogItem { get; private set; }
  }

}
