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
    /// IdForCrm appears only in the route template, because the request type has no matching
    /// property to bind it to.
    /// </summary>
    [Route("/client", "GET")]
    [Route("/client/{IdForCrm}", "GET")]
    public class GetClientDto : IReturn<ClientDto> {
    }
}
