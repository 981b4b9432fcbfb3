// Stand-in for the Android host (Android.Gms.Common, Android.Gms.Common.Apis): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.OS;

namespace Android.Gms.Common
{
    public sealed partial class ConnectionResult : Java.Lang.Object
    {
        public ConnectionResult(int statusCode) { ErrorCode = statusCode; }
        public int ErrorCode { get; }
    }
}

namespace Android.Gms.Common.Apis
{
    public sealed partial class Api : Java.Lang.Object
    {
        internal Api(string name) { Name = name; }
        internal string Name { get; }
    }

    public partial interface IResult : Android.Runtime.IJavaObject
    {
        Statuses Status { get; }
    }

    public partial class CommonStatusCodes : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ResolutionRequired = 6;
    }

    public sealed partial class Statuses : Java.Lang.Object, IResult
    {
        public Statuses(int statusCode) { StatusCode = statusCode; }
        public int StatusCode { get; }
        public Statuses Status => this;

        /// <summary>Starts the resolution's dialog; a status without a resolution has nothing to start.</summary>
        public void StartResolutionForResult(Android.App.Activity activity, int requestCode) { }
    }

    /// <summary>A result that is there at once, or (a call made on a client not yet connected) once the client connects.</summary>
    public partial class PendingResult : Java.Lang.Object
    {
        readonly Task<IResult> result;
        internal PendingResult(IResult result) { this.result = Task.FromResult(result); }
        internal PendingResult(Task<IResult> result) { this.result = result; }
        internal Task<IResult> Result => result;
    }

    public static partial class IPendingResultExtensions
    {
        public static TaskAwaiter<IResult> GetAwaiter(this PendingResult pr) => pr.Result.GetAwaiter();
    }

    public abstract partial class GoogleApiClient : Java.Lang.Object
    {
        public abstract bool IsConnected { get; }
        public abstract void Connect();
        public abstract void Disconnect();

        /// <summary>Completes when the client is connected (calls made before that are queued until then, as Play services does).</summary>
        internal Task WhenConnected => connectedSource.Task;
        readonly TaskCompletionSource connectedSource = new TaskCompletionSource();
        internal void MarkConnected() => connectedSource.TrySetResult();

        public partial interface IConnectionCallbacks : Android.Runtime.IJavaObject
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public partial interface IOnConnectionFailedListener : Android.Runtime.IJavaObject
        {
            void OnConnectionFailed(ConnectionResult result);
        }

        public sealed partial class Builder : Java.Lang.Object
        {
            readonly List<IConnectionCallbacks> callbacks = new List<IConnectionCallbacks>();
            readonly List<IOnConnectionFailedListener> failedListeners = new List<IOnConnectionFailedListener>();
            readonly List<Api> apis = new List<Api>();

            public Builder(Android.Content.Context context) { }
            public Builder AddConnectionCallbacks(IConnectionCallbacks listener) { callbacks.Add(listener ?? throw new Java.Lang.Exception("Listener must not be null")); return this; }
            public Builder AddOnConnectionFailedListener(IOnConnectionFailedListener listener) { failedListeners.Add(listener ?? throw new Java.Lang.Exception("Listener must not be null")); return this; }
            public Builder AddApi(Api api) { apis.Add(api ?? throw new Java.Lang.Exception("Api must not be null")); return this; }
            public GoogleApiClient Build()
            {
                if (apis.Count == 0) throw new Java.Lang.Exception("must call addApi() to add at least one API");
                // The failed listeners are kept but never called in this stub, since Connect
                // always succeeds; Play services calls them when a connection fails.
                return new Client(callbacks.ToArray());
            }
        }

        // Play services are always there: Connect succeeds and OnConnected arrives on the UI thread.
        sealed class Client : GoogleApiClient
        {
            readonly IConnectionCallbacks[] callbacks;
            bool connected, connecting;
            public Client(IConnectionCallbacks[] callbacks) { this.callbacks = callbacks; }
            public override bool IsConnected => connected;
            public override void Connect()
            {
                if (connected || connecting) return;
                connecting = true;
                Android.App.ActivityHost.Post(() =>
                {
                    connecting = false;
                    connected = true;
                    MarkConnected();
                    foreach (var c in callbacks) c.OnConnected(null);
                });
            }
            public override void Disconnect() => connected = false;
        }
    }
}
