using System.Collections.Generic;
using System.Linq;
using QuaroNor.Dto;

namespace FileTransfer
{
    /// <summary>
    /// One node of the station tree: a station group or a station, linked to its parent by
    /// ParentId. State is set from the router's station events.
    /// </summary>
    public class StationItem
    {
        public StationItem(StationGroupDto group)
        {
            Id = group.Id;
            ParentId = group.ParentId;
            Name = group.Name;
        }

        public StationItem(StationDto station, string groupId)
        {
            Dto = station;
            Id = station.Id;
            ParentId = groupId;
            Name = station.Name;
        }

        public string Id { get; private set; }
        public string ParentId { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// The station's data; null for a group.
        /// </summary>
        public StationDto Dto { get; private set; }

        public string ClientId { get; set; }
        public bool IsOnline { get; set; }
        public bool IsLocal { get; set; }
        public bool StationIsChecked { get; set; }
        public string CheckResult { get; set; }

        /// <summary>
        /// 0 for a group, 1 for a station online, 2 for one offline.
        /// </summary>
        public int ImageIndex
        {
            get { return Dto == null ? 0 : IsOnline ? 1 : 2; }
        }

        /// <summary>
        /// 0 marks a station reached directly on the local network; -1 shows no state image.
        /// </summary>
        public int StateImageIndex
        {
            get { return IsLocal ? 0 : -1; }
        }

        /// <summary>
        /// The station's address, which identifies it towards its agent.
        /// </summary>
        public string GetKey()
        {
            return Dto == null ? null : Dto.IpAddr;
        }
    }

    /// <summary>
    /// The groups and stations of the organisation, in tree order. A status change from the
    /// router reaches it before the windows that show it.
    /// </summary>
    public class StationItemList : List<StationItem>, IEventHandler<StationListChange>
    {
        /// <summary>
        /// The changed stations' state goes to this list's stations of the same Id.
        /// </summary>
        public void HandleEvent(StationListChange @event)
        {
            foreach (StationItem changed in @event.StationItemList)
                foreach (StationItem station in this.Where(item => item.Id == changed.Id))
                    station.IsOnline = changed.IsOnline;
        }

        public IEnumerable<StationItem> Items
        {
            get { return this; }
        }

        public IList<StationItem> Stations
        {
            get { return this; }
        }

        /// <summary>
        /// The other stations of the station's group.
        /// </summary>
        public List<StationItem> GetRelatedStations(StationItem station)
        {
            return this.Where(item => item.Dto != null && item != station && item.ParentId == station.ParentId).ToList();
        }

        /// <summary>
        /// Replaces the items with the given groups, each followed by its stations.
        /// </summary>
        public void Load(IEnumerable<StationGroupDto> groups)
        {
            Clear();
            foreach (StationGroupDto group in groups)
            {
                Add(new StationItem(group));
                if (group.SubItems != null)
                    AddRange(group.SubItems.Select(station => new StationItem(station, group.Id)));
            }
        }
    }

    /// <summary>
    /// The files of one upload to a station.
    /// </summary>
    public class UploadTransfer
    {
        public UploadTransfer(string stationId, string sourcePath, string targetPath, List<string> files, object userState, object metadata)
        {
            StationId = stationId;
            SourcePath = sourcePath;
            TargetPath = targetPath;
            Files = files;
            UserState = userState;
            Metadata = metadata;
        }

        public string StationId { get; private set; }
        public string SourcePath { get; private set; }
        public string TargetPath { get; private set; }
        public List<string> Files { get; private set; }
        public object UserState { get; private set; }
        public object Metadata { get; private set; }
    }
}
