using System;
using System.Collections.Generic;
using DevExpress.XtraGrid;
using NLog;
using QuaroNor.Dto;
using QuaroNor.Dto.Interface;
using Sharp.CmnLib;

namespace FileTransfer
{
    public static class GridControlExtensions
    {
        public static void SetDataSource(this GridControl grid, object dataSource)
        {
            grid.DataSource = dataSource;
        }
    }

    public static class LoggerExtensions
    {
        public static void TraceFileName(this ILogger log, string method, string fileName)
        {
            log.Trace("{0}: {1}", method, fileName);
        }
    }
}

namespace QuaroNor.Dto
{
    public static class DtoStringExtensions
    {
        /// <summary>
        /// Reads the "key=value" pairs of a system-info text, as the DTOs do.
        /// </summary>
        public static Dictionary<string, string> AsDictionary(this string s)
        {
            return SsStringUtils.StringToDictionary(s);
        }

        public static long AsLong(this string s)
        {
            // long.Parse uses the current culture and throws on null, non-numeric text or a value
            // outside the Int64 range; nothing here falls back to a default.
            return long.Parse(s);
        }

        public static bool IsBlank(this string s)
        {
            // True for null, empty or whitespace-only text.
            return string.IsNullOrWhiteSpace(s);
        }

        public static string SafeName(this StationDto station)
        {
            // Only a null station becomes an empty string; a station whose Name is null still
            // returns null.
            return station == null ? string.Empty : station.Name;
        }

        /// <summary>
        /// A missing key gives null.
        /// </summary>
        public static string SafeValue(this Dictionary<string, string> d, string key)
        {
            return d.GetValue(key, null);
        }
    }
}

namespace QuaroNor.Dto.Interface
{
    public static class HasIdExtensions
    {
        public static string GetId(this IHasId item)
        {
            return item.Id;
        }

        public static void SetId(this IHasId item, string id)
        {
            item.Id = id;
        }
    }
}

namespace QuaroNor.Dto.Dtos
{
    /// <summary>
    /// Builds the filters of a data query from a field name: "LastUpdate".Less(date).
    /// </summary>
    public static class DataQueryFilterExtensions
    {
        public static DataQueryFilterDto GreaterThan(this string field, object value)
        {
            return new DataQueryFilterDto(field, DataQueryFilterOperator.Gt, Text(value));
        }

        public static DataQueryFilterDto GreaterThanOrEqual(this string field, object value)
        {
            return new DataQueryFilterDto(field, DataQueryFilterOperator.Gte, Text(value));
        }

        public static DataQueryFilterDto Less(this string field, object value)
        {
            return new DataQueryFilterDto(field, DataQueryFilterOperator.Lt, Text(value));
        }

        /// <summary>
        /// Dates travel in the round-trip format, other values as invariant text.
        /// </summary>
        private static string Text(object value)
        {
            // "o" keeps fractional seconds and the DateTime kind, and the invariant culture keeps
            // numbers independent of machine settings: 1.5 gives "1.5", never "1,5".
            return value is DateTime ? ((DateTime)value).ToString("o") : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
