using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using FileTransfer;
using QuaroNor.Console.Util;
using QuaroNor.Dto;
using QuaroNor.Dto.Dtos;
using QuaroNor.Dto.Interface;
using Xunit;

namespace Tests
{
    public class ConsoleHelperTests
    {
        [Fact]
        public void RefreshChoicesGiveTheirSeconds()
        {
            // Each refresh choice text gives its period in seconds: "No refresh" gives 0 and "2
            // minutes" gives 120.
            Assert.Equal(0, "No refresh".AsRepositoryRefreshTime());
            Assert.Equal(5, "5 seconds".AsRepositoryRefreshTime());
            Assert.Equal(120, "2 minutes".AsRepositoryRefreshTime());
            using (var editor = new ComboBoxEdit())
            {
                editor.EditValue = "30 seconds";
                Assert.Equal(30, editor.AsRepositoryRefreshTime());
            }

            var item = new BarEditItem { EditValue = "10 seconds" };
            var choices = new[] { "No refresh", "10 seconds" };
            // A value that is among the choices stays as it is. "7 seconds" is not among them, so
            // the test expects "No refresh", the first choice.
            item.SetEditValueBounds(choices);
            Assert.Equal("10 seconds", item.EditValue);
            item.EditValue = "7 seconds";
            item.SetEditValueBounds(choices);
            Assert.Equal("No refresh", item.EditValue);
        }

        [Fact]
        public void QueryFiltersCarryTheirOperatorAndInvariantValue()
        {
            var day = new DateTime(2026, 12, 14, 0, 0, 0, DateTimeKind.Utc);
            DataQueryFilterDto from = "LastUpdate".GreaterThanOrEqual(day);
            Assert.Equal("LastUpdate", from.Field);
            Assert.Equal(DataQueryFilterOperator.Gte, from.Operator);
            // The value is sent as round-trip text independent of culture, with seven fraction
            // digits and a trailing Z for this UTC time.
            Assert.Equal("2026-12-14T00:00:00.0000000Z", from.Value);
            Assert.Equal(DataQueryFilterOperator.Lt, "LastUpdate".Less(day).Operator);
            DataQueryFilterDto after = "Id".GreaterThan("5f1c");
            Assert.Equal(DataQueryFilterOperator.Gt, after.Operator);
            Assert.Equal("5f1c", after.Value);
        }

        [Fact]
        public void ExceptionContextIsAttachedAndShownInTheReport()
        {
            var ex = new InvalidOperationException("broken");
            ex.WithData("form", true);
            ExceptionLogger.Note(ex, "while saving");
            // Data values come back in the order they were added. The bool given to WithData is
            // stored as the text "True".
            Assert.Equal(new object[] { "form", "True", "while saving" }, ex.Data.Values.Cast<object>());

            ExceptionLogger.SessionDescription = "session 42";
            string details = ExceptionLogger.Details(ex);
            Assert.StartsWith(ex.ToString(), details);
            Assert.Contains("session 42", details);
            // The note is the third Data entry, so the report numbers it as context 3.
            Assert.Contains("Context 3: while saving", details);
        }

        [Fact]
        public void StationListHoldsGroupsEachFollowedByItsStations()
        {
            var pc1 = new StationDto { Id = "s1", Name = "PC1", IpAddr = "10.0.0.1" };
            var pc2 = new StationDto { Id = "s2", Name = "PC2" };
            var pc3 = new StationDto { Id = "s3", Name = "PC3" };
            var list = new StationItemList();
            list.Load(new[] {
                new StationGroupDto("Sala 1") { Id = "g1", SubItems = new List<StationDto> { pc1, pc2 } },
                new StationGroupDto("Sala 2") { Id = "g2", ParentId = "g1", SubItems = new List<StationDto> { pc3 } },
            });

            // Each group comes directly before its own stations, so the later group g2 follows
            // station s2 of g1.
            Assert.Equal(new[] { "g1", "s1", "s2", "g2", "s3" }, list.Select(item => item.Id));
            // A station takes its group's Id as parent, while group g2 keeps the ParentId it was
            // given.
            Assert.Equal(new[] { null, "g1", "g1", "g1", "g2" }, list.Select(item => item.ParentId));
            StationItem first = list[1];
            // The related stations of s1 are the other stations in its group, without s1 itself.
            Assert.Equal(new[] { "s2" }, list.GetRelatedStations(first).Select(item => item.Id));
            // The key is the station's IP address when one is set.
            Assert.Equal("10.0.0.1", first.GetKey());
            Assert.Equal(0, list[0].ImageIndex);
            // Here a group has image 0 and an offline station has image 2. Once the station is
            // online its image is 1, and as a local station its state image is 0.
            Assert.Equal(2, first.ImageIndex);
            first.IsOnline = true;
            first.IsLocal = true;
            Assert.Equal(1, first.ImageIndex);
            Assert.Equal(0, first.StateImageIndex);
        }

        [Fact]
        public void BasicPropertiesUpdateCopiesEveryReadWriteProperty()
        {
            var stored = new RoleDto("r1", "Admins", RoleType.ApiUser);
            var updated = new RoleDto("r1", "Teachers", RoleType.WindowsUser) { SubItems = new List<UserDto>() };
            // The stored instance is returned and changed in place. SubItems is copied as a
            // reference, not rebuilt.
            Assert.Same(stored, AppBootstrap.BasicPropertiesUpdate(updated, stored));
            Assert.Equal("Teachers", stored.Name);
            Assert.Equal(RoleType.WindowsUser, stored.Type);
            Assert.Same(updated.SubItems, stored.SubItems);
        }

        /// <summary>
        /// Posted callbacks run at once on the calling thread, so the effects of ShowMessage can be
        /// asserted right after it.
        /// </summary>
        class InlineContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                d(state);
            }
        }

        class ConnectionHandler : IEventHandler<ConnectionState>
        {
            public readonly List<bool> Seen = new List<bool>();

            public void HandleEvent(ConnectionState @event)
            {
                Seen.Add(@event.IsConnected);
            }
        }

        [Fact]
        public void DispatcherHandsEachMessageToTheHandlersOfItsType()
        {
            var dispatcher = new SyncEventDispatcher(new InlineContext());
            var handler = new ConnectionHandler();
            var urls = new List<string>();
            dispatcher.Add(handler);
            dispatcher.Register<ServiceUrl>(url => urls.Add(url.Url));

            dispatcher.ShowMessage(new ServiceUrl("http://127.0.0.1/"));
            dispatcher.ShowMessage(new ConnectionState(true));
            dispatcher.Remove(handler);
            // This message arrives after Remove, so the handler records only the earlier true.
            dispatcher.ShowMessage(new ConnectionState(false));

            Assert.Equal(new[] { "http://127.0.0.1/" }, urls);
            Assert.Equal(new[] { true }, handler.Seen);
        }

        [Fact]
        public void WhatTheContainerBuildsThatHandlesEventsIsHandedToTheDispatcher()
        {
            var dispatcher = new SyncEventDispatcher(new InlineContext());
            var container = new StructureMap.Container(x =>
            {
                x.For<IGenericHandler>().Use(dispatcher);
                // The handler is never added by hand, so only this interceptor policy can hand the
                // instance the container builds to the dispatcher.
                x.Policies.Interceptors(new InterceptorPolicy());
            });
            var handler = container.GetInstance<ConnectionHandler>();
            dispatcher.ShowMessage(new ConnectionState(false));
            Assert.Equal(new[] { false }, handler.Seen);
        }
    }
}
