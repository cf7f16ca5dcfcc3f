/*
 * Container policy that gives each instance whose built type implements some closed
 * IEventHandler<T> an activation step. That step hands the new object to the shared
 * IGenericHandler as soon as the container builds it.
 */
namespace FileTransfer
{
    using StructureMap.Building;
    using StructureMap.Building.Interception;
    using StructureMap.Pipeline;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal partial class InterceptorPolicy : IInterceptorPolicy, IDescribed
    {
        public InterceptorPolicy()
        {
        }

        /// <summary>
        /// Everything the container builds whose type handles events is added to the event
        /// dispatcher, so that it receives them.
        /// </summary>
        public IEnumerable<IInterceptor> DetermineInterceptors(Type pluginType, Instance instance)
        {
            // Instances with no known returned type get no interceptor. A type that implements
            // several IEventHandler<T> still gets just one interceptor, so it is added once.
            if (instance.ReturnedType != null && instance.ReturnedType.GetInterfaces()
                    .Any(type => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEventHandler<>)))
                yield return new ActivatorInterceptor<object>((context, built) => context.GetInstance<IGenericHandler>().Add(built));
        }

        public string Description
        {
            get
            {
                try
                {
                    // The description text is looked up from resources by key; a failure is
                    // reported and rethrown.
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
