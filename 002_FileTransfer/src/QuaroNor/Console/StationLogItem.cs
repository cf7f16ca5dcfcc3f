/*
 * Record of one RPC operation on a station: which station, which operation, whether it succeeded,
 * an optional message and the local time it was created. Every value is assigned once in the
 * constructor through private setters, so an item does not change afterwards. Each getter reports
 * any exception with the instance, and each setter also passes the value, before rethrowing it.
 * OperationDescription is the only value computed when it is read.
 */
namespace QuaroNor.Console
{
    using FileTransfer;
    using System;

    public class StationLogItem
    {
        private DateTime dateTime;
        private bool isSuccess;
        private string message;
        private AgentRpcOperation rpcOperation;
        private string stationId;
        private string stationName;

        /// <summary>
        /// message is optional and defaults to null, so readers of Message must allow for null.
        /// stationId and stationName are stored as given, null included, with no check that they
        /// belong to the same station.
        /// </summary>
        public StationLogItem(string stationId, string stationName, AgentRpcOperation operation, bool isSuccess, string message = null)
        {
            this.StationId = stationId;
            this.StationName = stationName;
            // The timestamp is taken when the item is created, in the machine's local time zone,
            // not in UTC.
            this.DateTime = System.DateTime.Now;
            this.RpcOperation = operation;
            this.IsSuccess = isSuccess;
            this.Message = message;
        }

        public DateTime DateTime
        {
            get
            {
                try
                {
                    return this.dateTime;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this);
                    throw;
                }
            }
            // The private setter means only this class, in practice its constructor, assigns the
            // time.
            private set
            {
                try
                {
                    this.dateTime = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Nothing ties this flag to Message, so a failed item may have no message and a successful
        /// one may have one.
        /// </summary>
        public bool IsSuccess
        {
            get
            {
                try
                {
                    return this.isSuccess;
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
                    this.isSuccess = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Null when the constructor was given no message.
        /// </summary>
        public string Message
        {
            get
            {
                try
                {
                    return this.message;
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
                    this.message = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Derived from RpcOperation on every read rather than stored. A failure in
        /// EnumDescription.ToDescription is reported and then reaches the reader, for example a
        /// bound grid.
        /// </summary>
        public string OperationDescription
        {
            get
            {
                try
                {
                    return EnumDescription.ToDescription(this.RpcOperation);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this);
                    throw;
                }
            }
        }

        /// <summary>
        /// The stored operation value; OperationDescription turns it into text each time it is
        /// read.
        /// </summary>
        public AgentRpcOperation RpcOperation
        {
            get
            {
                try
                {
                    return this.rpcOperation;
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
                    this.rpcOperation = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Station identifier as passed to the constructor; together with StationName it names the
        /// station the item belongs to.
        /// </summary>
        public string StationId
        {
            get
            {
                try
                {
                    return this.stationId;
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
                    this.stationId = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this, value);
                    throw;
                }
            }
        }

        public string StationName
        {
            get
            {
                try
                {
                    return this.stationName;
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
                    this.stationName = value;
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
