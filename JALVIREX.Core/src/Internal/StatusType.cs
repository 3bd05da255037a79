/*
 * Internal load states whose underlying type is long; Loaded is zero.
 */
namespace JALVIREX.Core.Internal
{
  internal enum StatusType : long
  {
    Loaded, NotLoaded, RemoteExCaught, Loading, LoadFailure
  }
}
