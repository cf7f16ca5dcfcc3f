using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DokanNet;
using OpiekunConsole.OpiekunTellefenServiceReference;
using QuaroNor.Dto;
using FileAccess = DokanNet.FileAccess;

namespace FileTransfer
{
    public partial class StationDokanOperations
    {
        /// <summary>
        /// Traces one operation with its arguments and returns its result.
        /// </summary>
        private NtStatus Trace(string method, string fileName, DokanFileInfo info, NtStatus result, params string[] parameters)
        {
            log.Trace("{0}('{1}', {2}) -> {3}", method, fileName, string.Join(", ", parameters), result);
            return result;
        }

        private NtStatus Trace(string method, string fileName, DokanFileInfo info, FileAccess access, FileShare share, FileMode mode, FileOptions options, FileAttributes attributes, NtStatus result)
        {
            log.Trace("{0}('{1}', {2}, {3}, {4}, {5}, {6}) -> {7}", method, fileName, access, share, mode, options, attributes, result);
            return result;
        }

        /// <summary>
        /// The local path of a file name: under a folder named Dummy in the temporary folder.
        /// </summary>
        private string GetLocalPath(string fileName)
        {
            return Path.Combine(Path.GetTempPath(), Dummy, fileName.TrimStart('\\').Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// "\Station" is that station's folder (None), "\Station\name" a file on it (Full); null
        /// when no station has that name.
        /// </summary>
        private AgentCall Resolve(string fileName)
        {
            string[] parts = fileName.TrimStart('\\').Split(new[] { '\\' }, 2);
            KeyValuePair<StationDto, TransferSession> station = rpcConnectionsDictionary.FirstOrDefault(s => string.Equals(s.Key.Name, parts[0], StringComparison.OrdinalIgnoreCase));
            if (station.Key == null)
                return null;
            return parts.Length == 1
                ? new AgentCall(AccessLevel.None, station.Key.Name, null, station.Value)
                : new AgentCall(AccessLevel.Full, station.Key.Name, parts[1], station.Value);
        }

        /// <summary>
        /// The root lists one folder per station; a station's path lists folderEntries, that
        /// folder's entries as its agent lists them (none when the call fails). The driver applies
        /// searchPattern.
        /// </summary>
        private IList<FileInformation> GetFindFilesResults(string fileName, string searchPattern)
        {
            if (fileName == @"\")
                return rpcConnectionsDictionary.Keys.Select(s => new FileInformation { FileName = s.Name, Attributes = FileAttributes.Directory, LastWriteTime = DateTime.Now }).ToList();
            AgentCall folder = Resolve(fileName);
            if (folder == null || folder.AgentRpc == null)
                return new List<FileInformation>();
            folderEntries = folder.AgentRpc.Rpc<IOpiekunTellefenService>().ListFilesAsync(folder.ComputerName, folder.FileName).Result.Data;
            if (folderEntries == null)
                return new List<FileInformation>();
            return folderEntries.Items.Select(f => new FileInformation
            {
                FileName = f.Name,
                Attributes = f.IsDirectory ? FileAttributes.Directory : FileAttributes.Normal,
                Length = f.Length,
                LastWriteTime = f.LastWriteTime
            }).ToList();
        }
    }
}
