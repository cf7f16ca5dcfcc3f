using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuaroNor.Dto;
using QuaroNor.Dto.Agent;
using QuaroNor.Dto.Consts;
using Xunit;

namespace Tests
{
    public class LookupTests
    {
        static StationDto Station(string id)
        {
            return new StationDto { Id = id, Name = "PC " + id };
        }

        /// <summary>
        /// Stations are shared objects because parent lookup by station compares references, as the
        /// miss test shows.
        /// </summary>
        static readonly StationDto Pc1 = Station("s1"), Pc2 = Station("s2"), Pc3 = Station("s3");

        static CollectionFinder<StationGroupDto, StationDto> Finder()
        {
            var groups = new List<StationGroupDto> {
                new StationGroupDto("Sala 1") { Id = "g1", SubItems = new List<StationDto> { Pc1, Pc2 } },
                new StationGroupDto("Pusta") { Id = "g2" },
                new StationGroupDto("Sala 2") { Id = "g3", SubItems = new List<StationDto> { Pc3 } },
            };
            // The factory builds the exception thrown by every OrThrow method, with the missing id
            // in its message.
            return new CollectionFinder<StationGroupDto, StationDto>(groups, id => new KeyNotFoundException("no " + id));
        }

        [Fact]
        public void FinderLooksUpGroupsStationsAndTheirParents()
        {
            var finder = Finder();
            Assert.Equal("Sala 2", finder.ById("g3").Name);
            Assert.Same(Pc2, finder.SubItemById("s2"));
            Assert.Equal("g3", finder.ParentForSubItem("s3").Id);
            Assert.Equal("g1", finder.ParentForSubItemOrThrow(Pc1).Id);
            Assert.Equal(new[] { Pc1, Pc2, Pc3 }, finder.AllSubItemsAsList());
            // The filter keeps the group order of the stations it lets through.
            Assert.Equal(new[] { Pc1, Pc3 }, finder.AllSubItemsAsList(s => s.Id != "s2"));
        }

        [Fact]
        public void MissesGiveNullOrTheCallersException()
        {
            var finder = Finder();
            // Id matching is case-sensitive: "G1" does not find "g1".
            Assert.Null(finder.ById("G1"));
            Assert.Null(finder.SubItemById("s9"));
            Assert.Null(finder.ParentForSubItem(Station("s1")));
            Assert.Equal("no g9", Assert.Throws<KeyNotFoundException>(() => finder.ByIdOrThrow("g9")).Message);
            Assert.Equal("no s9", Assert.Throws<KeyNotFoundException>(() => finder.SubItemByIdOrThrow("s9")).Message);
            Assert.Equal("no s9", Assert.Throws<KeyNotFoundException>(() => finder.ParentForSubItemOrThrow("s9")).Message);
            // A station equal by id but not the same object has no parent.
            Assert.Equal("no s1", Assert.Throws<KeyNotFoundException>(() => finder.ParentForSubItemOrThrow(Station("s1"))).Message);
        }

        [Fact]
        public void SystemCategoriesAreKnownByTheirIdPrefix()
        {
            // Only ids starting with lowercase "ca" are system categories. Any other id, an
            // uppercase prefix, or no id at all counts as a user category.
            var system = new UrlCategoryDto("Reklamy", CategoryState.Block) { Id = "ca0000000000000000000001" };
            var user = new UrlCategoryDto("Moje", CategoryState.Allow) { Id = "5f1c00000000000000000001" };
            Assert.True(system.IsSystemCategory());
            Assert.False(system.IsUserCategory());
            Assert.True(user.IsUserCategory());
            Assert.True(new UrlCategoryDto("Nowa", CategoryState.Check).IsUserCategory());
            Assert.False(DtoExtensions.IsSystemCategoryId("CA0000000000000000000001"));
            Assert.True(DtoExtensions.IsUserCategoryId(null));
        }

        [Fact]
        public void EveryPermissionCarriesItsCatalogueAttributes()
        {
            // Every public const permission must have its name as its value, a define attribute,
            // and a display name.
            var fields = typeof(Permissions).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral).ToList();
            Assert.NotEmpty(fields);
            foreach (FieldInfo field in fields)
            {
                Assert.Equal(field.Name, field.GetRawConstantValue());
                Assert.NotNull(field.GetCustomAttribute<PermisssionDefineAttribute>());
                Assert.False(string.IsNullOrEmpty(field.GetCustomAttribute<PermissionNameAttribute>().DisplayName));
            }
            var define = typeof(Permissions).GetField(Permissions.RemoteHardwareAccess).GetCustomAttribute<PermisssionDefineAttribute>();
            Assert.Equal(RoleType.ApiUser, define.RoleType);
            Assert.Equal(PermissionType.Remote, define.PermissionType);
            Assert.Equal(PermissionValueType.RemoteControl, define.ValueType);
            // Every permission must carry PermissionCanBeUpdatedByUserAttribute, or this lookup
            // fails. ApiAdmin is the only one users cannot update.
            Assert.Equal(new[] { Permissions.ApiAdmin },
                fields.Where(f => !f.GetCustomAttribute<PermissionCanBeUpdatedByUserAttribute>().Allowed).Select(f => f.Name));
        }

        [Fact]
        public void InstallLogReadsItsSystemInfoText()
        {
            // The system info text holds key=value pairs split by ';' or a newline.
            var log = new AgentInstallLogDto("c", "s", AgentInstallLogOperation.AgentInstall, "127.0.0.1", "pc", "2.1",
                "setupver=2.1.7;winos=Windows 10 Pro\nis64bit=1");
            Assert.Equal("2.1.7", log.InstalledVersion);
            Assert.Equal("Windows 10 Pro", log.WinOs);
            // Only "1" sets Is64Bit, so "true" leaves it false. A missing key reads as "".
            Assert.True(log.Is64Bit);

            var bare = new AgentInstallLogDto("c", "s", AgentInstallLogOperation.AgentUpdate, "127.0.0.1", "pc", "2.1", "is64bit=true");
            Assert.Equal("", bare.InstalledVersion);
            Assert.Equal("", bare.WinOs);
            Assert.False(bare.Is64Bit);
        }
    }
}
