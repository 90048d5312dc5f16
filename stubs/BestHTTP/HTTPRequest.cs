// Stands in for the BestHTTP plug-in: HTTPRequest, one GET request over HttpClient.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    /// <summary>
    /// A GET of one URI. Send runs it on a worker thread; the progress reports and the final
    /// callback come back on the main thread, in order, through the HTTPDispatcher.
    /// </summary>
    public sealed class HTTPRequest
    {
        private const int ChunkSize = 64 * 1024;

        private readonly Action<HTTPRequest, HTTPResponse> _callback;

        /// <summary>
        /// callback gets the request (look at its State) and the response, which is null unless
        /// the state is Finished.
        /// </summary>
        public HTTPRequest(Uri uri, Action<HTTPRequest, HTTPResponse> callback)
        {
            Uri = uri;
            _callback = callback;
            State = HTTPRequestStates.Initial;
        }

        public Uri Uri { get; private set; }

        public HTTPRequestStates State { get; private set; }

        /// <summary>
        /// What went wrong when the state is Error or one of the time-outs; otherwise null.
        /// </summary>
        public Exception Exception { get; private set; }

        public HTTPResponse Response { get; private set; }

        /// <summary>
        /// Called with the bytes read so far and the length the server announced (0 when it
        /// announced none), after each piece of the body.
        /// </summary>
        public Action<HTTPRequest, int, int> OnProgress { get; set; }

        /// <summary>
        /// Starts the request. Call it on the main thread.
        /// </summary>
        public void Send()
        {
            HTTPDispatcher.Prepare();
            State = HTTPRequestStates.Processing;
            Task.Run(Run);
        }

        private async Task Run()
        {
            CancellationTokenSource deadline = new CancellationTokenSource(TimeSpan.FromSeconds(HTTPManager.RequestTimeoutSeconds));
            HTTPResponse response = null;
            HTTPRequestStates state;
            Exception error = null;
            try
            {
                if (!Android.Device.IsOnline)
                {
                    throw new HttpRequestException("network is unreachable");
                }
                using (HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Get, Uri))
                using (HttpResponseMessage answer = await HTTPManager.Client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, deadline.Token))
                {
                    long? announced = answer.Content.Headers.ContentLength;
                    int length = announced.HasValue ? (int)announced.Value : 0;
                    MemoryStream body = new MemoryStream();
                    using (Stream stream = await answer.Content.ReadAsStreamAsync(deadline.Token))
                    {
                        byte[] buffer = new byte[ChunkSize];
                        int read;
                        while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, deadline.Token)) > 0)
                        {
                            body.Write(buffer, 0, read);
                            ReportProgress((int)body.Length, length);
                        }
                    }
                    response = new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase, body.ToArray());
                    state = HTTPRequestStates.Finished;
                }
            }
            catch (Exception e)
            {
                error = e;
                if (deadline.IsCancellationRequested)
                {
                    state = HTTPRequestStates.TimedOut;
                }
                else if (IsConnectTimeout(e))
                {
                    state = HTTPRequestStates.ConnectionTimedOut;
                }
                else
                {
                    state = HTTPRequestStates.Error;
                }
            }
            finally
            {
                deadline.Dispose();
            }

            HTTPRequestStates finalState = state;
            HTTPDispatcher.Post(() =>
            {
                State = finalState;
                Exception = error;
                Response = response;
                if (_callback != null)
                {
                    _callback(this, response);
                }
            });
        }

        private void ReportProgress(int downloaded, int length)
        {
            HTTPDispatcher.Post(() =>
            {
                Action<HTTPRequest, int, int> progress = OnProgress;
                if (progress != null)
                {
                    progress(this, downloaded, length);
                }
            });
        }

        /// <summary>
        /// The handler reports an expired connect time-out as a TimeoutException somewhere in the
        /// chain of inner exceptions.
        /// </summary>
        private static bool IsConnectTimeout(Exception e)
        {
            for (Exception inner = e; inner != null; inner = inner.InnerException)
            {
                if (inner is TimeoutException)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
