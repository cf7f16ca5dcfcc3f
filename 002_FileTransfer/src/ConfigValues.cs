using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;

namespace FileTransfer
{
    /// <summary>
    /// The configured integers the code looks up by id, each chosen for what its caller needs.
    /// Get and GetInt read the same table; an unknown id throws KeyNotFoundException.
    /// </summary>
    internal static class ConfigValues
    {
        private static readonly Dictionary<int, int> values = new Dictionary<int, int>
        {
            { 20, (int)Environment.SpecialFolder.LocalApplicationData }, // ClientSettings: data folder
            { 24, 1 },                                  // ClientSettings: trimmed separators, count
            { 28, 0 },                                  // ClientSettings: separator index
            { 32, '\\' },                               // ClientSettings: separator trimmed off the folder
            { 604, (int)FilterConditionEnum.Equal },    // StationSelectorForm: checked-column filter
            { 608, 1 },                                 // StationSelectorForm: filter keeps checked rows
            { 612, 1 },                                 // StationSelectorForm: filtering on when a chosen station is checked
            { 632, (int)Keys.Escape },                  // BaseForm2: key that closes a form
            { 684, (int)PermissionKind.Read },          // BaseForm2: default form action
            { 688, 10000 },                             // Bootstrapper: retry delay on error, ms
            { 2300, 1 },                                // ErrorReportForm: report lines
            { 2304, 0 },                                // ErrorReportForm: line of the details
            { 3380, (int)DefaultBoolean.False },        // FileTransferForm: tab headers
            { 3384, 0 },                                // FileTransferForm: first tab
            { 15760, 0 },                               // ClientIdentity(reader): ignoreMissing
            { 15776, 0 },                               // ChangesetInfo(reader): ignoreMissing
            { 15792, 0 },                               // ChangesetDetail(reader): ignoreMissing
            { 15852, 0 },                               // ServerStatistics(reader): ignoreMissing
            { 15860, 0 },                               // MacListEntry(reader): ignoreMissing
            { 15872, 0 },                               // ClientFilesVersion(reader): ignoreMissing
            { 15880, 0 },                               // ClientRecord(reader): ignoreMissing
            { 17028, 1 },                               // ZProtoClient.Dispose: disposing
            { 17920, 1000 },                            // ZProtoClient: heartbeat interval, ms
            { 17924, 1 },                               // ZProtoClient: heartbeat on
            { 17928, 5000 },                            // ZProtoClient: expiry interval, ms
            { 17932, 1 },                               // ZProtoClient: expiry check on
            { 17936, 2000 },                            // ZProtoClient: reconnect interval, ms
            { 17940, 0 },                               // ZProtoClient: reconnect timer starts off
            { 17944, 0 },                               // ZProtoClient: external event (NULL)
            { 19388, 0 },                               // ApiSession.IsConnected without a station client
            { 19392, 1 },                               // ApiSession.Dispose: closing
            { 19680, 32 },                              // ApiSession: session id length
            { 19684, (int)SecurityProtocolType.Tls12 }, // ApiSession: security protocol
            { 19768, 1 },                               // AppBootstrap: certificate policy on
            { 21412, 1 },                               // StationSelectorForm: checked state looked for
            { 21704, (int)FileTransferForm.TransferItem.TransferStatus.Waiting }, // TransferItem: first status
            { 21708, (int)FileTransferForm.TransferItem.TransferStatus.Waiting }, // TransferItem: first status, offline station
            { 24512, 0 },                               // StatusEventArgs.Verbose
            { 24516, 0 },                               // StatusEventArgs.Strict
            { 24520, 0 },                               // ProcessEventArgs.Handled
        };

        public static int Get(int id)
        {
            return values[id];
        }

        public static int GetInt(int id)
        {
            return values[id];
        }
    }
}
