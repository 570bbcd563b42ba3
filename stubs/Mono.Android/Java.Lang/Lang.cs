// Stands in for Xamarin.Android's Java.Lang types the project calls (IRunnable, Enum, Class, Throwable …).
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Runnable", "", "Java.Lang.IRunnableInvoker")]
    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    internal class IRunnableInvoker : Object, IRunnable
    {
        public IRunnableInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        /// <summary>
        /// Empty here: Mono.Android's invoker calls run() on the Java object behind the handle.
        /// </summary>
        public void Run() { }
    }

    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual string Name() => ToString();
    }

    [Register("java/lang/Class", DoNotGenerateAcw = true)]
    public sealed class Class : Object
    {
        internal Class(Type type) { Type = type; }
        public Type Type { get; }
        public string Name => JNIEnv.GetJniName(Type).Replace('/', '.');
        public static Class FromType(Type type) => new Class(type);
    }

    public class Throwable : System.Exception, IJavaObject
    {
        readonly Object peer = new Object();
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
        /// <summary>
        /// The handle and ownership are ignored, so the peer is a new Object rather than the given
        /// Java throwable.
        /// </summary>
        public Throwable(IntPtr handle, JniHandleOwnership transfer) { }
        public IntPtr Handle => peer.Handle;
        public void Dispose() => peer.Dispose();
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException() { }
        public IndexOutOfBoundsException(string message) : base(message) { }
    }

    public class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
    }

    public class OutOfMemoryError : Error
    {
        public OutOfMemoryError() { }
        public OutOfMemoryError(string message) : base(message) { }
    }
}
