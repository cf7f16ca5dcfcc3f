using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using FluentValidation;
using FluentValidation.Results;
using QuaroNor.Dto;
using QuaroNor.Dto.Agent;
using QuaroNor.Dto.CrmApi;
using QuaroNor.Dto.Dto.CrmApi;
using QuaroNor.Dto.Validation;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each validator is run once on a request it must accept and once on a request it must refuse
    /// on exactly one property.
    /// </summary>
    public class DtoValidationTests
    {
        /// <summary>
        /// Wrapping the request in a ValidationContext&lt;object&gt; lets the non-generic
        /// IValidator check any request type from the shared table.
        /// </summary>
        static ValidationResult Check(IValidator validator, object request)
        {
            return validator.Validate(new ValidationContext<object>(request));
        }

        /// <summary>
        /// Property names are made distinct so a property that breaks several rules is listed once.
        /// Order follows the error list, which the two-date check relies on.
        /// </summary>
        static string[] Broken(IValidator validator, object request)
        {
            return Check(validator, request).Errors.Select(e => e.PropertyName).Distinct().ToArray();
        }

        /// <summary>
        /// A create request that passes CreateCrmClientDtoValidator. Tests change one field of a
        /// fresh copy, so any failure names only that field. Name "Szkoła" is 6 characters, inside
        /// the 3 to 128 bounds checked below.
        /// </summary>
        static CreateCrmClientDto CrmClient()
        {
            return new CreateCrmClientDto {
                IdForCrm = "crm-1", Name = "Szkoła", RegKeyStub = "stub", Status = "active",
                ClientType = OpiekunClientType.PRS, ExpiryDate = new DateTime(2027, 1, 1), MaxStations = 10,
                UserName = "admin", UserEmail = "admin@example.com", UserPassword = "secret1"
            };
        }

        /// <summary>
        /// Only client type and station count vary; the other fields are fixed values that pass.
        /// </summary>
        static UpdateCrmClientDto CrmUpdate(OpiekunClientType type, int maxStations)
        {
            return new UpdateCrmClientDto("crm-1", maxStations, "Szkoła", "active", type, new DateTime(2027, 1, 1));
        }

        /// <summary>
        /// Each row holds a validator, a request it accepts, a request it refuses, and the single
        /// property the refusal must name. The bad request differs from the good one in that
        /// property alone.
        /// </summary>
        public static IEnumerable<object[]> Requests()
        {
            var date = new DateTime(2026, 12, 1);
            // A create request that carries its own Id is refused on Id alone.
            var badCrmId = CrmClient();
            badCrmId.Id = "chosen";
            // Some rows fix where empty and null part ways. An empty settings value passes but a
            // null one fails. An API user needs an email identity, while a Windows user accepts a
            // domain name.
            return new List<object[]> {
                new object[] { new AgentUpdateMacsDtoValidator(), new AgentUpdateMacsDto("c", "s", "00:11"), new AgentUpdateMacsDto("c", "s", ""), "Macs" },
                new object[] { new StationChangeSettingsDtoValidator(), new UpdateStationSettingsDto("st", "k", "v"), new UpdateStationSettingsDto(new List<string>(), "k", "v"), "IdList" },
                new object[] { new ChangePasswordDtoValidator(), new ChangePasswordDto("old", "secret1"), new ChangePasswordDto("", "secret1"), "OldPassword" },
                new object[] { new ForgotPasswordDtoValidator(), new ForgotPasswordDto("jan@example.com"), new ForgotPasswordDto("jan"), "Email" },
                new object[] { new ResetPasswordDtoValidator(), new ResetPasswordDto("secret1", "hash"), new ResetPasswordDto("secret1", ""), "HashId" },
                new object[] { new UpdateRolePermisionDtoValidator(), new UpdateRolePermisionDto("r", "ApiAdmin", "1"), new UpdateRolePermisionDto("r", "ApiAdmin", null), "Value" },
                new object[] { new GetCrmClientActiveStationsDtoValidator(), new GetCrmClientActiveStationsDto("stub", date, date), new GetCrmClientActiveStationsDto("", date, date), "RegKeyStub" },
                new object[] { new CreateCrmClientDtoValidator(), CrmClient(), badCrmId, "Id" },
                new object[] { new UpdateCrmClientDtoValidator(), CrmUpdate(OpiekunClientType.CMP, 5), new UpdateCrmClientDto("", 5, "Szkoła", "active", OpiekunClientType.CMP, date), "IdForCrm" },
                new object[] { new ChangeIdForCrmClientDtoValidator(), new ChangeIdForCrmClientDto("a", "b"), new ChangeIdForCrmClientDto("a", ""), "NewIdForCrm" },
                new object[] { new CrmSendMailToAllClientsDtoValidator(), new CrmSendMailToAllClientsDto("s", "b", "t"), new CrmSendMailToAllClientsDto("", "b", "t"), "Subject" },
                new object[] { new CrmSendTestMailsDtoValidator(), new CrmSendTestMailsDto("jan@example.com"), new CrmSendTestMailsDto("jan.example.com"), "Email" },
                new object[] { new CrmSendMailDtoValidator(), new CrmSendMailDto("jan@example.com", "s", "b", "t"), new CrmSendMailDto("jan@example.com", "s", "", "t"), "Body" },
                new object[] { new UpdateUrlDtoValidator(), new UpdateUrlDto("u", "example.com"), new UpdateUrlDto("u", ""), "Url" },
                new object[] { new CreateUrlDtoValidator(), new CreateUrlDto("example.com", "cat"), new CreateUrlDto("example.com", null), "ParentId" },
                new object[] { new UpdateUrlCategoryDtoValidator(), new UpdateUrlCategoryDto("c", "n", '1'), new UpdateUrlCategoryDto("c", "n", '3'), "State" },
                new object[] { new CreateUrlCategoryDtoValidator(), new CreateUrlCategoryDto("n", '0'), new CreateUrlCategoryDto("", '0'), "Name" },
                new object[] { new GetSettingsGroupDtoValidator(), new GetSettingsGroupDto("g"), new GetSettingsGroupDto(null), "Id" },
                new object[] { new UpdateSettingsItemDtoValidator(), new UpdateSettingsItemDto("g", "k", ""), new UpdateSettingsItemDto("g", null, "v"), "Key" },
                new object[] { new SettingsItemDtoValidator(), new SettingsItemDto("k", ""), new SettingsItemDto("k", null), "Value" },
                new object[] { new CreateUserDtoValidatorForApiUser(), new CreateUserDto("jan@example.com", "Jan", "r"), new CreateUserDto("jan", "Jan", "r"), "Identy" },
                new object[] { new CreateUserDtoValidatorForWindowsUser(), new CreateUserDto("DOM\\jan", "Jan", "r"), new CreateUserDto("DOM\\jan", "Jan", ""), "ParentId" },
                new object[] { new UpdateUserDtoValidator(), new UpdateUserDto("u", "Jan"), new UpdateUserDto("u", ""), "Name" },
                new object[] { new CreateRoleDtoValidator(), new CreateRoleDto("Admins", RoleType.ApiUser), new CreateRoleDto("", RoleType.ApiUser), "Name" },
                new object[] { new UpdateRoleDtoValidator(), new UpdateRoleDto("r", "Admins"), new UpdateRoleDto("r", null), "Name" },
                new object[] { new CreateStationGroupDtoValidator(), new CreateStationGroupDto("Sala 1"), new CreateStationGroupDto(""), "Name" },
                new object[] { new UpdateStationDtoValidator(), new UpdateStationDto("s", "PC1"), new UpdateStationDto("s", ""), "Name" },
                new object[] { new UpdateStationGroupDtoValidator(), new UpdateStationGroupDto("g", "Sala 1"), new UpdateStationGroupDto("g", null), "Name" },
                new object[] { new CrmForgotPasswordDtoValidator(), new CrmForgotPasswordDto("jan@example.com", "ola@example.com"), new CrmForgotPasswordDto("jan@example.com", "ola"), "EmailToSendLink" },
            };
        }

        [Theory]
        [MemberData(nameof(Requests))]
        public void EachValidatorAcceptsAGoodRequestAndNamesTheBrokenRule(IValidator validator, object good, object bad, string brokenProperty)
        {
            Assert.True(Check(validator, good).IsValid);
            // An exact array match means a bad request that also broke a second rule fails this
            // test.
            Assert.Equal(new[] { brokenProperty }, Broken(validator, bad));
        }

        [Fact]
        public void AMissingDateIsRefused()
        {
            // The parameterless request leaves both dates at default, and both are named in
            // declaration order.
            Assert.Equal(new[] { "StartDate", "EndDate" }, Broken(new GetCrmClientsWithToManyStationsDtoValidator(), new GetCrmClientsWithToManyStationsDto()));
            // default(DateTime) counts as a missing date even when the start date is given.
            Assert.Equal(new[] { "EndDate" }, Broken(new GetCrmClientActiveStationsDtoValidator(), new GetCrmClientActiveStationsDto("stub", new DateTime(2026, 12, 1), default(DateTime))));
        }

        /// <summary>
        /// Each request type has routes of its own, and each route's placeholders name its properties.
        /// </summary>
        [Fact]
        public void RoutesAreDistinctAndBindTheirPlaceholders()
        {
            // Every Route attribute in the DTO assembly, paired with its type. A route with no
            // verbs is grouped as "ANY".
            var routes = typeof(GetClientDto).Assembly.GetTypes()
                .SelectMany(type => type.GetCustomAttributes(typeof(ServiceStack.RouteAttribute), false).Cast<ServiceStack.RouteAttribute>()
                    .Select(route => new { type, route.Path, Verb = route.Verbs ?? "ANY" })).ToList();
            // Two types clash when they share a verb and a path that matches ignoring case. "ANY"
            // and a named verb on the same path are not compared with each other.
            Assert.Empty(routes.GroupBy(r => r.Verb + " " + r.Path.ToLowerInvariant()).Where(g => g.Select(r => r.type).Distinct().Count() > 1).Select(g => g.Key));
            // Each {name} placeholder must match a public instance property, ignoring case.
            // Placeholders holding non-word characters, such as a trailing *, do not match the
            // pattern and go unchecked.
            Assert.Empty(routes.SelectMany(r => Regex.Matches(r.Path, @"\{(\w+)\}").Cast<Match>()
                .Where(m => r.type.GetProperty(m.Groups[1].Value, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) == null)
                .Select(m => r.type.Name + " " + r.Path)));
        }

        [Fact]
        public void LengthsHoldAtTheirBounds()
        {
            var validator = new CreateCrmClientDtoValidator();
            // Applies one change to a fresh valid request and returns the properties it breaks.
            Func<Action<CreateCrmClientDto>, string[]> broken = change => { var dto = CrmClient(); change(dto); return Broken(validator, dto); };
            // Name length is accepted from 3 to 128 characters, both ends included.
            Assert.Empty(broken(d => d.Name = new string('n', 3)));
            Assert.Empty(broken(d => d.Name = new string('n', 128)));
            Assert.Equal(new[] { "Name" }, broken(d => d.Name = new string('n', 2)));
            Assert.Equal(new[] { "Name" }, broken(d => d.Name = new string('n', 129)));
            // A null password passes, so its length rules apply only when a password is given.
            // Empty and 5 characters are both refused.
            Assert.Empty(broken(d => d.UserPassword = null));
            Assert.Equal(new[] { "UserPassword" }, broken(d => d.UserPassword = ""));
            Assert.Equal(new[] { "UserPassword" }, broken(d => d.UserPassword = "12345"));

            var password = new ChangePasswordDtoValidator();
            // New passwords and user names allow at most 64 characters: 64 passes, 65 fails.
            Assert.True(Check(password, new ChangePasswordDto("old", new string('p', 64))).IsValid);
            Assert.False(Check(password, new ChangePasswordDto("old", new string('p', 65))).IsValid);
            Assert.True(Check(new UpdateUserDtoValidator(), new UpdateUserDto("u", new string('n', 64))).IsValid);
            Assert.False(Check(new UpdateUserDtoValidator(), new UpdateUserDto("u", new string('n', 65))).IsValid);
        }

        [Fact]
        public void EmailMustBeGivenAndWellFormed()
        {
            var validator = new CreateCrmClientDtoValidator();
            var missing = CrmClient();
            missing.UserEmail = null;
            var malformed = CrmClient();
            malformed.UserEmail = "admin.example.com";
            // A null address and a badly formed one each name UserEmail alone.
            Assert.Equal(new[] { "UserEmail" }, Broken(validator, missing));
            Assert.Equal(new[] { "UserEmail" }, Broken(validator, malformed));
            // Without NotEmpty an absent address passes the format rule.
            Assert.True(Check(new CrmSendTestMailsDtoValidator(), new CrmSendTestMailsDto(null)).IsValid);
        }

        /// <summary>
        /// NONE is refused as a client type, and at least one station is required.
        /// </summary>
        [Fact]
        public void ClientTypeNoneAndNoStationsAreRefused()
        {
            var validator = new UpdateCrmClientDtoValidator();
            Assert.Equal(new[] { "ClientType" }, Broken(validator, CrmUpdate(OpiekunClientType.NONE, 5)));
            Assert.Equal(new[] { "MaxStations" }, Broken(validator, CrmUpdate(OpiekunClientType.TEST, 0)));
            Assert.True(Check(validator, CrmUpdate(OpiekunClientType.TEST, 1)).IsValid);
            // Single() holds because NONE breaks only the ClientType rule, whose error code is
            // "NotAllowed".
            Assert.Equal("NotAllowed", Check(validator, CrmUpdate(OpiekunClientType.NONE, 5)).Errors.Single().ErrorCode);
        }

        [Fact]
        public void CategoryStateMustBeOneOfTheThreeCodes()
        {
            var update = new UpdateUrlCategoryDtoValidator();
            // On update the state may be null or one of '0', '1', '2'.
            Assert.True(Check(update, new UpdateUrlCategoryDto("c", "n", null)).IsValid);
            Assert.True(Check(update, new UpdateUrlCategoryDto("c", "n", '0')).IsValid);
            Assert.True(Check(update, new UpdateUrlCategoryDto("c", "n", '2')).IsValid);
            var refused = Check(update, new UpdateUrlCategoryDto("c", "n", 'x')).Errors.Single();
            Assert.Equal("MustBeInList", refused.ErrorCode);
            // The message text is checked word for word, so changing it breaks this test.
            Assert.Equal("Property State must be in list (0,1,2) or null", refused.ErrorMessage);

            var create = new CreateUrlCategoryDtoValidator();
            Assert.True(Check(create, new CreateUrlCategoryDto("n", '2')).IsValid);
            Assert.Equal(new[] { "State" }, Broken(create, new CreateUrlCategoryDto("n", '3')));
            // On create there is no null state, and the default char '\0' is refused like any
            // other code outside the list.
            Assert.Equal(new[] { "State" }, Broken(create, new CreateUrlCategoryDto("n", '\0')));
        }

        /// <summary>
        /// A bare type lets the string list rules be tested apart from any request.
        /// </summary>
        class Setting
        {
            public string Value { get; set; }
        }

        class InListValidator : ServiceStack.FluentValidation.AbstractValidator<Setting>
        {
            public InListValidator(bool orNull)
            {
                // The list is given as one comma-separated string.
                if (orNull)
                    RuleFor(s => s.Value).SetValidator(new StringInListOrNullValidator("Allow,Block"));
                else
                    RuleFor(s => s.Value).SetValidator(new StringInListValidator("Allow,Block"));
            }
        }

        [Fact]
        public void StringListRulesIgnoreCaseAndDifferOnNull()
        {
            var strict = new InListValidator(false);
            var orNull = new InListValidator(true);
            // Matching ignores case, so "block" matches "Block".
            Assert.True(Check(strict, new Setting { Value = "block" }).IsValid);
            Assert.False(Check(strict, new Setting { Value = "Check" }).IsValid);
            // Only the OrNull rule accepts null. Neither trims, so " Block" with a leading space
            // fails.
            Assert.False(Check(strict, new Setting { Value = null }).IsValid);
            Assert.True(Check(orNull, new Setting { Value = null }).IsValid);
            Assert.False(Check(orNull, new Setting { Value = " Block" }).IsValid);
        }
    }
}
