/*
 * Pairs a provider configuration Id with a service Guid to key service configurations. Two
 * instances are equal when both Guids match, so keys built separately find the same entry.
 */
using System;

namespace JALVIREX.Core.Internal
{
    internal class FileOperationProviderServiceId
    {
        public FileOperationProviderServiceId(Guid operationProviderId, Guid serviceId)
        {
            this.OperationsProviderId = operationProviderId;
            this.ServiceId = serviceId;
        }

        public Guid OperationsProviderId
        {
            get;
            private set;
        }

        public Guid ServiceId
        {
            get;
            private set;
        }

        public override bool Equals(Object obj)
        {
            FileOperationProviderServiceId fopId = obj as FileOperationProviderServiceId;
            // A null argument or one of any other type compares unequal.
            if (fopId == null)
            {
                return false;
            }

            if (fopId.OperationsProviderId.Equals(this.OperationsProviderId))
            {
                return fopId.ServiceId.Equals(this.ServiceId);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
    }
}
