// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking: UnityWebRequest, DownloadHandler,
// UnityWebRequestAsyncOperation): a real HTTP GET over HttpClient, done when the answer arrives.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        private static readonly HttpClient _client = new HttpClient();
        private readonly string _url;

        public Result result { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        private UnityWebRequest(string url) { _url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Task task = Run();
            Engine.requests.Add(task);
            return new UnityWebRequestAsyncOperation(task);
        }

        private async Task Run()
        {
            try
            {
                HttpResponseMessage response = await _client.GetAsync(_url);
                downloadHandler.text = await response.Content.ReadAsStringAsync();
                // A status outside 2xx gives ProtocolError here with error left null, unlike
                // Unity, which also sets error to describe the HTTP status.
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, which frees the request's native
        /// resources.
        /// </summary>
        public void Dispose() { }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly Task _task;
        internal UnityWebRequestAsyncOperation(Task task) { _task = task; }
        public override bool isDone => _task.IsCompleted;
    }
}
