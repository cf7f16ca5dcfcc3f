using QuaroNor.Dto.Interface;
using ServiceStack;
using ServiceStack.FluentValidation;
using System;

namespace QuaroNor.Dto {
    public class ClientDto : ObjectWithId {
        public ClientDto() { }

        public OpiekunClientType ClientType { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string IdForCrm { get; set; }
        public int MaxStations { get; set; }
        public string Name { get; set; }
        public string RegKeyStub { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// Without IdForCrm the signed-in client is asked for; with it, the client of that CRM id.
    /// </summary>
    [Route("/client", "GET")]
    [Route("/client/{IdForCrm}", "GET")]
    public class GetClientDto : IReturn<ClientDto> {
        public string IdForCrm { get; set; }
    }
}
