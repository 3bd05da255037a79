/*
 * Base class for the core's wrappers around add-in file services. It owns a stable Id, and
 * subclasses supply the add-in interface, the configuration key, the thread-safety flag and
 * property forwarding.
 */
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using System;
using System.Collections.Generic;

namespace JALVIREX.Core.Internal
{
    internal abstract class FileService
    {
        public FileService(Guid? id)
        {
            // Passing the Id of a previous wrapper keeps the same identity across reloads; null
            // generates a new Guid.
            Id = (id.HasValue) ? id.Value : Guid.NewGuid();
        }

        public Guid Id
        {
            get;
            private set;
        }

        public String IdString
        {
            get
            {
                return Id.ToString();
            }
        }

        public abstract FileOperationProviderServiceId OperationProviderServiceId
        {
            get;
        }

        public abstract Object ServiceInterface
        {
            get;
        }

        public abstract Boolean ThreadSafe
        {
            get;
        }

        public abstract void SetProperties(List<ProviderProperty> props);

        public abstract void UpdateProperties(List<ProviderProperty> props);
    }
}
