/*
 * Reply to GetCrmClientActiveStationsDto: it holds a RegKeyStub together with two station counts,
 * MaxStations and ActiveStations, as plain ints.
 */
namespace QuaroNor.Dto.CrmApi
{
    public class CrmClientActiveStationsDto
    {
        public CrmClientActiveStationsDto(string regKeyStub, int maxStations, int activeStations)
        {
            RegKeyStub = regKeyStub;
            MaxStations = maxStations;
            ActiveStations = activeStations;
        }

        public int ActiveStations { get; set; }
        public int MaxStations { get; set; }
        public string RegKeyStub { get; set; }
    }
}
