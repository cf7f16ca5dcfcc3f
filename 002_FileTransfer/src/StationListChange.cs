/*
 * Pairs a kind of station-list change with the list of station items it concerns. Both references
 * are set only by the constructor.
 */
using QuaroNor.Console;
using System.Collections.Generic;

namespace FileTransfer
{
  public class StationListChange
  {
    public StationListChange( StationChangeType changeType, List<StationItem> stationItemList )
    {
      ChangeType = changeType;
      StationItemList = stationItemList;
    }

    public StationChangeType ChangeType { get; private set; }
    public List<StationItem> StationItemList { get; private set; }
  }
}
