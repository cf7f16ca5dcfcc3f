/*
 * Base for station messages: stores the StationDto given at construction, which callers may later
 * replace through the public setter.
 */
using QuaroNor.Dto;

namespace FileTransfer {
    public class StationMessageBase {
        private StationDto _station;

        public StationMessageBase(StationDto station) {
            Station = station;
        }

        public StationDto Station {
            get => _station;

            set => _station = value;
        }
    }
}
