namespace FileTransfer
{
    using StructureMap.Building;
    using StructureMap.Building.Interception;
    using System;

    internal partial class InterceptorPolicy : IInterceptorPolicy, IDescribed
    {
        public InterceptorPolicy()
        {
        }

        public string Description
        {
            get
            {
                try
                {
                    // Read from resources on every access. A lookup failure is reported and then
                    // rethrown to the caller.
                    return ResourceLookup.GetString(2316);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this);
                    throw;
                }
            }
        }
    }
}
