using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using FileTransfer;
using QuaroNor.Dto;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sign-in, the station tree and the synced lists, against the stand-in server.
    /// </summary>
    public class SessionTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own dispatcher
        /// and queue.
        /// </summary>
        private readonly SyncEventDispatcher dispatcher = new SyncEventDispatcher(new QueueContext());

        [Fact]
        public void SignInIsAcceptedOnlyWithTheRightLoginAndPassword()
        {
            using (var server = new StandInServer())
            {
                var refused = new ApiSession(dispatcher, "session.log", server.ApiUrl, server.RouterEndpoint);
                // A wrong password and null credentials both come back as false rather than an
                // exception.
                Assert.False(refused.LogOn(StandInServer.Login, "wrong", server.Folder));
                Assert.False(refused.LogOn(null, null, server.Folder));
                Assert.False(refused.IsLoggedOn);
                // A refused sign-in must leave the REST session uninitialized, not half set up.
                Assert.False(refused.RestService.Session.IsInitialized);

                ApiSession session = server.SignIn(dispatcher);
                Assert.True(session.IsLoggedOn);
                Assert.Equal(StandInServer.Login, session.UserLogin);
                Assert.Equal("c-0001", session.ClientDto.Id);
                Assert.Equal("r-admin", session.CurrentUserRole.Id);
                session.Terminate(true);
            }
        }

        [Fact]
        public void MainWindowShowsTheServersGroupsAndStations()
        {
            using (var server = new StandInServer())
            {
                ApiSession session = server.SignIn(dispatcher);
                var settings = new ClientSettings();
                var stations = new StationItemList();
                // The file sits beside the assembly under the name the resource gives, so MainForm
                // finds it when constructed. It is deleted in finally so no other test reads it.
                string ini = Path.Combine(Path.GetDirectoryName(typeof(ClientSettings).Assembly.Location), ResourceLookup.GetString(263));
                File.WriteAllText(ini, "[" + ResourceLookup.GetString(190) + "]\n" + ApplicationSettingKeys.StationTreeListFont + "=Courier New, 11pt\n");
                try
                {
                    using (var form = new MainForm(new ContainerResolver(new StructureMap.Container(), new List<Type>()), dispatcher, session, stations, settings))
                    {
                        // The list is flat: each group is followed by its own stations, in the
                        // server's order.
                        Assert.Equal(new[] { "g-office", "s-01", "s-02", "g-class", "s-03", "s-04", "g-store", "s-05" }, stations.Select(item => item.Id));
                        Assert.EndsWith("(" + settings.HardwareHash + ")", form.Text);
                        Assert.Equal(11, AppearanceObject.DefaultFont.Size);

                        TreeList tree = ProgramContainer.Field<TreeList>(form, "agentTreeList");
                        // g-store is in the list but gets no root node, so the tree does not
                        // simply mirror the groups.
                        Assert.Equal(new[] { "g-office", "g-class" }, tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(node => ((StationItem)tree.GetDataRecordByNode(node)).Id));
                        var office = tree.Nodes[0];
                        Assert.Equal(0, office.ImageIndex);
                        Assert.Equal(new[] { 2, 2, 0 }, office.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(node => node.ImageIndex));
                    }
                }
                finally
                {
                    File.Delete(ini);
                    // AppearanceObject.DefaultFont is static, so the 11pt font would leak into
                    // later tests unless it is reset.
                    AppearanceObject.DefaultFont = Control.DefaultFont;
                }
                session.Terminate(true);
            }
        }

        [Fact]
        public void ListsComeFromTheServerFirstThenFromTheCacheWhileTheirVersionsStay()
        {
            using (var server = new StandInServer())
            {
                // Both sign-ins below get this same folder. Sharing it is what lets the second one
                // read from the cache.
                string cache = Directory.CreateDirectory(Path.Combine(server.Folder, "cache")).FullName;
                ApiSession first = server.SignIn(dispatcher, cache);
                Assert.Equal(new[] { ListSource.Server, ListSource.Server, ListSource.Server, ListSource.Server },
                    new[] { first.RoleUsers.Source, first.StationGroups.Source, first.SettingsGroups.Source, first.UrlCategories.Source });
                first.Terminate(true);

                // The second sign-in comes only after the first session has terminated.
                ApiSession second = server.SignIn(dispatcher, cache);
                Assert.Equal(new[] { ListSource.Cache, ListSource.Cache, ListSource.Cache, ListSource.Cache },
                    new[] { second.RoleUsers.Source, second.StationGroups.Source, second.SettingsGroups.Source, second.UrlCategories.Source });
                Assert.Equal(new[] { "g-office", "g-class", "g-store" }, second.StationGroups.Select(group => group.Id));
                Assert.Equal("127.0.0.1:" + (server.AgentPort + 4), second.StationGroups.Find.SubItemById("s-05").IpAddr);
                Assert.Equal(new[] { "url-01", "url-02", "url-03" }, second.UrlCategories.Find.AllSubItemsAsList().Select(url => url.Id));
                second.Terminate(true);
            }
        }

        [Fact]
        public void ARemovalIsAppliedLocallyWhenTheVersionMovedByOneElseTheListReloads()
        {
            using (var server = new StandInServer())
            {
                ApiSession session = server.SignIn(dispatcher);
                SubItemBindingList<RoleDto, UserDto> roles = session.RoleUsers;
                RoleDto pupils = roles.FindById("r-pupils");
                // The rename is local only. It survives just as long as the list is not reloaded.
                pupils.Name = "renamed here";

                // Each of these removals moves the server version by exactly one, so both are
                // applied without a reload.
                roles.DeleteSubItemById("u-w1");
                roles.RemoveById("r-teachers");
                Assert.Null(roles.Find.SubItemById("u-w1"));
                Assert.Null(roles.FindById("r-teachers"));
                // Applied locally: the list was not reloaded, so the local name stays.
                Assert.Equal("renamed here", pupils.Name);

                // Another console removes a user, so the next removal moves the version by two.
                ApiSession other = server.SignIn(dispatcher);
                other.RoleUsers.DeleteSubItemById("u-w2");
                roles.DeleteSubItemById("u-oper");
                Assert.Null(roles.Find.SubItemById("u-oper"));
                Assert.Null(roles.Find.SubItemById("u-w2"));
                // pupils still points to the same object, so the reload overwrote that instance in
                // place rather than replacing it.
                Assert.Equal("Pupils", pupils.Name);

                // Another console removes a role: the refresh deletes its row where a grid hears it.
                var deleted = new List<int>();
                roles.ListChanged += (sender, e) => { if (e.ListChangedType == ListChangedType.ItemDeleted) deleted.Add(e.NewIndex); };
                // The index is taken before the removal, because ItemDeleted reports the index the
                // row had.
                int operators = roles.IndexOf(roles.FindById("r-oper"));
                other.RoleUsers.RemoveById("r-oper");
                // The other console's removal is not pushed here. Only this explicit Refresh
                // brings it in.
                roles.Refresh();
                Assert.Null(roles.FindById("r-oper"));
                Assert.Equal(new[] { operators }, deleted);
                other.Terminate(true);
                session.Terminate(true);
            }
        }
    }
}
