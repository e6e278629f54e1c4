/*
 * Contract for objects that consume a response body given as a stream.
 */
using System.IO;

namespace Yamb.Util
{
    public interface IResponseHandlable
    {
        void HandleResponse(Stream responseStream);
    }
}
