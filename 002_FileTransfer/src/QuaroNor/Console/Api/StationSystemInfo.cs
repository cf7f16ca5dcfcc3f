/*
 * Parses a station's system-info string into display-ready properties: it turns the string into a
 * dictionary, reads each key through SafeValue, and builds combined descriptions for IP addresses,
 * screen resolution and Windows version. Memory and disk totals go through FormatAsBytes, which
 * scales a byte count into a figure with a unit suffix. All parsing happens once in the
 * constructor and the properties are read-only afterwards, while Id and StationName read the
 * stored StationDto on each access. A blank system-info string leaves every parsed property at its
 * default and the IP list empty.
 */
using System;
using System.Collections.Generic;
using QuaroNor.Dto;
using ServiceStack;

namespace QuaroNor.Console.Api {
    public class StationSystemInfo {
        private readonly List<string> _ipList;
        private StationDto _stationDto;

        public StationSystemInfo(StationDto stationDto, string systemInfo) {
            _stationDto = stationDto;
            _ipList = new List<string>();
            // A blank string skips everything below, so string properties stay null, IpCount stays
            // zero and Is64Bit stays false.
            if (!systemInfo.IsBlank()) {
                Dictionary<string, string> si = systemInfo.AsDictionary();
                DisplayName = si.SafeValue(ApiSystemInfoKeys.DisplayDeviceName);
                MemoryTotal = this.FormatAsBytes(si.SafeValue(ApiSystemInfoKeys.MemoryTotal), false);
                int ipCount;
                // TryParse leaves ipCount at zero when the value is missing or not an integer; its
                // return value is ignored, so bad input simply means a zero count.
                int.TryParse(si.SafeValue(ApiSystemInfoKeys.IpCount), out ipCount);
                IpCount = ipCount;
                int num = ApiSystemInfoKeys.IpAddressIndex;
                // Keys are IpAddressPrefix plus an index running from IpAddressIndex up to IpCount
                // inclusive in steps of IpAddressIncrement; blank entries are skipped, so IpList
                // can hold fewer than IpCount addresses.
                while (num <= IpCount) {
                    string ipAddress = si.SafeValue(string.Format("{0}{1}", ApiSystemInfoKeys.IpAddressPrefix, num));
                    if (!ipAddress.IsBlank()) {
                        IpList.Add(ipAddress);
                    }

                    num += ApiSystemInfoKeys.IpAddressIncrement;
                }

                // IpList is private, so this joined description is the only way the addresses are
                // exposed.
                IpDescription = string.Format(ApiSystemInfoKeys.IpDescriptionFormat, IpList.ToCsv());
                DisplayWidth = si.SafeValue(ApiSystemInfoKeys.DisplayWidth);
                DisplayHeight = si.SafeValue(ApiSystemInfoKeys.DisplayHeight);
                DisplayBitsPerPixel = si.SafeValue(ApiSystemInfoKeys.DisplayBpp);
                MonitorName = si.SafeValue(ApiSystemInfoKeys.MonitorName);
                // Built from the three raw strings, so a missing part still leaves an empty slot
                // in the formatted text.
                DisplayResolution = string.Format(ApiSystemInfoKeys.DisplayResolutionFormat, DisplayWidth, DisplayHeight, DisplayBitsPerPixel);
                Cpu = si.SafeValue(ApiSystemInfoKeys.Cpu);
                // Disk size passes trueKb as true while memory passes false, so the two totals are
                // scaled with different step sizes and divisors.
                HddDescription = this.FormatAsBytes(si.SafeValue(ApiSystemInfoKeys.HddTotal), true);
                // Case-insensitive match against Is64BitValue; any other or missing value gives
                // false.
                Is64Bit = si.SafeValue(ApiSystemInfoKeys.Is64Bit).EqualsIgnoreCase(ApiSystemInfoKeys.Is64BitValue);
                WindowsOsName = si.SafeValue(ApiSystemInfoKeys.OsName);
                // The description starts as the OS name, then gets the 64-bit marker and then the
                // version appended, each only when present.
                WindowsDescription = WindowsOsName;
                if (Is64Bit) {
                    WindowsDescription = WindowsDescription + ApiSystemInfoKeys.OsName64;
                }

                string osVersion = si.SafeValue(ApiSystemInfoKeys.OsVersion);
                if (!osVersion.IsBlank()) {
                    WindowsDescription = WindowsDescription + ApiSystemInfoKeys.OsVersionSeparator + osVersion;
                }
            }
        }

        public string Cpu { get; private set; }

        public string DisplayBitsPerPixel { get; private set; }

        public string DisplayHeight { get; private set; }

        public string DisplayName { get; private set; }

        public string DisplayResolution { get; private set; }

        public string DisplayWidth { get; private set; }

        public string HddDescription { get; private set; }

        /// <summary>
        /// Not cached: reflects whatever the stored StationDto holds each time it is read.
        /// </summary>
        public string Id {
            get => _stationDto.Id;
        }

        public int IpCount { get; private set; }

        public string IpDescription { get; private set; }

        public bool Is64Bit { get; private set; }

        public string MemoryTotal { get; private set; }

        public string MonitorName { get; private set; }

        public string StationName {
            get => _stationDto.SafeName();
        }

        public string WindowsDescription { get; private set; }

        public string WindowsOsName { get; private set; }

        private List<string> IpList {
            get => _ipList;
        }

        /// <summary>
        /// A blank value gives an empty string rather than a formatted zero; otherwise the text is
        /// converted with AsLong before scaling.
        /// </summary>
        private string FormatAsBytes(string value, bool trueKb) {
            return value.IsBlank()
                       ? string.Empty
                       : this.FormatAsBytes(value.AsLong(), trueKb);
        }

        /// <summary>
        /// Values under sixty-five steps are shown unscaled with the bytes suffix; trueKb
        /// chooses which step size and divisor to use.
        /// </summary>
        private string FormatAsBytes(long bytes, bool trueKb) {
            // Index place selects the suffix, so each pass of the loop below moves one suffix up,
            // never past the last entry.
            string[] suf = new string[] {
                                            ApiSystemInfoKeys.BytesSuffix,
                                            ApiSystemInfoKeys.KilobytesSuffix,
                                            ApiSystemInfoKeys.MegabytesSuffix,
                                            ApiSystemInfoKeys.GigabytesSuffix,
                                            ApiSystemInfoKeys.TerabytesSuffix
                                        };

            int place = 0;
            double num = bytes;
            int step = !trueKb
                           ? ApiSystemInfoKeys.Thousand
                           : ApiSystemInfoKeys.Thousand24;
            if (bytes > step) {
                // Each pass sets num from the current bytes divided by the matching
                // BytesPerThousand constant, then divides bytes by step; the loop stops once the
                // next quotient is no longer above SixtyFour or the largest suffix is reached.
                while (bytes / step > ApiSystemInfoKeys.SixtyFour && place < suf.Length - 1) {
                    num = trueKb
                              ? bytes / ApiSystemInfoKeys.BytesPerThousand24
                              : bytes / ApiSystemInfoKeys.BytesPerThousand;
                    ++place;
                    bytes /= step;
                }
            }

            // The n2 format gives two decimals with group separators, following the current
            // culture.
            return $"{num:n2} {suf[place]}";
        }
    }
}
