// Stand-in for the DokanNet 1.0 API (the served 2.x has another interface): the types that
// StationDokanOperations implements and returns. No mounting: the Dokan driver is not here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;

namespace DokanNet
{
    /// <summary>NTSTATUS codes returned to the driver.</summary>
    public enum NtStatus : long
    {
        /// <summary>
        /// The stub lists only the codes the operations use; the NtStatus enum of DokanNet has many
        /// more.
        /// </summary>
        Success = 0x00000000,
        NotImplemented = 0xC0000002,
        AccessDenied = 0xC0000022,
        ObjectNameNotFound = 0xC0000034,
        ObjectNameCollision = 0xC0000035,
        ObjectPathNotFound = 0xC000003A,
        DiskFull = 0xC000007F,
        DirectoryNotEmpty = 0xC0000101
    }

    /// <summary>The results the operations return, by meaning.</summary>
    public static class DokanResult
    {
        public const NtStatus Success = NtStatus.Success;
        public const NtStatus NotImplemented = NtStatus.NotImplemented;
        public const NtStatus AccessDenied = NtStatus.AccessDenied;
        public const NtStatus FileNotFound = NtStatus.ObjectNameNotFound;
        public const NtStatus PathNotFound = NtStatus.ObjectPathNotFound;
        public const NtStatus FileExists = NtStatus.ObjectNameCollision;
        public const NtStatus DiskFull = NtStatus.DiskFull;
        public const NtStatus DirectoryNotEmpty = NtStatus.DirectoryNotEmpty;
    }

    /// <summary>Access rights asked for in CreateFile (Win32 FILE_* access mask bits).</summary>
    [Flags]
    public enum FileAccess : long
    {
        /// <summary>
        /// The stub names only these access bits; DokanNet's FileAccess also names others, such as
        /// ReadAttributes and Synchronize.
        /// </summary>
        ReadData = 0x0001,
        WriteData = 0x0002,
        AppendData = 0x0004,
        Execute = 0x0020,
        Delete = 0x10000,
        GenericExecute = 0x20000000,
        GenericWrite = 0x40000000,
        GenericRead = 0x80000000
    }

    /// <summary>Volume feature flags (Win32 FILE_* file-system flags); the callers only set none.</summary>
    [Flags]
    public enum FileSystemFeatures : uint
    {
    }

    /// <summary>One entry of a directory listing or a file's information.</summary>
    public struct FileInformation
    {
        public string FileName { get; set; }
        public FileAttributes Attributes { get; set; }
        public DateTime? CreationTime { get; set; }
        public DateTime? LastAccessTime { get; set; }
        public DateTime? LastWriteTime { get; set; }
        public long Length { get; set; }
    }

    /// <summary>Per-handle state the driver passes to each operation.</summary>
    public class DokanFileInfo
    {
        /// <summary>Whatever the operations keep for the open handle.</summary>
        public object Context { get; set; }
        /// <summary>
        /// The stub keeps only Context and IsDirectory; DokanNet's DokanFileInfo also has members
        /// such as DeleteOnClose and ProcessId.
        /// </summary>
        public bool IsDirectory { get; set; }
    }

    /// <summary>The file-system callbacks the driver calls.</summary>
    public interface IDokanOperations
    {
        NtStatus CreateFile(string fileName, FileAccess access, FileShare share, FileMode mode, FileOptions options, FileAttributes attributes, DokanFileInfo info);
        void Cleanup(string fileName, DokanFileInfo info);
        void CloseFile(string fileName, DokanFileInfo info);
        NtStatus ReadFile(string fileName, byte[] buffer, out int bytesRead, long offset, DokanFileInfo info);
        NtStatus WriteFile(string fileName, byte[] buffer, out int bytesWritten, long offset, DokanFileInfo info);
        NtStatus FlushFileBuffers(string fileName, DokanFileInfo info);
        NtStatus GetFileInformation(string fileName, out FileInformation fileInfo, DokanFileInfo info);
        NtStatus FindFiles(string fileName, out IList<FileInformation> files, DokanFileInfo info);
        NtStatus FindFilesWithPattern(string fileName, string searchPattern, out IList<FileInformation> files, DokanFileInfo info);
        NtStatus SetFileAttributes(string fileName, FileAttributes attributes, DokanFileInfo info);
        NtStatus SetFileTime(string fileName, DateTime? creationTime, DateTime? lastAccessTime, DateTime? lastWriteTime, DokanFileInfo info);
        NtStatus DeleteFile(string fileName, DokanFileInfo info);
        NtStatus DeleteDirectory(string fileName, DokanFileInfo info);
        NtStatus MoveFile(string oldName, string newName, bool replace, DokanFileInfo info);
        NtStatus SetEndOfFile(string fileName, long length, DokanFileInfo info);
        NtStatus SetAllocationSize(string fileName, long length, DokanFileInfo info);
        NtStatus LockFile(string fileName, long offset, long length, DokanFileInfo info);
        NtStatus UnlockFile(string fileName, long offset, long length, DokanFileInfo info);
        NtStatus GetDiskFreeSpace(out long freeBytesAvailable, out long totalNumberOfBytes, out long totalNumberOfFreeBytes, DokanFileInfo info);
        NtStatus GetVolumeInformation(out string volumeLabel, out FileSystemFeatures features, out string fileSystemName, DokanFileInfo info);
        NtStatus GetFileSecurity(string fileName, out FileSystemSecurity security, AccessControlSections sections, DokanFileInfo info);
        NtStatus SetFileSecurity(string fileName, FileSystemSecurity security, AccessControlSections sections, DokanFileInfo info);
        NtStatus Mounted(DokanFileInfo info);
        NtStatus Unmounted(DokanFileInfo info);
        NtStatus FindStreams(string fileName, out IList<FileInformation> streams, DokanFileInfo info);
    }
}
