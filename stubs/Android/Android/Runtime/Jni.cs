// Stand-in for Android.Runtime's JNI plumbing (Mono.Android): handle ownership, JNIEnv, JNINativeWrapper, TypeManager,
// XAPeerMembers, the [Register]/[GeneratedEnum] attributes, ResourceIdManager and CharSequence helpers.
using System;
using Java.Interop;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; }
        public string Name { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class JNIEnv
    {
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;
    }

    public static class Extensions
    {
        /// <summary>
        /// A plain C# cast that throws InvalidCastException unless the object already has that
        /// type, where Android wraps the Java object in a new peer of the asked type.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
    }

    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class TypeManager
    {
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) { }

        public static string LookupTypeMapping(string[] mappings, string javaType) => null;
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public static class CharSequence
    {
        public static Java.Lang.ICharSequence[] ArrayFromStringArray(string[] values)
            => Array.ConvertAll(values ?? new string[0], v => (Java.Lang.ICharSequence)new Java.Lang.StringCharSequence(v));
    }
}

namespace Java.Lang
{
    // A string as a CharSequence (Mono.Android's Java.Lang.String plays this part).
    internal sealed class StringCharSequence : Object, ICharSequence
    {
        readonly string _value;
        public StringCharSequence(string value) { _value = value ?? string.Empty; }
        public int Length() => _value.Length;
        public override string ToString() => _value;
    }
}
