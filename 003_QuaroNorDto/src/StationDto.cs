/*
 * Model stations and a tree of station groups, and the requests to create, read, list, update and
 * delete them. A group names its parent through ParentId and holds its stations in SubItems.
 * Create and update requests take an optional parent id that defaults to null. With the {Id}
 * routes the path supplies Id. The validators require a non-blank Name on create and on both
 * updates.
 */
using QuaroNor.Dto.Interface;
using ServiceStack;
using ServiceStack.FluentValidation;
using System.Collections.Generic;

namespace QuaroNor.Dto {
    /// <summary>
    /// IHasParentId with its own type makes ParentId another group's Id;
    /// IHasSubItems&lt;StationDto&gt; lets it serve as the parent type of the two-type
    /// CollectionFinder.
    /// </summary>
    public class StationGroupDto : ObjectWithId, IHasParentId<StationGroupDto>, IHasSubItems<StationDto> {
        public StationGroupDto() { }
        public StationGroupDto(string name) { Name = name; }

        public string Name { get; set; }
        public string ParentId { get; set; }
        /// <summary>
        /// May be null; CollectionFinder skips groups whose SubItems is null.
        /// </summary>
        public List<StationDto> SubItems { get; set; }
    }

    public class StationDto : ObjectWithId {
        public string IpAddr { get; set; }
        /// <summary>
        /// A station can carry several MAC addresses, held as plain strings with no format check
        /// here.
        /// </summary>
        public List<string> MacList { get; set; }
        public string Name { get; set; }

        public StationDto() { }
    }

    [Route("/stationgroup", "POST")]
    public class CreateStationGroupDto : IReturn<StationGroupDto>, IHasParentId<StationGroupDto> {
        public CreateStationGroupDto(string name, string parentId = null) {
            Name = name;
            ParentId = parentId;
        }
        public string Name { get; set; }
        public string ParentId { get; set; }
    }

    [Route("/station/{Id}", "GET")]
    public class GetStationDto : ObjectWithId, IReturn<StationDto> {
        public GetStationDto(string id) : base(id) { }
    }

    [Route("/stationgroup/{Id}", "GET")]
    public class GetStationGroupDto : ObjectWithId, IReturn<StationGroupDto> {
        public GetStationGroupDto(string id) : base(id) { }
    }

    [Route("/stationgroup", "GET")]
    public class GetStationGroupListDto : IReturnItemList<StationGroupDto> { }

    /// <summary>
    /// With the {Id} route the path fills Id; with the bare route Id must arrive in the request
    /// body.
    /// </summary>
    [Route("/stationgroup", "PUT")]
    [Route("/stationgroup/{Id}", "PUT")]
    public class UpdateStationGroupDto : ObjectWithId, IReturn<StationGroupDto> {
        public UpdateStationGroupDto(string id, string name, string parentId = null) : base(id) {
            Name = name;
            ParentId = parentId;
        }
        public string Name { get; set; }
        public string ParentId { get; set; }
    }

    [Route("/stationgroup", "DELETE")]
    [Route("/stationgroup/{Id}", "DELETE")]
    public class DeleteStationGroupDto : ObjectWithId {
        public DeleteStationGroupDto(string id) : base(id) {}
    }

    [Route("/station", "DELETE")]
    [Route("/station/{Id}", "DELETE")]
    public class DeleteStationDto : ObjectWithId {
        public DeleteStationDto(string id) : base(id) { }
    }

    [Route("/station", "PUT")]
    [Route("/station/{Id}", "PUT")]
    public class UpdateStationDto : ObjectWithId, IReturn<StationDto> {
        public UpdateStationDto(string id, string name, string parentId = null) : base(id) {
            Name = name;
            ParentId = parentId;
        }
        public string Name { get; set; }
        public string ParentId { get; set; }
    }

    public class CreateStationGroupDtoValidator : AbstractValidator<CreateStationGroupDto> {
        public CreateStationGroupDtoValidator() {
            // NotEmpty fails on null, "" and whitespace such as "  "; ParentId is not checked, so
            // a root group needs none.
            RuleFor(r => r.Name).NotEmpty();
        }
    }

    public class UpdateStationDtoValidator : AbstractValidator<UpdateStationDto> {
        public UpdateStationDtoValidator() {
            // Only Name is validated; these rules do not require Id.
            RuleFor(r => r.Name).NotEmpty();
        }
    }

    public class UpdateStationGroupDtoValidator : AbstractValidator<UpdateStationGroupDto> {
        public UpdateStationGroupDtoValidator() {
            // Same rule as for stations: a blank name fails, while Id and ParentId are not
            // checked.
            RuleFor(r => r.Name).NotEmpty();
        }
    }
}
