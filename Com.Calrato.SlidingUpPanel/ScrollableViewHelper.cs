/*
 * Binds a Java class to a managed peer, so that managed code can call its
 * getScrollableViewScrollPosition method and managed subclasses can override it. Calls going out
 * to Java pass through the shared static _members table, which finds the Java method by its JNI
 * name and signature. Calls coming in from Java reach the static n_ callback, which looks up the
 * managed peers and dispatches to the virtual method, so an override also runs for Java-side
 * calls. The Register attribute on that method names the handler getter that supplies this
 * callback.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Calrato.Slidinguppanel
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.calrato.slidinguppanel']/class[@name='ScrollableViewHelper']"
	[global::Android.Runtime.Register("com/calrato/slidinguppanel/ScrollableViewHelper", DoNotGenerateAcw=true)]
	public class ScrollableViewHelper : global::Java.Lang.Object {
		/// <summary>
		/// The raw JNI class handle comes from the shared peer-member table, and ThresholdClass
		/// returns the same handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object, and transfer decides whether this peer takes over the
		/// given reference.
		/// </summary>
		protected ScrollableViewHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static Delegate GetGetScrollableViewScrollPosition_Landroid_view_View_ZHandler ()
		{
			// The delegate is built on the first request and cached in the static field, so later
			// registrations reuse the same wrapper.
			if (cb_getScrollableViewScrollPosition_Landroid_view_View_Z == null)
				cb_getScrollableViewScrollPosition_Landroid_view_View_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_I) n_GetScrollableViewScrollPosition_Landroid_view_View_Z);
			return cb_getScrollableViewScrollPosition_Landroid_view_View_Z;
		}

		static int n_GetScrollableViewScrollPosition_Landroid_view_View_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_scrollableView, bool isSlidingUp)
		{
			// DoNotTransfer leaves ownership of the incoming references with the caller. The
			// receiver is asserted non-null, but scrollableView may still come back null.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Calrato.Slidinguppanel.ScrollableViewHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var scrollableView = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_scrollableView, JniHandleOwnership.DoNotTransfer);
			var __ret = __this.GetScrollableViewScrollPosition (scrollableView, isSlidingUp);
			return __ret;
		}

		static Delegate cb_getScrollableViewScrollPosition_Landroid_view_View_Z;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrato.slidinguppanel']/class[@name='ScrollableViewHelper']/method[@name='getScrollableViewScrollPosition' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='boolean']]"
		[Register ("getScrollableViewScrollPosition", "(Landroid/view/View;Z)I", "GetGetScrollableViewScrollPosition_Landroid_view_View_ZHandler")]
		public virtual unsafe int GetScrollableViewScrollPosition (global::Android.Views.View? scrollableView, bool isSlidingUp)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null view is passed to Java as a zero handle, which is a Java null.
				__args [0] = new JniArgumentValue ((scrollableView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scrollableView).Handle);
				__args [1] = new JniArgumentValue (isSlidingUp);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getScrollableViewScrollPosition.(Landroid/view/View;Z)I", this, __args);
				return __rm;
			} finally {
				// Keeps the view's managed peer reachable until the Java call returns, so its
				// handle is not released during the call.
				GC.KeepAlive (scrollableView);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrato.slidinguppanel']/class[@name='ScrollableViewHelper']/constructor[@name='ScrollableViewHelper' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ScrollableViewHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java instance is already attached to this peer, construction stops here and no
			// second object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// These steps must run in this order. The start call creates the Java object for
				// GetType(), so a subclass gets its own type. SetHandle then gives its local
				// reference to this peer, and the finish call completes construction.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/calrato/slidinguppanel/ScrollableViewHelper", typeof (ScrollableViewHelper));
	}
}
