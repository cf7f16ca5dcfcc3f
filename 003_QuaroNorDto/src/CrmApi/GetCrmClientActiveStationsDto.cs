/*
 * GET /crmclientactivestations request for one RegKeyStub between StartDate and EndDate, answered
 * with a CrmClientActiveStationsDto; for GET, ServiceStack fills these properties from the query
 * string.
 */
using ServiceStack;
using System;

namespace QuaroNor.Dto.CrmApi
{
    [Route("/crmclientactivestations", "GET")]
    public class GetCrmClientActiveStationsDto : IReturn<CrmClientActiveStationsDto>
    {
        public GetCrmClientActiveStationsDto(string regKeyStub, DateTime startDate, DateTime endDate)
        {
            RegKeyStub = regKeyStub;
            StartDate = startDate;
            EndDate = endDate;
        }

        public DateTime EndDate { get; set; }
        public string RegKeyStub { get; set; }
        public DateTime StartDate { get; set; }
    }
}
