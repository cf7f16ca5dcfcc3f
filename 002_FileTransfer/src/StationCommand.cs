/*
 * A message that carries only a station, adding nothing to its base class.
 */
using QuaroNor.Dto;

namespace FileTransfer {
    public class StationCommand : StationMessageBase {
        public StationCommand(QuaroNor.Dto.StationDto station) : base(station) {
        }
    }
}
