/*
 * A contract for reading and updating the references of a file given by its path, each call taking
 * a dictionary of properties. GetReferences comes in two forms: a synchronous one and a
 * cancellable task whose goDeep flag defaults to false.
 */
using System.Collections.Generic;
using JALVIREX.Core.Configuration.Currencies;
using JALVIREX.Core.Internal;
using JALVIREX.Core.Logging;
using JALVIREX.Core.OperationProperties;
using JALVIREX.Logger;
using System.Threading.Tasks;
using System.Threading;

namespace JALVIREX.Core.FileReferences {
  public interface IFileReferenceService {
    GetReferencesResult GetReferences(string file, IDictionary<string, string> properties);
    IEnumerable<ReferencesCfg> UpdateSupported(string file);
    UpdateReferencesResult UpdateReferences(string file, FileReferenceIn[] references, IDictionary<string, string> properties);
    Task<GetReferencesResults> GetReferences(string file, IDictionary<string, string> properties, CancellationToken token, bool goDeep = false);
  }
}
