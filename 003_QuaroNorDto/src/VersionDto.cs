/*
 * Pairs a name with an integer version number, and GET /versions returns a list of them; the
 * parameterless constructor leaves Name null and Version 0.
 */
using ServiceStack;
using System;
using QuaroNor.Dto.Interface;

namespace QuaroNor.Dto {
    public class VersionDto {
        public VersionDto() { }
        public VersionDto(string name, int version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; set; }
        public int Version { get; set; }
    }

    [Route("/versions", "GET")]
    public class GetVersionListDto : IReturnItemList<VersionDto> { }
}
