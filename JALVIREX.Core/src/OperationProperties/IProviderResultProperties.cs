/*
 * Exposes result properties as a list; only a getter is required.
 */
using System.Collections.Generic;

namespace JALVIREX.Core.OperationProperties
{
  public interface IProviderResultProperties
  {
    IList<ProviderPropertyResult> ResultProperties { get; }
  }
}
