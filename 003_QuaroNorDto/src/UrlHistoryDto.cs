/*
 * One URL history entry, carrying the station, Windows user, category and two integer flag fields,
 * stamped with a time. GET /urlhistory asks for entries through the filter, order and limit
 * members of IDataQuery. GET /urlhistorycount asks how many entries match a filter list and is
 * answered with a bare long.
 */
using QuaroNor.Dto.Interface;
using ServiceStack;
using ServiceStack.FluentValidation;
using System;
using System.Collections.Generic;

namespace QuaroNor.Dto {
    public class UrlHistoryDto : ObjectWithId, IHasTimeStamp {
        public UrlHistoryDto() { }

        /// <summary>
        /// Sets every property in parameter order; the parameterless constructor leaves strings
        /// null, numbers zero and TimeStamp at DateTime.MinValue.
        /// </summary>
        public UrlHistoryDto(
            string id, string categoryId, string categoryName, int categoryNo,
            int stateFlags, string stationId, string stationName, DateTime timeStamp, string title,
            string url, int urlFlags, string windowsDomain, string windowsUser
        ) : base(id) {
            CategoryId = categoryId;
            CategoryName = categoryName;
            CategoryNo = categoryNo;
            StateFlags = stateFlags;
            StationId = stationId;
            StationName = stationName;
            TimeStamp = timeStamp;
            Title = title;
            Url = url;
            UrlFlags = urlFlags;
            WindowsDomain = windowsDomain;
            WindowsUser = windowsUser;
        }

        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int CategoryNo { get; set; }
        /// <summary>
        /// StateFlags and UrlFlags are plain ints, and these types give their bits no meaning.
        /// </summary>
        public int StateFlags { get; set; }
        public string StationId { get; set; }
        public string StationName { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public int UrlFlags { get; set; }
        public string WindowsDomain { get; set; }
        public string WindowsUser { get; set; }
    }

    [Route("/urlhistory", "GET")]
    public class GetUrlHistoryDto : IReturnItemList<UrlHistoryDto>, IDataQuery<UrlHistoryDto> {
        public List<DataQueryFilterDto> Filters { get; set; }
        public string OrderBy { get; set; }
        public DataQueryOrderByDirection? OrderByDirection { get; set; }
        /// <summary>
        /// Take and OrderByDirection are nullable, so either can be left out of a request.
        /// </summary>
        public int? Take { get; set; }
    }

    [Route("/urlhistorycount", "GET")]
    public class GetUrlHistoryCount : IReturn<long>, IDataQueryForRecordCount<UrlHistoryDto> {
        public List<DataQueryFilterDto> Filters { get; set; }
    }
}
