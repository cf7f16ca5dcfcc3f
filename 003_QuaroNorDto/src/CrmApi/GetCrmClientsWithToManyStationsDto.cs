/*
 * GET request over a StartDate to EndDate range, answered with a list of strings.
 */
using System;
using System.Collections.Generic;
using ServiceStack;

namespace QuaroNor.Dto.CrmApi
{
    [Route("/crmclientswithtomanystations", "GET")]
    public class GetCrmClientsWithToManyStationsDto : IReturn<List<string>>
    {
        public DateTime EndDate { get; set; }
        public DateTime StartDate { get; set; }
    }
}
