/*
 * Requests and validators for client accounts on the CRM side, keyed by IdForCrm. Fetch (GET) and
 * update (PUT) share the /crmclient route and differ only by verb, and a separate PUT changes
 * IdForCrm itself. Each of these requests is answered with ClientDto. The create and update
 * validators share ClientTypeValidator to reject an unset client type.
 */
using System;
using ServiceStack;
using ServiceStack.FluentValidation;
using ServiceStack.FluentValidation.Validators;

using QuaroNor.Dto.Consts;
using QuaroNor.Dto.Interface;

namespace QuaroNor.Dto.CrmApi
{
    [Route("/crmclient", "PUT")]
    public class UpdateCrmClientDto : IReturn<ClientDto>
    {

        public UpdateCrmClientDto()
        {

        }

        public UpdateCrmClientDto(string idForCrm, int maxStations, string name, string status, OpiekunClientType clientType, DateTime expiryDate)
        {
            
            ClientType = clientType;
            ExpiryDate = expiryDate;
            IdForCrm = idForCrm;            
            MaxStations = maxStations;            
            Name = name;
            Status = status;
        
        }
        public OpiekunClientType ClientType { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string IdForCrm { get; set; }
        public int MaxStations { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
    }

    [Route("/crmclient", "GET")]
    public class GetCrmClientDto : IReturn<ClientDto>
    {

        public GetCrmClientDto(string idForCrm)
        {

           
            IdForCrm = idForCrm;
        }

        public string IdForCrm { get; set; }
    }

    public class ClientTypeValidator : PropertyValidator
    {
        public ClientTypeValidator() : base("Invalid OpiekunClientType", "NotAllowed")
        {
        }

        /// <summary>
        /// The boxed enum unboxes into a nullable, and a null value passes because null differs
        /// from NONE. A ClientType left at its default is NONE, the first member, so it fails; PRS
        /// or any other member passes.
        /// </summary>
        protected override bool IsValid(PropertyValidatorContext context)
        {
            OpiekunClientType? value = context.PropertyValue as OpiekunClientType?;
            return value != OpiekunClientType.NONE;
        }
    
    }

    [Route("/crmclientchangeid", "PUT")]
    public class ChangeIdForCrmClientDto:IReturn<ClientDto>
    {
        public ChangeIdForCrmClientDto(string idForCrm, string newIdForCrm)
        {

            IdForCrm = idForCrm;
            NewIdForCrm = newIdForCrm;
        }
        public string IdForCrm { get; set; }
        public string NewIdForCrm { get; set; }
    }

}

namespace QuaroNor.Dto.CrmApi
{
    public class CreateCrmClientDtoValidator : AbstractValidator<CreateCrmClientDto>
    {
        public CreateCrmClientDtoValidator()
        {
            // On create the request may not carry an Id: it must be null or empty. Name must be 3
            // to 128 characters, so "AB" fails. MaxStations must be at least 1, so 0 fails.
            RuleFor(r => r.Id).Must((p) => String.IsNullOrEmpty(p));
            RuleFor(r => r.IdForCrm).NotEmpty();             
            RuleFor(r => r.Name).NotEmpty().Length(3, 128);
            RuleFor(r => r.RegKeyStub).NotEmpty();
            RuleFor(r => r.Status).NotEmpty();
            RuleFor(x => x.ClientType).SetValidator(new ClientTypeValidator());
            RuleFor(x => x.ExpiryDate).NotNull();
            RuleFor(x => x.MaxStations).GreaterThan(0);        
            RuleFor(r => r.UserName).NotEmpty();
            RuleFor(r => r.UserEmail).NotEmpty().EmailAddress();
            // There is no NotEmpty rule here, and FluentValidation's Length check passes a null
            // value, so only a non-null password must be 6 to 255 characters.
            RuleFor(r => r.UserPassword).Length(6, 255);
        }

    }

    public class UpdateCrmClientDtoValidator : AbstractValidator<UpdateCrmClientDto>
    {
        public UpdateCrmClientDtoValidator()
        {
            // The same client rules as create, without the Id, RegKeyStub and user account rules.
            RuleFor(r => r.IdForCrm).NotEmpty();             
            RuleFor(r => r.Name).NotEmpty().Length(3, 128);            
            RuleFor(r => r.Status).NotEmpty();
            RuleFor(x => x.ClientType).SetValidator(new ClientTypeValidator());
            RuleFor(x => x.ExpiryDate).NotNull();
            RuleFor(x => x.MaxStations).GreaterThan(0);        
        }

    }

    public class ChangeIdForCrmClientDtoValidator : AbstractValidator<ChangeIdForCrmClientDto>
    {
        public ChangeIdForCrmClientDtoValidator()
        {
            // Both the current and the new IdForCrm must be non-empty; nothing here requires them
            // to differ.
            RuleFor(r => r.IdForCrm).NotEmpty();
            RuleFor(r => r.NewIdForCrm).NotEmpty();
        }

    }
}
