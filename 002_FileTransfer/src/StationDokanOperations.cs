/*
 * Exposes stations as a virtual Dokan drive by implementing IDokanOperations, with two kinds of
 * path handling. CreateFile, GetFileInformation and ReadFile pass each path to Resolve and use the
 * AgentCall it returns: None and Partial levels appear as folders, and Full as files. ReadFile
 * downloads a Full file through the station's TransferSession on the first read of a handle and
 * keeps the result in info.Context. Later reads on that handle fetch chunks by offset. Cleanup and
 * CloseFile clear that context. Most other operations act on the local file system at the path
 * GetLocalPath returns for the same name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using DokanNet;
using NLog;
using OpiekunConsole.OpiekunTellefenServiceReference;
using QuaroNor.Dto;
using FileAccess = DokanNet.FileAccess;

namespace FileTransfer {
    public partial class StationDokanOperations : IDokanOperations {
        /// <summary>
        /// Pairs a station with an integer handle; both are set once in the constructor and can't
        /// be changed from outside because the setters are private.
        /// </summary>
        private class StationHandle {
            public StationHandle(StationDto station, int handle) {
                Station = station;
                Handle = handle;
            }

            public int Handle { get; private set; }
            public StationDto Station { get; private set; }
        }
        /// <summary>
        /// Holds what Resolve returns for a path. FileLevel decides whether the path is shown as a
        /// folder or a file. ComputerName and FileName go to the download call, and AgentRpc is the
        /// session that carries it. ReadFile downloads only when FileLevel is Full and AgentRpc is
        /// not null.
        /// </summary>
        private class AgentCall {
            public AgentCall(AccessLevel fileLevel, string computerName, string fileName, TransferSession agentRpc) {
                FileLevel = fileLevel;
                ComputerName = computerName;
                FileName = fileName;
                AgentRpc = agentRpc;
            }

            public TransferSession AgentRpc { get; private set; }
            public string ComputerName { get; private set; }
            public AccessLevel FileLevel { get; private set; }
            /// <summary>
            /// Unlike the other properties, FileName keeps a public setter, so it can be changed
            /// after construction.
            /// </summary>
            public string FileName { get; set; }

            /// <summary>
            /// Log form of the call: with hash 123, level Full, file "a.txt" and a session, it
            /// gives "&lt;123,Full\a.txt:rpc&gt;"; a null FileName prints NULL and a null session
            /// prints no_rpc.
            /// </summary>
            public override string ToString() {
                return String.Format(
                    "<{0},{1}\\{2}:{3}>", GetHashCode(), FileLevel, FileName != null ? FileName : "NULL",
                    AgentRpc != null ? "rpc" : "no_rpc");
            }
        }

        /// <summary>
        /// CreateFile and GetFileInformation treat None and Partial as directories and Full as a
        /// file; ReadFile serves data only for Full.
        /// </summary>
        internal enum AccessLevel {
            None = 0,
            Partial = 1,
            Full = 2
        }

        /// <summary>
        /// CreateFile compares the whole incoming name to this value exactly, without a leading
        /// backslash, and reports a match as a directory without calling Resolve.
        /// </summary>
        private readonly string Dummy = "DummyDir";
        /// <summary>
        /// Combines the read, write, append and execute rights, including the generic ones, into
        /// one mask; the next mask holds only the modifying rights and adds Delete.
        /// </summary>
        private static FileAccess DataAccess = FileAccess.ReadData | FileAccess.WriteData | FileAccess.AppendData | FileAccess.Execute | FileAccess.GenericExecute | FileAccess.GenericWrite | FileAccess.GenericRead;
        private static FileAccess DataWriteAccess = FileAccess.WriteData | FileAccess.AppendData | FileAccess.Delete | FileAccess.GenericWrite;
        /// <summary>
        /// Maps each station to its transfer session. The constructor stores the caller's
        /// dictionary reference, so later changes the caller makes to it are seen here.
        /// </summary>
        private Dictionary<StationDto, TransferSession> rpcConnectionsDictionary;
        private FileStatInfoList folderEntries;
        private ILogger log;

        /// <summary>
        /// Stores the logger and the station-to-session map; no connection is opened here.
        /// </summary>
        public StationDokanOperations(ILogger log, Dictionary<StationDto, TransferSession> rpcConnectionsDictionary) {
            this.log = log;
            this.rpcConnectionsDictionary = rpcConnectionsDictionary;
        }

        /// <summary>
        /// Clears the per-handle context, so the next handle that reads the same file starts with
        /// an empty context and ReadFile downloads it again. Always traced as Success.
        /// </summary>
        public void Cleanup(string fileName, DokanFileInfo info) {
            try {
                info.Context = null;
                Trace("Cleanup", fileName, info, DokanResult.Success);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Also drops the per-handle context; whichever of Cleanup and CloseFile runs first leaves
        /// the other with nothing to clear.
        /// </summary>
        public void CloseFile(string fileName, DokanFileInfo info) {
            try {
                    info.Context = null;
                Trace("CloseFile", fileName, info, DokanResult.Success);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Only decides whether a path exists and whether it is a folder; it never opens a stream,
        /// so info.Context is left for ReadFile or WriteFile to fill.
        /// </summary>
        public NtStatus CreateFile(string fileName, FileAccess access, FileShare share, FileMode mode, FileOptions options, FileAttributes attributes, DokanFileInfo info) {
            AgentCall resolvedStationFile = null;
            try {
                log.Trace(String.Format("CreateFile: {0}, access: {1}, isDirectory: {2}, mode: {3}.", fileName, access, info.IsDirectory, mode));
                // The root returns early only when access is exactly ReadData; a root request with
                // any other access mask, such as ReadData plus Synchronize, goes on to the Dummy
                // check and then to Resolve.
                if(fileName.Equals(@"\")) {
                    if (access == FileAccess.ReadData) {
                        return Trace("CreateFile", fileName, info, access, share, mode, options, attributes, DokanResult.Success);
                    }
                }

                // Exact, case-sensitive string match, so "\DummyDir" does not match and is passed
                // to Resolve.
                if (fileName.Equals(Dummy)) {
                        info.IsDirectory = true;
                    return Trace("CreateFile", fileName, info, access, share, mode, options, attributes, DokanResult.Success);
                }
                // A null result means the path is unknown, and the caller receives PathNotFound.
                resolvedStationFile = Resolve(fileName);
                if(resolvedStationFile == null) {
                        return Trace("CreateFile", fileName, info, access, share, mode, options, attributes, DokanResult.PathNotFound);
                }
                // None and Partial levels are forced to folders by setting IsDirectory, which the
                // later calls on this handle see.
                if(resolvedStationFile.FileLevel == AccessLevel.None ||
                    resolvedStationFile.FileLevel == AccessLevel.Partial) {
                    info.IsDirectory = true;
                    return Trace("CreateFile", fileName, info, access, share, mode, options, attributes, DokanResult.Success);
                }
                else if(resolvedStationFile.FileLevel == AccessLevel.Full) {
                    return Trace("CreateFile", fileName, info, access, share, mode, options, attributes, DokanResult.Success);
                }

                // Reached only when FileLevel holds a number outside the three named enum values.
                return Trace("CreateFile", fileName, info, access, share, mode, options, attributes, DokanResult.PathNotFound);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Checks that the local folder is empty and deletes nothing here. Any entry gives
        /// DirectoryNotEmpty. A missing local folder makes the enumeration throw
        /// DirectoryNotFoundException, which propagates.
        /// </summary>
        public NtStatus DeleteDirectory(string fileName, DokanFileInfo info) {
            try {
                return  Trace(
                    "DeleteDirectory",
                    fileName,
                    info,
                    Directory.EnumerateFileSystemEntries(GetLocalPath(fileName)).Any() ? DokanResult.DirectoryNotEmpty : DokanResult.Success);
            } catch (Exception) {
                throw;                  
            }
        }

        /// <summary>
        /// Checks only that the local path is an existing regular file and removes nothing; any
        /// exception from GetLocalPath or the attribute read propagates.
        /// </summary>
        public NtStatus DeleteFile(string fileName, DokanFileInfo info) {
            string path = null;
            try {
                path = GetLocalPath(fileName);
                // File.Exists returns false for a directory, so a directory path already ends here
                // with FileNotFound before the attribute test below.
                if(!File.Exists(path)) {
                    return Trace("DeleteFile", fileName, info, DokanResult.FileNotFound);
                }
                FileAttributes attr = File.GetAttributes(path);
                bool isDir = (attr & FileAttributes.Directory) == FileAttributes.Directory;
                if (isDir) {
                    return Trace("DeleteFile", fileName, info, DokanResult.FileNotFound);
                }
                return Trace("DeleteFile", fileName, info, DokanResult.Success);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Builds the listing with the "*" pattern, so every entry GetFindFilesResults yields for
        /// this folder is returned. The call reports Success unless an exception is raised.
        /// </summary>
        public NtStatus FindFiles(string fileName, out IList<FileInformation> files, DokanFileInfo info) {
            try {
                log.TraceFileName("FindFiles", fileName);
                files = GetFindFilesResults(fileName, "*");
                return Trace("FindFiles", fileName, info, DokanResult.Success);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Returns NotImplemented with a null list and writes no trace; DokanNet then lists the
        /// folder through FindFiles instead.
        /// </summary>
        public NtStatus FindFilesWithPattern(string fileName, string searchPattern, out IList<FileInformation> files, DokanFileInfo info) {
            try {
                files = null;
                return DokanResult.NotImplemented;
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Returns an empty stream list, so callers never receive a null list, together with
        /// NotImplemented.
        /// </summary>
        public NtStatus FindStreams(string fileName, out IList<FileInformation> streams, DokanFileInfo info) {
            try {
                streams = new FileInformation[] { };
                return Trace("FindStream", fileName, info, DokanResult.NotImplemented);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Flushes nothing, because no buffered stream is touched. The inner IOException handler
        /// maps to DiskFull, and only Trace itself could raise it.
        /// </summary>
        public NtStatus FlushFileBuffers(string fileName, DokanFileInfo info) {
            try {
                try {
                    return Trace("FlushFileBuffers", fileName, info, DokanResult.Success);
                } catch (IOException) {
                    return Trace("FlushFileBuffers", fileName, info, DokanResult.DiskFull);
                }
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// The figures come from the first local fixed drive, not from the stations.
        /// </summary>
        public NtStatus GetDiskFreeSpace(out long free, out long total, out long used, DokanFileInfo info) {
            DriveInfo di = null;
            try {
                // Takes the first drive whose type is Fixed; First throws
                // InvalidOperationException when there is none, and that propagates.
                di = DriveInfo.GetDrives().Where(x => x.DriveType == DriveType.Fixed).First();
                used = di.TotalFreeSpace;
                total = di.TotalSize;
                // AvailableFreeSpace takes per-user quotas into account, so it can be smaller than
                // the drive's total free space. All three figures are in bytes.
                free = di.AvailableFreeSpace;

                return Trace("GetDiskFreeSpace", null, info, DokanResult.Success, new[]{
				    string.Format("FreeBytesAvailable: {0}", free),
				    string.Format("TotalBytes: {0}", total),
				    string.Format("TotalUsedBytes: {0}", used)
                });
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// None and Partial entries report the Directory attribute here, and Full entries are task
        /// files. All timestamps are the current time, so they change on every query.
        /// </summary>
        public NtStatus GetFileInformation(string fileName, out FileInformation fileInfo, DokanFileInfo info) {
            AgentCall resolvedStationFile = null;
            try {
                log.Trace("GetFileInformation: {0}, isDirectory: {1}.", fileName, info.IsDirectory);
                // The root is answered without Resolve or a trace: a directory of length 0 with
                // the current time as every timestamp.
                if(fileName.Equals(@"\")) {
                    fileInfo = new FileInformation();
                    fileInfo.Attributes = FileAttributes.Directory;
                    fileInfo.FileName = fileName;
                    fileInfo.CreationTime = DateTime.Now;
                    fileInfo.LastAccessTime = DateTime.Now;
                    fileInfo.LastWriteTime = DateTime.Now;
                    fileInfo.Length = 0;

                    return DokanResult.Success;
                }

                // Apart from the root, every path is classified by Resolve, so a null result or an
                // unknown level gives FileNotFound.
                resolvedStationFile = Resolve(fileName);
                if(resolvedStationFile != null) {
                    // This test covers all three named levels, so only an out-of-range FileLevel
                    // skips it.
                    if(resolvedStationFile.FileLevel == AccessLevel.Full ||
                        resolvedStationFile.FileLevel == AccessLevel.None || resolvedStationFile.FileLevel == AccessLevel.Partial) {
                        fileInfo = new FileInformation();
                        fileInfo.FileName = fileName;
                        // Length is not set, so Full files report a size of 0 here whatever
                        // ReadFile later returns.
                        fileInfo.Attributes = resolvedStationFile.FileLevel == AccessLevel.Full ? FileAttributes.Normal : FileAttributes.Directory;
                        fileInfo.CreationTime = DateTime.Now;
                        fileInfo.LastAccessTime = DateTime.Now;
                        fileInfo.LastWriteTime = DateTime.Now;

                        return DokanResult.Success;
                    }
                }
                // The out parameter must be assigned on every path, so a blank FileInformation
                // goes with FileNotFound.
                fileInfo = new FileInformation();
                return DokanResult.FileNotFound;
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Reads the access control list of the local path, as a directory or a file according to
        /// IsDirectory. An UnauthorizedAccessException becomes AccessDenied with a null security
        /// object; every other exception propagates.
        /// </summary>
        public NtStatus GetFileSecurity(string fileName, out FileSystemSecurity security, AccessControlSections sections, DokanFileInfo info) {
            try {
                if(info.IsDirectory) {
                    security = new DirectorySecurity(GetLocalPath(fileName), sections);
                }
                else {
                    security = new FileSecurity(GetLocalPath(fileName), sections);
                }
                return Trace("GetFileSecurity", fileName, info, DokanResult.Success, "Sections: " + sections.ToString());
                
            } catch(UnauthorizedAccessException) {
                security = null;
                return Trace("GetFileSecurity", fileName, info, DokanResult.AccessDenied, "Sections: " + sections.ToString());
            } catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// The volume label and file system name are fixed strings. Features set to 0 means no
        /// FileSystemFeatures flags are advertised.
        /// </summary>
        public NtStatus GetVolumeInformation(out string volumeLabel, out FileSystemFeatures features, out string fileSystemName, DokanFileInfo info) {
            try {
                volumeLabel = "Opiekun";
                fileSystemName = "OpiekunFolderMonitor";
                features = 0;

                return Trace("GetVolumeInformation", null, info, DokanResult.Success, new[]{
                    string.Format("VolumeLabel: {0}", volumeLabel), 
                    string.Format("FileSystemFeatures: {0}", features), 
                    string.Format("FileSystemName: {0}", fileSystemName)
                });
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Requires info.Context to hold a FileStream. An IOException from Lock, such as a region
        /// that is already locked, becomes AccessDenied. Offset and length are logged in invariant
        /// culture.
        /// </summary>
        public NtStatus LockFile(string fileName, long offset, long length, DokanFileInfo info) {
            try {
                    ((FileStream)info.Context).Lock(offset, length);
                return Trace("LockFile", fileName, info, DokanResult.Success, offset.ToString(CultureInfo.InvariantCulture), length.ToString(CultureInfo.InvariantCulture));
                
            } catch(IOException) {
                return Trace("LockFile", fileName, info, DokanResult.AccessDenied, offset.ToString(CultureInfo.InvariantCulture), length.ToString(CultureInfo.InvariantCulture));
            } catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// Only traces the mount; nothing is set up here.
        /// </summary>
        public NtStatus Mounted(DokanFileInfo info) {
            try {
                return Trace("Mounted", null, info, DokanResult.Success);
            } catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// Renames on the local file system. If the destination is missing, the source is moved. If
        /// it exists and replace is set, a file is deleted and then moved. An existing destination
        /// without replace gives FileExists.
        /// </summary>
        public NtStatus MoveFile(string oldName, string newName, bool replace, DokanFileInfo info) {
            string oldpath = null;
            string newpath = null;
            bool exist = false;
            try {
                oldpath = GetLocalPath(oldName);
                newpath = GetLocalPath(newName);

                // Disposes an open FileStream in the context first, so this handle's own open file
                // can't block the move; the context is then cleared in every branch.
                if(info.Context != null && info.Context as FileStream != null) {
                    (info.Context as FileStream).Dispose();
                }
                info.Context = null;
                // Existence is tested as a folder or a file according to IsDirectory, so a file
                // that happens to sit at a directory destination is not counted.
                exist = info.IsDirectory ? Directory.Exists(newpath) : File.Exists(newpath);
                if(!exist) {
                    info.Context = null;
                    if(info.IsDirectory)
                        Directory.Move(oldpath, newpath);
                    else
                        File.Move(oldpath, newpath);
                    return Trace("MoveFile", oldName, info, DokanResult.Success, newName, replace.ToString(CultureInfo.InvariantCulture));
                } else if(replace) {
                    info.Context = null;
                    if(info.IsDirectory) //Cannot replace directory destination - See MOVEFILE_REPLACE_EXISTING
                        return Trace("MoveFile", oldName, info, DokanResult.AccessDenied, newName, replace.ToString(CultureInfo.InvariantCulture));
                    // The delete has to come first because File.Move throws IOException when the
                    // destination already exists.
                    File.Delete(newpath);
                    File.Move(oldpath, newpath);
                    return Trace("MoveFile", oldName, info, DokanResult.Success, newName, replace.ToString(CultureInfo.InvariantCulture));
                }

                return Trace("MoveFile", oldName, info, DokanResult.FileExists, newName, replace.ToString(CultureInfo.InvariantCulture));
            } catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// Serves reads of Full entries in two RPC steps over the station's session. The first read
        /// on a handle downloads the file and keeps it in info.Context. Every read, including that
        /// first one, then asks for buffer.Length bytes at the offset. Any failure returns
        /// AccessDenied with bytesRead set to 0.
        /// </summary>
        public NtStatus ReadFile(string fileName, byte[] buffer, out int bytesRead, long offset, DokanFileInfo info) {
            AgentCall resolvedStationFile = null;
            Task<OpiekunConsole.OpiekunTellefenServiceReference.DownloadResult> blobDownloadResponse = null;
            OperationResult result = default(OperationResult);
            Task<OpiekunConsole.OpiekunTellefenServiceReference.DataResult> blobReadResponse = null;
            try {
                log.Trace("ReadFile({0}, BufferLength: {1}, IsDirectory: {2}, Offset: {3}).", fileName, buffer.Length, info.IsDirectory, offset);
                resolvedStationFile = Resolve(fileName);
                if(resolvedStationFile != null) {
                    if(resolvedStationFile.FileLevel == AccessLevel.Full) {
                        if(resolvedStationFile.AgentRpc != null) {
                            // The context stays in place until Cleanup or CloseFile clears it. For
                            // example, reading an 8192-byte file with 4096-byte buffers downloads
                            // once, then calls ReadFileAsync at offsets 0 and 4096.
                            if(info.Context == null) {
                                blobDownloadResponse = resolvedStationFile.AgentRpc.Rpc<IOpiekunTellefenService>().DownloadFileAsync(
                                    resolvedStationFile.ComputerName,
                                    resolvedStationFile.FileName,
                                    System.Diagnostics.Debugger.IsAttached
                                );
                                // Wait blocks the Dokan thread until the RPC completes; a faulted
                                // task throws AggregateException, which propagates out of
                                // ReadFile.
                                blobDownloadResponse.Wait();
                                result = blobDownloadResponse.Result.ResultCode;
                                if(result.IsSuccess) {
                                    // The context is set only when the download succeeds, so after
                                    // a failure it stays null. The read below is then skipped, and
                                    // the next ReadFile tries the download again.
                                    info.Context = new MemoryStream(blobDownloadResponse.Result.Blob);
                                }
                            }

                            if(info.Context != null) {
                                // The blob id is built from the stored context, so each chunk read
                                // refers to the download made for this handle.
                                blobReadResponse = resolvedStationFile.AgentRpc.Rpc<IOpiekunTellefenService>().ReadFileAsync(
                                    new BlobId(info.Context),
                                    offset,
                                    buffer.Length
                                    );
                                blobReadResponse.Wait();
                                result = blobReadResponse.Result.ResultCode;
                                if(result.IsSuccess) {
                                    // Count comes from the reply. A count of 0, as at end of file,
                                    // still gives Success with nothing copied, and BlockCopy
                                    // throws ArgumentException if Count exceeds the buffer.
                                    bytesRead = blobReadResponse.Result.Blob.Count;
                                    Buffer.BlockCopy(blobReadResponse.Result.Blob.Content, 0, buffer, 0, bytesRead);
                                    log.Trace("ReadFile(\"{0}\"): {1}.", fileName, bytesRead);
                                    return DokanResult.Success;
                                }
                            }
                        }
                    }
                }

                // Reached for an unresolved path, a level other than Full, a missing session, a
                // failed download or a failed chunk read.
                bytesRead = 0;
                log.Trace("ReadFile({0}): {1}.", fileName, bytesRead);
                return DokanResult.AccessDenied;
            } catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// Changes the length of the FileStream held in the context, in the same way as
        /// SetEndOfFile, and maps an IOException to DiskFull; any other exception propagates.
        /// </summary>
        public NtStatus SetAllocationSize(string fileName, long length, DokanFileInfo info) {
            try {
                try {
                    ((FileStream)info.Context).SetLength(length);
                    return Trace("SetAllocationSize", fileName, info, DokanResult.Success, length.ToString(CultureInfo.InvariantCulture));
                } catch(IOException) {
                    return Trace("SetAllocationSize", fileName, info, DokanResult.DiskFull, length.ToString(CultureInfo.InvariantCulture));
                }
            } catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// Same length change as SetAllocationSize. The context must hold a FileStream for the cast
        /// to work.
        /// </summary>
        public NtStatus SetEndOfFile(string fileName, long length, DokanFileInfo info) {
            try {
                try {
                    ((FileStream)info.Context).SetLength(length);
                    return Trace("SetEndOfFile", fileName, info, DokanResult.Success, length.ToString(CultureInfo.InvariantCulture));
                } catch(IOException) {
                    return Trace("SetEndOfFile", fileName, info, DokanResult.DiskFull, length.ToString(CultureInfo.InvariantCulture));
                }
            } catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// Applies the attributes to the local path and maps three exception types to AccessDenied,
        /// FileNotFound and PathNotFound; any other exception propagates.
        /// </summary>
        public NtStatus SetFileAttributes(string fileName, FileAttributes attributes, DokanFileInfo info) {
            try {
                try {
                    File.SetAttributes(GetLocalPath(fileName), attributes);
                    return Trace("SetFileAttributes", fileName, info, DokanResult.Success, attributes.ToString());
                } catch(UnauthorizedAccessException) {
                    return Trace("SetFileAttributes", fileName, info, DokanResult.AccessDenied, attributes.ToString());
                } catch(FileNotFoundException) {
                    return Trace("SetFileAttributes", fileName, info, DokanResult.FileNotFound, attributes.ToString());
                } catch(DirectoryNotFoundException) {
                    return Trace("SetFileAttributes", fileName, info, DokanResult.PathNotFound, attributes.ToString());
                }
            } catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// Casts the security object by IsDirectory, so an object of the other kind throws
        /// InvalidCastException. Only UnauthorizedAccessException is turned into AccessDenied.
        /// </summary>
        public NtStatus SetFileSecurity(string fileName, FileSystemSecurity security, AccessControlSections sections, DokanFileInfo info) {
            try {
                try {
                    if (info.IsDirectory) {
                        Directory.SetAccessControl(GetLocalPath(fileName), (DirectorySecurity) security);
                    } else {
                        File.SetAccessControl(GetLocalPath(fileName), (FileSecurity) security);
                    }
                    return Trace("SetSecurity", fileName, info, DokanResult.Success, "Sections: " + sections.ToString());
                } catch (UnauthorizedAccessException) {
                    return Trace("SetSecurity", fileName, info, DokanResult.AccessDenied, "Sections: " + sections.ToString());
                }
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Only the timestamps that have values are written, and null ones are left unchanged.
        /// UnauthorizedAccessException and FileNotFoundException are mapped; any other exception,
        /// such as DirectoryNotFoundException, propagates.
        /// </summary>
        public NtStatus SetFileTime(string fileName, DateTime? creationTime, DateTime? lastAccessTime, DateTime? lastWriteTime, DokanFileInfo info) {
            string path = null;
            try {
                path = GetLocalPath(fileName);
                if (creationTime.HasValue) {
                    File.SetCreationTime(path, creationTime.Value);
                }

                if (lastAccessTime.HasValue) {
                    File.SetLastAccessTime(path, lastAccessTime.Value);
                }

                if (lastWriteTime.HasValue) {
                    File.SetLastWriteTime(path, lastWriteTime.Value);
                }

                return Trace("SetFileTime", fileName, info, DokanResult.Success);

            } catch (UnauthorizedAccessException) {
                return Trace("SetFileTime", fileName, info, DokanResult.AccessDenied);
            } catch (FileNotFoundException) {
                return Trace("SetFileTime", fileName, info, DokanResult.FileNotFound);
            }
        }

        /// <summary>
        /// Reverses LockFile on the same FileStream context. An IOException, such as unlocking a
        /// range that was never locked, becomes AccessDenied.
        /// </summary>
        public NtStatus UnlockFile(string fileName, long offset, long length, DokanFileInfo info) {
            try {
                ((FileStream)info.Context).Unlock(offset, length);
                return Trace("UnlockFile", fileName, info, DokanResult.Success, offset.ToString(CultureInfo.InvariantCulture), length.ToString(CultureInfo.InvariantCulture));
                
            } catch(IOException) {
                return Trace("UnlockFile", fileName, info, DokanResult.AccessDenied, offset.ToString(CultureInfo.InvariantCulture), length.ToString(CultureInfo.InvariantCulture));
            } catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// Only traces the unmount; the station sessions in the map are left open.
        /// </summary>
        public NtStatus Unmounted(DokanFileInfo info) {
            try {
                return Trace("Unmounted", null, info, DokanResult.Success);
            } catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// With no open stream the local file is opened (or created) for writing at the offset,
        /// overwriting what is there. The stream is closed after each call.
        /// </summary>
        public NtStatus WriteFile(string fileName, byte[] buffer, out int bytesWritten, long offset, DokanFileInfo info) {
            FileStream stream = null;
            FileStream fileStreamRaw = null;
            bool lockTaken = false;
            try {
                // With no context, FileMode.OpenOrCreate does not truncate. For example, writing
                // 10 bytes at offset 0 into a 100-byte file changes bytes 0 to 9 and keeps bytes
                // 10 to 99.
                if (info.Context == null) {
                    stream = new FileStream(GetLocalPath(fileName), FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                    try {
                        stream.Position = offset;
                        stream.Write(buffer, 0, buffer.Length);
                        bytesWritten = buffer.Length;
                    } finally {
                        if (stream != null)
                            stream.Close();
                    }
                } else {
                    // With a context, the FileStream stays open across calls; if the context holds
                    // another stream type, the as-cast yields null and Monitor.Enter throws
                    // ArgumentNullException.
                    fileStreamRaw = info.Context as FileStream;
                    stream = fileStreamRaw;
                    lockTaken = false;
                    try {
                        // The lock keeps each seek and the write that follows it together, so
                        // concurrent Dokan threads can't move Position between another call's seek
                        // and write.
                        Monitor.Enter(stream, ref lockTaken);
                        fileStreamRaw.Position = offset;
                        fileStreamRaw.Write(buffer, 0, buffer.Length);
                    } finally {
                        if (lockTaken)
                            Monitor.Exit(stream);
                    }
                    // The whole buffer is always reported as written, because FileStream.Write
                    // either writes everything or throws.
                    bytesWritten = buffer.Length;
                }
                return Trace("WriteFile", fileName, info, DokanResult.Success, bytesWritten.ToString(CultureInfo.InvariantCulture), offset.ToString(CultureInfo.InvariantCulture));
            } catch (Exception) {
                throw;
            }
        }
    }
}
