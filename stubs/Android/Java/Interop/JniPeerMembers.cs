// Stand-in for Java.Interop's JNI plumbing (JniPeerMembers, JniArgumentValue, JniObjectReference, JniType) that
// generated bindings call; with no Java VM the calls do nothing and return defaults.
using System;

namespace Java.Interop
{
    public interface IJavaPeerable
    {
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    public sealed class JniType
    {
        /// <summary>
        /// No Java object is made: a new handle stands for it, and FinishCreateInstance runs no
        /// constructor. Java.Interop, by contrast, creates the Java instance and runs its
        /// constructor.
        /// </summary>
        public JniType(string name) { Name = name; PeerReference = new JniObjectReference(Java.Lang.Object.NewHandle()); }
        public string Name { get; }
        public JniObjectReference PeerReference { get; }
    }

    public struct JniArgumentValue
    {
        readonly long _value;
        public JniArgumentValue(bool value) { _value = value ? 1 : 0; }
        public JniArgumentValue(int value) { _value = value; }
        public JniArgumentValue(long value) { _value = value; }
        public JniArgumentValue(float value) { _value = BitConverter.SingleToInt32Bits(value); }
        public JniArgumentValue(double value) { _value = BitConverter.DoubleToInt64Bits(value); }
        public JniArgumentValue(IntPtr value) { _value = value.ToInt64(); }
        public JniArgumentValue(JniObjectReference value) { _value = value.Handle.ToInt64(); }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerType = new JniType(jniPeerTypeName);
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods();
            StaticMethods = new JniStaticMethods();
        }

        public JniType JniPeerType { get; }
        public Type ManagedPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }

        public sealed class JniInstanceMethods
        {
            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
                => new JniObjectReference(Java.Lang.Object.NewHandle());

            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

            /// <summary>
            /// No call reaches Java: the void one does nothing and the rest give false, 0 or a null
            /// reference. Java.Interop invokes the Java method.
            /// </summary>
            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public unsafe bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public unsafe float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        }

        public sealed class JniStaticMethods
        {
            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default;
        }
    }
}
