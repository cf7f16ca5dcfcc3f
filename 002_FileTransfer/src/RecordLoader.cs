/*
 * Copies records of type T from a remote query service into a local database, one calendar day at
 * a time, with up to 20 days loading at once. LoadRangeAsync lists the days, starts a window of
 * LoadDayAsync tasks, and starts the next day each time one finishes. Each day load asks the
 * service for pages of records with an Id above the last one held and inserts each page locally.
 * Events report the start, the begin and end of each day, any failed day and completion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using QuaroNor.Dto.Dtos;
using QuaroNor.Dto.Interface;
using ServiceStack.OrmLite;

namespace FileTransfer
{
	public class RecordLoader<T> where T : class, IHasId, IHasTimeStamp
	{
		private readonly Func<IDataQuery<T>> _dataQueryFunc;
		private readonly IDbConnection _dbConnectionLocal;
		private ApiClient _dataStorageServiceClient;
		public event EventHandler Started;
		public event EventHandler<DayEventArgs> Loading;
		public event EventHandler<DayEventArgs> Loaded;
		public event EventHandler Completed;
		public event EventHandler<ErrorEventArgs> Failed;

		public RecordLoader(IDbConnection dbConnectionLocal, ApiClient dataStorageServiceClient,
			Func<IDataQuery<T>> dataQueryFunc)
		{
			_dbConnectionLocal = dbConnectionLocal;
			_dataStorageServiceClient = dataStorageServiceClient;
			_dataQueryFunc = dataQueryFunc;
		}
		public async Task<bool> LoadRangeAsync(DateTime fromDate, DateTime toDate)
		{
			var success = true;
			OnStarted();
			try
			{
				// This caps the number of day loads running at once; the loop below lowers it to
				// the day count, so 5 days start 5 tasks, while 30 days start 20 and start the
				// other 10 as earlier ones finish.
				int queueCount = 20;
				var dates = new List<DateTime>();
				var date = fromDate;
				// Both ends are inclusive; if fromDate is later than toDate, no days are listed,
				// queueCount drops to 0 and the method returns true without loading.
				while (date <= toDate)
				{
					dates.Add(date);
					date = date.AddDays(1);
				}
				int index = 0;
				while (dates.Count < queueCount)
				{
					queueCount--;
				}

				var taskList = new List<Task>();
				while (index < queueCount)
				{
					taskList.Add(LoadDayAsync(dates[index]));
					index += 1;
				}

				while (taskList.Count > 0)
				{
					Task any = null;
					try
					{
						any = await TaskEx.WhenAny(taskList);
						// WhenAny hands back the finished task without throwing, so awaiting it is
						// what rethrows that day's exception, which marks the whole range failed
						// while the other days go on.
						await any;
					}
					catch (Exception ex)
					{
						OnFailed(new ErrorEventArgs(ex));
						success = false;
					}
					taskList.Remove(any);
					if (index < dates.Count)
					{
						taskList.Add(LoadDayAsync(dates[index]));
						index += 1;
					}
				}
			}
			finally
			{
				OnCompleted(success);
			}
			return success;

		}

		private async Task LoadDayAsync(DateTime day)
		{
			OnLoading(new DayEventArgs(day));
			try
			{
				// The date is rebuilt as UTC midnight whatever its Kind, giving a window from
				// midnight to one millisecond before the next midnight.
				var nextDay = new DateTime(day.Year, day.Month, day.Day, 0, 0, 0, DateTimeKind.Utc);
				var loadFromDate = nextDay.ToUniversalTime();
				var loadToDate = loadFromDate.AddDays(1).AddMilliseconds(-1).ToUniversalTime();

				_dbConnectionLocal.CreateTableIfNotExists<T>();

				// The record stored for this day with the highest Id makes the remote query continue
				// after it.
				var last = _dbConnectionLocal
					.Select<T>("OnlineTime BETWEEN @loadFromDate AND @loadToDate", new { loadFromDate, loadToDate })
					.OrderByDescending(record => record.Id, StringComparer.Ordinal).FirstOrDefault();

				var filter = _dataQueryFunc();
				if (filter.Filters == null)
				{
					filter.Filters = new List<QuaroNor.Dto.DataQueryFilterDto>();
				}
				while (filter != null)
				{
					// Filters are cleared and rebuilt for each page so that only the newest Id
					// bound applies.
					filter.Filters.Clear();
					filter.Filters.Add("LastUpdate".GreaterThanOrEqual(loadFromDate));
					filter.Filters.Add("LastUpdate".Less(loadToDate));
					if (last != null)
					{
						filter.Filters.Add("Id".GreaterThan(last.Id));
					}
					var datas = await _dataStorageServiceClient.Query(filter, new RequestResult());
					// A null or empty page ends paging for this day.
					if (datas != null && datas.Count > 0)
					{
						last = datas.Last();
						// All day loads share one connection, so inserts are made one at a time.
						lock (this)
						{
							_dbConnectionLocal.InsertAll(datas);
						}
					}
					else filter = null;
				}
			}
			finally
			{
				// Loaded is raised even when the day load threw.
				OnLoaded(new DayEventArgs(day));
			}
		}

		protected virtual void OnStarted()
		{
			Started?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnLoading(DayEventArgs e)
		{
			Loading?.Invoke(this, e);
		}

		protected virtual void OnLoaded(DayEventArgs e)
		{
			Loaded?.Invoke(this, e);
		}

		protected virtual void OnCompleted(bool success)
		{
			Completed?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnFailed(ErrorEventArgs e)
		{
			Failed?.Invoke(this, e);
		}

		public class DayEventArgs : EventArgs
		{
			public DayEventArgs(DateTime day)
			{
				Day = day;
			}
			public DateTime Day { get; set; }
		}

		public class ErrorEventArgs : EventArgs
		{
			public ErrorEventArgs(Exception exception)
			{
				Exception = exception;
			}
			public Exception Exception { get; set; }
		}
	}

	public class ResultEventArgs : EventArgs
	{
		public ResultEventArgs(RequestResult result)
		{
			Result = result;
		}
		public RequestResult Result { get; private set; }
	}

}
