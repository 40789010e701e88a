// The _JniMarshal_* delegate types that the Xamarin.Android binding generator emits beside a binding (they are not
// among the committed generated files). The name encodes the native signature: after "_JniMarshal_" the parameters
// (P = IntPtr: the JNIEnv and the Java "this"; L = IntPtr: an object handle; I = int; Z = bool; F = float), then
// after "_" the return type (V = void).
using System;

	/// <summary>
	/// Name and parameter list must agree: PPLI_V is (env, this, object handle, int) returning
	/// void. A delegate whose parameters differ from the native method's signature corrupts the
	/// call.
	/// </summary>
	internal delegate void _JniMarshal_PP_V (IntPtr p0, IntPtr p1);
	internal delegate bool _JniMarshal_PP_Z (IntPtr p0, IntPtr p1);
	internal delegate int _JniMarshal_PP_I (IntPtr p0, IntPtr p1);
	internal delegate float _JniMarshal_PP_F (IntPtr p0, IntPtr p1);
	internal delegate IntPtr _JniMarshal_PP_L (IntPtr p0, IntPtr p1);
	internal delegate void _JniMarshal_PPI_V (IntPtr p0, IntPtr p1, int p2);
	internal delegate bool _JniMarshal_PPI_Z (IntPtr p0, IntPtr p1, int p2);
	internal delegate int _JniMarshal_PPI_I (IntPtr p0, IntPtr p1, int p2);
	internal delegate void _JniMarshal_PPII_V (IntPtr p0, IntPtr p1, int p2, int p3);
	internal delegate bool _JniMarshal_PPII_Z (IntPtr p0, IntPtr p1, int p2, int p3);
	internal delegate IntPtr _JniMarshal_PPII_L (IntPtr p0, IntPtr p1, int p2, int p3);
	internal delegate void _JniMarshal_PPIIII_V (IntPtr p0, IntPtr p1, int p2, int p3, int p4, int p5);
	internal delegate void _JniMarshal_PPF_V (IntPtr p0, IntPtr p1, float p2);
	internal delegate bool _JniMarshal_PPZ_Z (IntPtr p0, IntPtr p1, bool p2);
	internal delegate void _JniMarshal_PPL_V (IntPtr p0, IntPtr p1, IntPtr p2);
	internal delegate bool _JniMarshal_PPL_Z (IntPtr p0, IntPtr p1, IntPtr p2);
	internal delegate int _JniMarshal_PPL_I (IntPtr p0, IntPtr p1, IntPtr p2);
	internal delegate void _JniMarshal_PPLI_V (IntPtr p0, IntPtr p1, IntPtr p2, int p3);
	internal delegate bool _JniMarshal_PPLI_Z (IntPtr p0, IntPtr p1, IntPtr p2, int p3);
	internal delegate bool _JniMarshal_PPLII_Z (IntPtr p0, IntPtr p1, IntPtr p2, int p3, int p4);
	internal delegate int _JniMarshal_PPLII_I (IntPtr p0, IntPtr p1, IntPtr p2, int p3, int p4);
	internal delegate void _JniMarshal_PPLFF_V (IntPtr p0, IntPtr p1, IntPtr p2, float p3, float p4);
	internal delegate void _JniMarshal_PPLIIII_V (IntPtr p0, IntPtr p1, IntPtr p2, int p3, int p4, int p5, int p6);
	internal delegate int _JniMarshal_PPLZ_I (IntPtr p0, IntPtr p1, IntPtr p2, bool p3);
	/// <summary>
	/// This is the widest signature here: env, this, a handle, a bool and four ints, returning
	/// bool.
	/// </summary>
	internal delegate bool _JniMarshal_PPLZIIII_Z (IntPtr p0, IntPtr p1, IntPtr p2, bool p3, int p4, int p5, int p6, int p7);
