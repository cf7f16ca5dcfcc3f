/*
 * Requests to read one station's settings group, read all stations' groups, and set one key to one
 * value on a list of stations. Settings come back in the SettingsGroupDto shape.
 */
using QuaroNor.Dto.Interface;
using ServiceStack;
using ServiceStack.FluentValidation;
using System.Collections.Generic;

namespace QuaroNor.Dto {
    [Route("/stationsettings", "GET")]
    [Route("/stationsettings/{Id}", "GET")]
    public class GetStationSettingsDto : ObjectWithId, IReturn<SettingsGroupDto> {
        /// <summary>
        /// Leaves Id null, as when /stationsettings is called without an id segment.
        /// </summary>
        public GetStationSettingsDto() { }
        public GetStationSettingsDto(string id) : base(id) { }
    }

    [Route("/allstationsettings", "GET")]
    public class GetAllStationSettingsDto : IReturnItemList<SettingsGroupDto> {
        public GetAllStationSettingsDto() { }
    }

    [Route("/stationsettings", "PUT")]
    public class UpdateStationSettingsDto : IReturnItemList<SettingsGroupDto> {

        public UpdateStationSettingsDto(List<string> idList, string key, string value) {
            IdList = idList;
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Wraps one station id in a one-element list, so single and bulk updates share the IdList
        /// shape.
        /// </summary>
        public UpdateStationSettingsDto(string stationId, string key, string value) : this (new List<string>() { stationId }, key, value) { }

        public List<string> IdList { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class StationChangeSettingsDtoValidator : AbstractValidator<UpdateStationSettingsDto> {

        public StationChangeSettingsDtoValidator() {
            RuleFor(r => r.Key).NotEmpty();
            // Unlike the general settings validator, an empty Value is rejected here.
            RuleFor(r => r.Value).NotEmpty();
            // NotEmpty on a list fails only for null or zero entries and does not look inside it,
            // so a list holding a blank id passes.
            RuleFor(r => r.IdList).NotEmpty();
        }
    }
}
