using Autodesk.Forge.SimpleShare.Client.Entities;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Autodesk.Forge.SimpleShare.Client
{
    /// <summary>
    /// The body of the signed PUT: copies the parameters' stream in blocks, reporting the percent
    /// sent after each block and stopping when the parameters' token is cancelled.
    /// </summary>
    internal class ProgressableStreamContent : HttpContent
    {
        private const int BufferSize = 81920;
        private readonly UploadParameter m_param;

        public ProgressableStreamContent(UploadParameter param)
        {
            m_param = param;
        }

        protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            Stream source = m_param.IOStreamArray;
            long total = source.Length;
            long sent = 0;
            byte[] buffer = new byte[BufferSize];
            int read;
            var token = m_param.CancellationToken?.Token ?? System.Threading.CancellationToken.None;
            while ((read = await source.ReadAsync(buffer, 0, buffer.Length, token).ConfigureAwait(false)) > 0)
            {
                await stream.WriteAsync(buffer, 0, read, token).ConfigureAwait(false);
                sent += read;
                m_param.Progress(new OSSProgressEventArgs(total == 0 ? 100 : (int)(sent * 100 / total)));
            }
            if (total == 0)
            {
                m_param.Progress(new OSSProgressEventArgs(100));
            }
        }

        protected override bool TryComputeLength(out long length)
        {
            length = m_param.IOStreamArray.Length;
            return true;
        }
    }

    /// <summary> Builds the multipart body of a raw upload from its request, when the request is sent. </summary>
    internal class RawUploadResponseMarshaller
    {
        private readonly System.Func<UploadFileRequest, MultipartFormDataContent> m_marshaller;
        private readonly UploadFileRequest m_request;

        public RawUploadResponseMarshaller(System.Func<UploadFileRequest, MultipartFormDataContent> marshaller, UploadFileRequest request)
        {
            m_marshaller = marshaller;
            m_request = request;
        }

        public HttpContent GetMFDContent()
        {
            return m_marshaller(m_request);
        }
    }
}
