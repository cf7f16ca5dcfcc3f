/*
 * Holds a list of station log items, created empty in the constructor, along with the event
 * dispatcher it was given. The private setter fixes which list object is used, but the getter
 * hands out the list itself, so callers add and remove items directly on it.
 */
namespace FileTransfer
{
    using QuaroNor.Console;
    using System;
    using System.Collections.Generic;

    public class StationLog
    {
        private readonly IGenericHandler logService;
        private List<StationLogItem> items;

        public StationLog(IGenericHandler _logService)
        {
            this.logService = _logService;
            this.Items = new List<StationLogItem>();
        }

        /// <summary>
        /// Exceptions in either accessor are reported with the instance, and with the value when
        /// setting, then rethrown.
        /// </summary>
        public List<StationLogItem> Items
        {
            get
            {
                try
                {
                    return this.items;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    this.items = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this, value);
                    throw;
                }
            }
        }
    }
}
