using System;
using Android.Runtime;

namespace Java.Interop {
	/// <summary>
	/// Support class to register static assembly JLO references.
	/// </summary>
	/// <remarks>
	/// <para>A JNI Reference to a <tt>jclass</tt>, <tt>jobject</tt>, or <tt>jstring</tt>
	/// is acquired if a JNI type is referenced in static assembly code. If this isn't
	/// registered with the runtime, this will result in an <c>IllegalStateException</c>
	/// due to there being a mismatch between the expected GREF / LREF counts.</para>
	/// <para>This class is used to register these references.</para>
	/// </remarks>
	class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			// No package names or type converters are registered; both arrays are empty.
			TypeManager.RegisterPackages (new string [0], new Converter<string, Type> [0]);
		}


		static Type? Lookup (string[] mappings, string javaType)
		{
			var assemblyQualifiedType = TypeManager.LookupTypeMapping (mappings, javaType);
			// No mapping for this Java type; return null here because Type.GetType would throw on
			// a null name.
			if (assemblyQualifiedType == null)
				return null;
			return Type.GetType (assemblyQualifiedType);
		}
	}
}
