// Stand-in for Android's main looper (Xamarin.Forms.Platform.Android is not served here): one main-thread loop.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms.Platform.Android
{
    public static class MainLooper
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        /// <summary>
        /// The loop thread starts on the first Post, not when the process starts as Android's main
        /// looper does, so until then IsMainThread is false on every thread.
        /// </summary>
        static readonly Lazy<Thread> thread = new Lazy<Thread>(() =>
        {
            var t = new Thread(Run) { IsBackground = true, Name = "main" };
            t.Start();
            return t;
        });

        /// <summary>What reached the loop uncaught, as a phone's log keeps it: on a phone it stops the app.</summary>
        public static readonly ConcurrentQueue<Exception> Errors = new ConcurrentQueue<Exception>();

        public static bool IsMainThread => thread.IsValueCreated && Thread.CurrentThread == thread.Value;

        public static void Post(Action action)
        {
            _ = thread.Value;
            queue.Add(action);
        }

        public static Task InvokeAsync(Action action)
        {
            return InvokeAsync(() =>
            {
                action();
                return true;
            });
        }

        // Runs inline when already on the main thread, so waiting on it there cannot deadlock.
        public static Task<T> InvokeAsync<T>(Func<T> func)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            void Invoke()
            {
                try
                {
                    done.SetResult(func());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            }
            if (IsMainThread)
            {
                Invoke();
            }
            else
            {
                Post(Invoke);
            }
            return done.Task;
        }

        static void Run()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperContext());
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Errors.Enqueue(e);
                    Console.Error.WriteLine("[main] " + e);
                }
            }
        }

        sealed class LooperContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainLooper.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => InvokeAsync(() => d(state)).GetAwaiter().GetResult();
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
