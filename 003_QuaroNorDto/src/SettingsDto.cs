/*
 * Model settings as groups of string key/value pairs identified by a group Id. The requests read
 * one group, set one key on one group named in the path, or set one key on every group in an id
 * list. The validators here require group id, key and value to be present but let empty strings
 * through.
 */
using QuaroNor.Dto.Interface;
using ServiceStack;
using ServiceStack.FluentValidation;
using System.Collections.Generic;

namespace QuaroNor.Dto {
    public class SettingsItemDto {
        public SettingsItemDto(string key, string value) {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class SettingsGroupDto : ObjectWithId {
        /// <summary>
        /// Stores the given list itself, so a null list leaves Items null.
        /// </summary>
        public SettingsGroupDto(string id, List<SettingsItemDto> items) : base(id) {
            Items = items;
        }

        public List<SettingsItemDto> Items { get; set; }
    }

    [Route("/settings", "GET")]
    public class GetSettingsGroupDto : ObjectWithId, IReturnItemList<SettingsGroupDto> {
        /// <summary>
        /// With no {Id} segment in the route, Id has to come from the query string.
        /// </summary>
        public GetSettingsGroupDto(string id) : base(id) { }
    }

    /// <summary>
    /// PUT /settings/{Id} changes a single key on the group that Id names.
    /// </summary>
    [Route("/settings/{Id}", "PUT")]
    public class UpdateSettingsItemDto : ObjectWithId, IReturn<SettingsGroupDto> {
        public UpdateSettingsItemDto(string id, string key, string value) : base(id) {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// PUT /settings applies one key and value to every id in IdList.
    /// </summary>
    [Route("/settings", "PUT")]
    public class UpdateSettingsItemListDto : IReturnItemList<SettingsGroupDto> {
        public UpdateSettingsItemListDto(List<string> idList, string key, string value) {
            IdList = idList;
            Key = key;
            Value = value;
        }

        public List<string> IdList { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class GetSettingsGroupDtoValidator : AbstractValidator<GetSettingsGroupDto> {

        public GetSettingsGroupDtoValidator() {
            // NotNull fails only on null, so an empty string id passes, unlike the NotEmpty rules
            // used elsewhere.
            RuleFor(r => r.Id).NotNull();
        }
    }

    public class UpdateSettingsItemDtoValidator : AbstractValidator<UpdateSettingsItemDto> {

        public UpdateSettingsItemDtoValidator() {
            // All three must be present, but an empty Value is accepted, so a setting can be set
            // to "".
            RuleFor(r => r.Id).NotNull();
            RuleFor(r => r.Key).NotNull();
            RuleFor(r => r.Value).NotNull();
        }
    }

    public class SettingsItemDtoValidator : AbstractValidator<SettingsItemDto> {
        public SettingsItemDtoValidator() {
            // Same presence rules applied to a single key/value pair.
            RuleFor(r => r.Key).NotNull();
            RuleFor(r => r.Value).NotNull();
        }
    }
}
