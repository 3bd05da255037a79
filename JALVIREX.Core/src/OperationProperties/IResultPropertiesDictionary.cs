/*
 * Exposes result properties keyed by string; only a getter is required.
 */
using System.Collections.Generic;

namespace JALVIREX.Core.OperationProperties
{
  public interface IResultPropertiesDictionary
  {
    IDictionary<string, ProviderPropertyResult> ResultPropertiesDictionary { get; }
  }
}
