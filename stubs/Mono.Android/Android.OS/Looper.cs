// Stands in for Android.OS.Looper and Handler (Mono.Android): one main loop that the host runs.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    /// <summary>The main loop: work posted from any thread runs in order, when due, on the thread that runs the loop.</summary>
    public sealed class Looper : Java.Lang.Object
    {
        static Looper main;
        readonly object gate = new object();
        readonly List<Item> queue = new List<Item>();
        long seq;
        bool quit;

        sealed class Item { public long Due; public long Seq; public Action Work; public object Token; }

        Looper(Thread thread) { Thread = thread; }

        public static Looper MainLooper
        {
            // The first thread that reads MainLooper becomes its thread until BindToCurrentThread
            // moves it; on Android the main looper always belongs to the process's main thread.
            get { lock (typeof(Looper)) return main ?? (main = new Looper(Thread.CurrentThread)); }
        }

        /// <summary>
        /// Every other thread gets null, as no other thread can own a looper here.
        /// </summary>
        public static Looper MyLooper() => MainLooper.Thread == Thread.CurrentThread ? MainLooper : null;

        public Thread Thread { get; private set; }
        public bool IsCurrentThread => Thread == Thread.CurrentThread;

        static long Now => SystemClock.UptimeMillis();

        internal void Enqueue(Action work, long delayMillis, object token = null)
        {
            lock (gate)
            {
                queue.Add(new Item { Due = Now + Math.Max(0, delayMillis), Seq = ++seq, Work = work, Token = token });
                Monitor.PulseAll(gate);
            }
        }

        internal void Remove(object token)
        {
            lock (gate) queue.RemoveAll(i => i.Token != null && Equals(i.Token, token));
        }

        /// <summary>Host side: the calling thread becomes the main thread.</summary>
        public void BindToCurrentThread()
        {
            Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
        }

        /// <summary>Host side: runs every item that is due now; returns how many ran.</summary>
        public int RunPending()
        {
            int ran = 0;
            while (true)
            {
                Item next = null;
                lock (gate)
                {
                    long now = Now;
                    foreach (var i in queue)
                        if (i.Due <= now && (next == null || i.Due < next.Due || (i.Due == next.Due && i.Seq < next.Seq))) next = i;
                    if (next == null) return ran;
                    queue.Remove(next);
                }
                ran++;
                try { next.Work(); }
                catch (Exception e)
                {
                    if (!Android.Runtime.AndroidEnvironment.RaiseUnhandled(e)) throw;
                }
            }
        }

        /// <summary>Host side: runs the loop until Quit, or until nothing has been due for idleMillis (a negative value waits for Quit).</summary>
        public void Loop(int idleMillis = -1)
        {
            quit = false;
            long idleSince = Now;
            while (!quit)
            {
                if (RunPending() > 0) { idleSince = Now; continue; }
                lock (gate)
                {
                    if (quit) break;
                    long wait = 50;
                    foreach (var i in queue) wait = Math.Min(wait, Math.Max(1, i.Due - Now));
                    if (idleMillis >= 0 && queue.Count == 0 && Now - idleSince >= idleMillis) break;
                    if (idleMillis >= 0 && queue.Count > 0 && Now - idleSince >= idleMillis && FirstDue() - Now > idleMillis) break;
                    Monitor.Wait(gate, (int)wait);
                }
            }
        }

        long FirstDue() { long d = long.MaxValue; foreach (var i in queue) d = Math.Min(d, i.Due); return d; }

        public void Quit() { lock (gate) { quit = true; Monitor.PulseAll(gate); } }
    }

    sealed class LooperSynchronizationContext : SynchronizationContext
    {
        readonly Looper looper;
        public LooperSynchronizationContext(Looper looper) { this.looper = looper; }
        public override void Post(SendOrPostCallback d, object state) => looper.Enqueue(() => d(state), 0);
        public override void Send(SendOrPostCallback d, object state)
        {
            if (looper.IsCurrentThread) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                looper.Enqueue(() => { try { d(state); } finally { done.Set(); } }, 0);
                done.Wait();
            }
        }
        public override SynchronizationContext CreateCopy() => this;
    }

    public class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public Java.Lang.Object Obj { get; set; }
        public Bundle Data { get; set; }
        public Handler Target { get; set; }
        public static Message Obtain() => new Message();
        public static Message Obtain(Handler h, int what) => new Message { Target = h, What = what };
    }

    /// <summary>Posts work onto the main loop.</summary>
    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;
        readonly Action<Message> handler;
        public Handler() : this(Looper.MainLooper) { }
        /// <summary>
        /// A null looper falls back to the main one; Android throws instead.
        /// </summary>
        public Handler(Looper looper) { this.looper = looper ?? Looper.MainLooper; }
        public Handler(Action<Message> handler) : this() { this.handler = handler; }
        public Handler(Looper looper, Action<Message> handler) : this(looper) { this.handler = handler; }
        public Looper Looper => looper;

        public bool Post(Action action) { looper.Enqueue(action, 0, action); return true; }
        public bool Post(Java.Lang.IRunnable r) { looper.Enqueue(r.Run, 0, r); return true; }
        public bool PostDelayed(Action action, long delayMillis) { looper.Enqueue(action, delayMillis, action); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) { looper.Enqueue(r.Run, delayMillis, r); return true; }
        public bool SendMessage(Message msg) => SendMessageDelayed(msg, 0);
        public bool SendMessageDelayed(Message msg, long delayMillis)
        {
            msg.Target = this;
            looper.Enqueue(() => DispatchMessage(msg), delayMillis, msg);
            return true;
        }
        public void DispatchMessage(Message msg) { if (handler != null) handler(msg); else HandleMessage(msg); }
        public virtual void HandleMessage(Message msg) { }
    }

    public static class SystemClock
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        /// <summary>
        /// Counts from when this class is first used, not from boot as on Android.
        /// </summary>
        public static long UptimeMillis() => clock.ElapsedMilliseconds;
        /// <summary>
        /// Gives the same uptime value, not the calling thread's CPU time as on Android.
        /// </summary>
        public static long CurrentThreadTimeMillis() => clock.ElapsedMilliseconds;
        public static void Sleep(long ms) => Thread.Sleep((int)ms);
    }
}
