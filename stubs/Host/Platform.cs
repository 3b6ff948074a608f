// Stand-in for the phone's Xamarin.Forms platform: what Xamarin.Forms asks of a platform, with no
// renderer. Work posted to the main thread runs in the phone's own queue (PhoneSynchronizationContext).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RenteTix.Host
{
    class PlatformServices : IPlatformServices
    {
        readonly PhoneSynchronizationContext _context;
        readonly Action<Uri> _openUri;

        public PlatformServices(PhoneSynchronizationContext context, Action<Uri> openUri)
        {
            _context = context;
            _openUri = openUri;
        }

        public bool IsInvokeRequired => !_context.IsMainThread;

        public string RuntimePlatform => "Host";

        /// <summary>
        /// The theme is fixed at Light here, whereas a device platform reports the theme the system
        /// is set to.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => _context.Post(_ => action(), null);

        public Ticker CreateTicker() => new HostTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        /// <summary>
        /// Every named size gives 14 here, unlike a device platform, where Micro, Small, Medium and
        /// Large map to different sizes.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => await new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => _openUri(uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() => { if (!callback()) timer.Dispose(); }), null, interval, interval);
        }

        public void QuitApplication()
        {
        }

        /// <summary>
        /// Every view measures 100 by 40 here, whatever its content or constraints, while a
        /// renderer measures the native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));

        class HostTicker : Ticker
        {
            /// <summary>
            /// The ticker is never driven here, so animations that a device platform steps frame by
            /// frame do not advance.
            /// </summary>
            protected override void EnableTimer()
            {
            }

            protected override void DisableTimer()
            {
            }
        }
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// The phone's main thread: posted work waits in a queue that RunUntilIdle runs, and async void
    /// methods (the page models' commands) count as work until they end.
    /// </summary>
    public class PhoneSynchronizationContext : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback, object)> _queue = new Queue<(SendOrPostCallback, object)>();
        readonly Queue<Action> _whenIdle = new Queue<Action>();
        readonly AutoResetEvent _signal = new AutoResetEvent(false);
        int _operations;
        int _mainThread;

        public bool IsMainThread => Environment.CurrentManagedThreadId == _mainThread;

        /// <summary>
        /// Unlike the base SynchronizationContext, which hands posted work to the thread pool, work
        /// waits here until Run dequeues it.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state)
        {
            lock (_queue)
                _queue.Enqueue((d, state));
            _signal.Set();
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread)
                d(state);
            else
                base.Send(d, state);
        }

        public override void OperationStarted() => Interlocked.Increment(ref _operations);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref _operations);
            _signal.Set();
        }

        /// <summary>Runs the action once nothing is queued or running any more.</summary>
        public void WhenIdle(Action action) => _whenIdle.Enqueue(action);

        /// <summary>Runs an action on this thread as the main thread, then everything it leaves queued or running.</summary>
        public void Run(Action action, TimeSpan timeout)
        {
            var previous = Current;
            _mainThread = Environment.CurrentManagedThreadId;
            SetSynchronizationContext(this);
            try
            {
                action();
                var end = DateTime.UtcNow + timeout;
                while (true)
                {
                    (SendOrPostCallback, object)? next = null;
                    lock (_queue)
                        if (_queue.Count > 0)
                            next = _queue.Dequeue();
                    if (next != null)
                    {
                        next.Value.Item1(next.Value.Item2);
                        continue;
                    }
                    if (Volatile.Read(ref _operations) <= 0 && _whenIdle.Count > 0)
                    {
                        _whenIdle.Dequeue()();
                        continue;
                    }
                    if (Volatile.Read(ref _operations) <= 0 || DateTime.UtcNow > end)
                        break;
                    _signal.WaitOne(100);
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
