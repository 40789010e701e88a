// Stand-in for Java.Lang.Object (Mono.Android): the base of every Java-backed type; here a handle is only a unique number.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static long _lastHandle;
        static readonly Dictionary<IntPtr, WeakReference<Object>> Peers = new Dictionary<IntPtr, WeakReference<Object>>();
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        public Object()
        {
            // Handle is only a counter value and is not put in Peers, so GetObject finds no peer
            // for it.
            Handle = NewHandle();
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero) SetHandle(handle, transfer);
        }

        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

        internal static IntPtr NewHandle() => new IntPtr(Interlocked.Increment(ref _lastHandle));

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
            lock (Peers) Peers[value] = new WeakReference<Object>(this);
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => GetObject<T>(handle, transfer);

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            // A handle with no live registered peer gives null here; Mono.Android makes a new
            // wrapper for it instead.
            lock (Peers)
                return Peers.TryGetValue(handle, out var peer) && peer.TryGetTarget(out var target) ? target as T : null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases nothing, where Mono.Android frees the Java reference.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(Object[] value) => value == null ? null : new ObjectArray(value);
    }

    // A Java array handed where a Java object is expected.
    internal sealed class ObjectArray : Object
    {
        public ObjectArray(Object[] items) { Items = items; }
        public Object[] Items { get; }
    }

    // Stand-in for java.lang.Class: a wrapper of the .NET type. Its Name is the Java name that the type's [Register] gives,
    // else the .NET name.
    public sealed class Class : Object
    {
        Class(Type type) { Type = type; }

        internal Type Type { get; }

        public string Name => ((RegisterAttribute)Attribute.GetCustomAttribute(Type, typeof(RegisterAttribute), false))?.Name?.Replace('/', '.') ?? Type.FullName;

        public static Class FromType(Type type) => new Class(type);
    }

    // Stand-in for java.lang.ClassLoader. As on Android, the system class loader does not see the app's classes; the app's
    // class loader (a Context's) does.
    public class ClassLoader : Object
    {
        public static ClassLoader SystemClassLoader { get; } = new ClassLoader();
        internal static ClassLoader App { get; } = new ClassLoader();
    }

    // Stand-in for java.lang.System (JavaSystem in Mono.Android).
    public static class JavaSystem
    {
        public static string GetProperty(string key)
            => key == "http.agent" ? "Dalvik/2.1.0 (Linux; U; Android 13)" : null;
    }

    // Stand-in for java.lang.CharSequence.
    public interface ICharSequence : IJavaObject
    {
        int Length();
    }
}
