using System.Collections.Generic;
using StructureMap;

namespace FileTransfer
{
    public class ContainerResolver : IWindowService
    {
        private readonly IContainer container;
        private readonly List<System.Type> types;
        /// <summary>
        /// The caller's list reference is kept, not a copy, so later changes to that list show
        /// here.
        /// </summary>
        public ContainerResolver(IContainer container, List<System.Type> types)
        {
            this.container = container;
            this.types = types;
        }
    }
}
