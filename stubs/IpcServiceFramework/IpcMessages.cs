// Stand-in for the maker's Autodesk.IpcServiceFramework: the request and response that travel over
// the pipe, and their framing (a 4-byte length, then the binary-serialized message).
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Autodesk.IpcServiceFramework
{
    [Serializable]
    public class IpcRequest
    {
        public string MethodName { get; set; }
        /// <summary>Full names of the called method's parameter types, to pick among overloads.</summary>
        public string[] ParameterTypes { get; set; }
        public object[] Arguments { get; set; }
    }

    [Serializable]
    public class IpcResponse
    {
        public bool Succeeded { get; set; }
        public object Data { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Failure reported by the other end of the pipe.
    /// </summary>
    [Serializable]
    public class IpcFaultException : Exception
    {
        public IpcFaultException(string message) : base(message) { }
        protected IpcFaultException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    internal static class IpcFraming
    {
        public static void Write(Stream stream, object message)
        {
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                new BinaryFormatter().Serialize(buffer, message);
                body = buffer.ToArray();
            }
            stream.Write(BitConverter.GetBytes(body.Length), 0, 4);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        public static object Read(Stream stream)
        {
            int length = BitConverter.ToInt32(ReadExactly(stream, 4), 0);
            using (var buffer = new MemoryStream(ReadExactly(stream, length)))
            {
                return new BinaryFormatter().Deserialize(buffer);
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var data = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(data, offset, count - offset);
                if (read <= 0)
                {
                    throw new EndOfStreamException("The pipe was closed before the whole message arrived.");
                }
                offset += read;
            }
            return data;
        }
    }
}
