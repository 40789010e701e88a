/*
 * Exposes a Java drag-helper class and its nested Callback class to C# through JNI, so managed
 * code can create the helper, feed it touch events and query or steer the view it holds. Each
 * wrapper packs its arguments into a stack-allocated JniArgumentValue array, invokes the Java
 * method by its "name.signature" key through the shared JniPeerMembers table, and wraps any
 * returned reference as a managed object. Calls also run the other way: for each overridable
 * member, a lazily cached delegate lets Java reach a static n_ method, which finds the managed
 * peer and calls the virtual member, so overrides in managed subclasses take effect. A helper is
 * obtained only from the static Create overloads or by wrapping an existing Java handle. Callback
 * is subclassed in C# and handed to Create, and Java may then call back into it. CallbackInvoker
 * wraps Java Callback objects that have no managed subclass behind them and forwards the one
 * abstract method to Java.
 */
using System;
using Android.Runtime;
using Android.Content;
using Android.Views;
using Android.Views.Animations;
using Android.OS;
using Android.Util;
using Java.Interop;

namespace Com.Calrato.Slidinguppanel
{
    /// <summary>
    /// Binds this managed type to the Java class named in the attribute. DoNotGenerateAcw means no
    /// Java wrapper class is emitted for this type itself, because the Java class already exists.
    /// No public constructor is declared, so instances come from Create or from the runtime
    /// wrapping a Java handle.
    /// </summary>
    [Register("com/calrato/slidinguppanel/ViewDragHelper", DoNotGenerateAcw=true)]
    public class ViewDragHelper : Java.Lang.Object
    {
        /// <summary>
        /// Each constant copies the Java field named in its Register attribute and crosses JNI as a
        /// plain int, so the values must stay equal to the Java side. Directions are bit flags:
        /// DirectionAll is 3, which is DirectionHorizontal 1 OR DirectionVertical 2.
        /// </summary>
        [Register("DIRECTION_ALL")]
        public const int DirectionAll = 3;
        [Register("DIRECTION_HORIZONTAL")]
        public const int DirectionHorizontal = 1;
        [Register("DIRECTION_VERTICAL")]
        public const int DirectionVertical = 2;
        /// <summary>
        /// Edge values are single bits, so they combine with OR. EdgeAll is 15, which is 1 | 2 | 4
        /// | 8, and EdgeLeft | EdgeTop gives 5, with only the left and top bits set.
        /// </summary>
        [Register("EDGE_ALL")]
        public const int EdgeAll = 15;
        [Register("EDGE_BOTTOM")]
        public const int EdgeBottom = 8;
        [Register("EDGE_LEFT")]
        public const int EdgeLeft = 1;
        [Register("EDGE_RIGHT")]
        public const int EdgeRight = 2;
        [Register("EDGE_TOP")]
        public const int EdgeTop = 4;
        /// <summary>
        /// Negative, so it cannot collide with a MotionEvent pointer id, which Android keeps at
        /// zero or above.
        /// </summary>
        [Register("INVALID_POINTER")]
        public const int InvalidPointer = -1;
        /// <summary>
        /// The three state values 0, 1 and 2 are distinct, so a state int read across JNI can be
        /// compared with them directly. StateIdle is 0, which is also the default of an unassigned
        /// C# int field.
        /// </summary>
        [Register("STATE_DRAGGING")]
        public const int StateDragging = 1;
        [Register("STATE_IDLE")]
        public const int StateIdle = 0;
        [Register("STATE_SETTLING")]
        public const int StateSettling = 2;

        /// <summary>
        /// Cached delegates, one per registered Java instance method or accessor. Each stays null
        /// until its Get...Handler method first runs and is then reused for every later request.
        /// Because they are static, all instances share them. The name suffix keeps overloads
        /// apart, such as the two checkTouchSlop forms.
        /// </summary>
        private static Delegate cb_getActivePointerId;
        private static Delegate cb_getCapturedView;
        private static Delegate cb_getEdgeSize;
        private static Delegate cb_isDragging;
        private static Delegate cb_getMinVelocity;
        private static Delegate cb_setMinVelocity_F;
        private static Delegate cb_getTouchSlop;
        private static Delegate cb_getViewDragState;
        private static Delegate cb_abort;
        private static Delegate cb_canScroll_Landroid_view_View_ZIIII;
        private static Delegate cb_cancel;
        private static Delegate cb_captureChildView_Landroid_view_View_I;
        private static Delegate cb_checkTouchSlop_I;
        private static Delegate cb_checkTouchSlop_II;
        private static Delegate cb_continueSettling_Z;
        private static Delegate cb_findTopChildUnder_II;
        private static Delegate cb_flingCapturedView_IIII;
        private static Delegate cb_isCapturedViewUnder_II;
        private static Delegate cb_isEdgeTouched_I;
        private static Delegate cb_isEdgeTouched_II;
        private static Delegate cb_isPointerDown_I;
        private static Delegate cb_isViewUnder_Landroid_view_View_II;
        private static Delegate cb_processTouchEvent_Landroid_view_MotionEvent_;
        private static Delegate cb_setEdgeTrackingEnabled_I;
        private static Delegate cb_settleCapturedViewAt_II;
        private static Delegate cb_shouldInterceptTouchEvent_Landroid_view_MotionEvent_;
        private static Delegate cb_smoothSlideViewTo_Landroid_view_View_II;

        /// <summary>
        /// Single lookup table for this class. It resolves and caches Java method IDs from the
        /// "name.signature" keys used below and decides between virtual and non-virtual dispatch.
        /// It must name the same Java class as the Register attribute, or every call would resolve
        /// against the wrong class.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/calrato/slidinguppanel/ViewDragHelper", typeof(ViewDragHelper));

        /// <summary>
        /// Raw JNI handle of the Java class object, taken from the same peer members that every
        /// call uses.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Returns this class's table rather than the base class's, so lookups made on behalf of
        /// this type hit the right Java class. It is hidden from the debugger and the editor
        /// because it is plumbing.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Together with ThresholdType, tells the runtime which Java class and which managed type
        /// this level stands for. This lets the runtime tell an instance of exactly this type apart
        /// from a managed subclass when it chooses how to dispatch.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed half of the threshold pair, read from the same table so that both halves always
        /// agree.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object. The runtime calls this when a handle of this Java class
        /// must appear as a managed object. The transfer argument says whether the wrapper takes
        /// over the JNI reference or leaves it with the caller.
        /// </summary>
        protected ViewDragHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The runtime calls this when it registers native methods for a managed subclass that
        /// overrides ActivePointerId; the handler is named by the third Register argument below.
        /// The delegate is built once and cached. Wrapping it through JNINativeWrapper means a
        /// managed exception is caught at the JNI boundary instead of unwinding through Java
        /// frames.
        /// </summary>
        private static Delegate GetGetActivePointerIdHandler()
        {
            if (cb_getActivePointerId == null)
                cb_getActivePointerId = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetActivePointerId));
            return cb_getActivePointerId;
        }

        /// <summary>
        /// Entry point from Java. It looks up the managed peer for the Java this-reference without
        /// taking ownership, since that reference belongs to the JNI frame. It then reads the
        /// virtual property, so a managed override supplies the value Java sees.
        /// </summary>
        private static int n_GetActivePointerId(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ActivePointerId;
        }

        /// <summary>
        /// Reads getActivePointerId on the Java object. The property is virtual so subclasses can
        /// override it, and the n_ callback above is what lets Java observe such an override.
        /// </summary>
        public virtual unsafe int ActivePointerId
        {
            [Register("getActivePointerId", "()I", "GetGetActivePointerIdHandler")]
            get
            {
                // A null argument pointer is allowed because the "()I" descriptor takes no
                // parameters. The key must match the Java name and descriptor exactly, or the
                // method lookup fails at run time.
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("getActivePointerId.()I", this, null);
                return __rm;
            }
        }

        /// <summary>
        /// Same lazy caching as the other handler getters, here for a method that returns an object
        /// reference instead of a primitive.
        /// </summary>
        private static Delegate GetGetCapturedViewHandler()
        {
            if (cb_getCapturedView == null)
                cb_getCapturedView = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetCapturedView));
            return cb_getCapturedView;
        }

        private static IntPtr n_GetCapturedView(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Java expects a JNI reference as the return value, so the managed View is turned into
            // a new local reference that the caller owns. A null view becomes a zero handle, which
            // Java receives as null.
            return JNIEnv.ToLocalJniHandle(__this.CapturedView);
        }

        /// <summary>
        /// Result of getCapturedView, wrapped as a managed View.
        /// </summary>
        public virtual unsafe Android.Views.View CapturedView
        {
            [Register("getCapturedView", "()Landroid/view/View;", "GetGetCapturedViewHandler")]
            get
            {
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("getCapturedView.()Landroid/view/View;", this, null);
                // TransferLocalRef hands the returned local reference to the wrapper, which
                // releases it, so the reference does not leak. A zero handle yields null rather
                // than a wrapper.
                return Java.Lang.Object.GetObject<Android.Views.View>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        private static Delegate GetGetEdgeSizeHandler()
        {
            if (cb_getEdgeSize == null)
                cb_getEdgeSize = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetEdgeSize));
            return cb_getEdgeSize;
        }

        private static int n_GetEdgeSize(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.EdgeSize;
        }

        /// <summary>
        /// Int result of getEdgeSize. It is read with a virtual JNI call, so an override in a Java
        /// subclass is honored as well.
        /// </summary>
        public virtual unsafe int EdgeSize
        {
            [Register("getEdgeSize", "()I", "GetGetEdgeSizeHandler")]
            get
            {
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("getEdgeSize.()I", this, null);
                return __rm;
            }
        }

        private static Delegate GetIsDraggingHandler()
        {
            if (cb_isDragging == null)
                cb_isDragging = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_IsDragging));
            return cb_isDragging;
        }

        private static bool n_IsDragging(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsDragging;
        }

        /// <summary>
        /// The JNI boolean comes back already converted to a C# bool, with no further mapping.
        /// </summary>
        public virtual unsafe bool IsDragging
        {
            [Register("isDragging", "()Z", "GetIsDraggingHandler")]
            get
            {
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("isDragging.()Z", this, null);
                return __rm;
            }
        }

        private static Delegate GetGetMinVelocityHandler()
        {
            if (cb_getMinVelocity == null)
                cb_getMinVelocity = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_F(n_GetMinVelocity));
            return cb_getMinVelocity;
        }

        private static float n_GetMinVelocity(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.MinVelocity;
        }

        /// <summary>
        /// Setter counterpart. Java passes the float straight through, and n_SetMinVelocity_F
        /// assigns it to the property, so a managed override of the setter runs.
        /// </summary>
        private static Delegate GetSetMinVelocity_FHandler()
        {
            if (cb_setMinVelocity_F == null)
                cb_setMinVelocity_F = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPF_V(n_SetMinVelocity_F));
            return cb_setMinVelocity_F;
        }

        private static void n_SetMinVelocity_F(IntPtr jnienv, IntPtr native__this, float minVel)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.MinVelocity = minVel;
        }

        /// <summary>
        /// The only read-write property here. Each accessor carries its own Register attribute and
        /// handler, because Java sees getMinVelocity and setMinVelocity as two separate methods.
        /// </summary>
        public virtual unsafe float MinVelocity
        {
            [Register("getMinVelocity", "()F", "GetGetMinVelocityHandler")]
            get
            {
                var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod("getMinVelocity.()F", this, null);
                return __rm;
            }
            [Register("setMinVelocity", "(F)V", "GetSetMinVelocity_FHandler")]
            set
            {
                // One slot, sized to the single float in the "(F)V" descriptor. stackalloc keeps
                // the slot on the stack for just this call, so there is no heap allocation to pin.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setMinVelocity.(F)V", this, __args);
            }
        }

        private static Delegate GetGetTouchSlopHandler()
        {
            if (cb_getTouchSlop == null)
                cb_getTouchSlop = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetTouchSlop));
            return cb_getTouchSlop;
        }

        private static int n_GetTouchSlop(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.TouchSlop;
        }

        /// <summary>
        /// Int result of getTouchSlop, passed back unchanged. Like EdgeSize it is get-only here, so
        /// there is no setter handler.
        /// </summary>
        public virtual unsafe int TouchSlop
        {
            [Register("getTouchSlop", "()I", "GetGetTouchSlopHandler")]
            get
            {
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("getTouchSlop.()I", this, null);
                return __rm;
            }
        }

        private static Delegate GetGetViewDragStateHandler()
        {
            if (cb_getViewDragState == null)
                cb_getViewDragState = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetViewDragState));
            return cb_getViewDragState;
        }

        private static int n_GetViewDragState(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ViewDragState;
        }

        /// <summary>
        /// The raw int from getViewDragState is returned without being mapped to the State
        /// constants. Comparisons against them hold only while those constants match the Java
        /// values.
        /// </summary>
        public virtual unsafe int ViewDragState
        {
            [Register("getViewDragState", "()I", "GetGetViewDragStateHandler")]
            get
            {
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("getViewDragState.()I", this, null);
                return __rm;
            }
        }

        private static Delegate GetAbortHandler()
        {
            if (cb_abort == null)
                cb_abort = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_Abort));
            return cb_abort;
        }

        /// <summary>
        /// Void callback, so nothing is returned to Java. An exception thrown by the override is
        /// caught by the JNINativeWrapper delegate rather than crossing into Java.
        /// </summary>
        private static void n_Abort(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Abort();
        }

        /// <summary>
        /// Calls abort on the Java object with no arguments, hence the null argument pointer.
        /// </summary>
        [Register("abort", "()V", "GetAbortHandler")]
        public virtual unsafe void Abort()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("abort.()V", this, null);
        }

        private static Delegate GetCanScroll_Landroid_view_View_ZIIIIHandler()
        {
            if (cb_canScroll_Landroid_view_View_ZIIII == null)
                cb_canScroll_Landroid_view_View_ZIIII = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLZIIII_Z(n_CanScroll_Landroid_view_View_ZIIII));
            return cb_canScroll_Landroid_view_View_ZIIII;
        }

        /// <summary>
        /// Unpacks the View reference without taking ownership and then calls the protected virtual
        /// CanScroll. Because this static method is inside the class, it may call a protected
        /// member.
        /// </summary>
        private static bool n_CanScroll_Landroid_view_View_ZIIII(IntPtr jnienv, IntPtr native__this, IntPtr native_v, bool checkV, int dx, int dy, int x, int y)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var v = Java.Lang.Object.GetObject<Android.Views.View>(native_v, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.CanScroll(v, checkV, dx, dy, x, y);
            return __ret;
        }

        /// <summary>
        /// Protected, so only subclasses call or override it. The descriptor takes a View, a
        /// boolean and four ints and returns a boolean, and the slot order below must follow it.
        /// </summary>
        [Register("canScroll", "(Landroid/view/View;ZIIII)Z", "GetCanScroll_Landroid_view_View_ZIIIIHandler")]
        protected virtual unsafe bool CanScroll(Android.Views.View v, bool checkV, int dx, int dy, int x, int y)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[6];
                // A null view is sent as a zero handle, which JNI delivers as Java null. The cast
                // to Java.Lang.Object reaches the Handle of the peer.
                __args[0] = new JniArgumentValue(v == null ? IntPtr.Zero : ((Java.Lang.Object)v).Handle);
                __args[1] = new JniArgumentValue(checkV);
                __args[2] = new JniArgumentValue(dx);
                __args[3] = new JniArgumentValue(dy);
                __args[4] = new JniArgumentValue(x);
                __args[5] = new JniArgumentValue(y);
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("canScroll.(Landroid/view/View;ZIIII)Z", this, __args);
                return __rm;
            }
            finally
            {
                // Keeps the managed wrapper reachable until the Java call has returned. Without
                // it, the collector could finalize the wrapper and release its reference while
                // Java still uses it. The finally block makes this hold even when the call throws.
                GC.KeepAlive(v);
            }
        }

        private static Delegate GetCancelHandler()
        {
            if (cb_cancel == null)
                cb_cancel = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_Cancel));
            return cb_cancel;
        }

        private static void n_Cancel(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Cancel();
        }

        /// <summary>
        /// Forwards to cancel, a no-argument void method with the same shape as Abort.
        /// </summary>
        [Register("cancel", "()V", "GetCancelHandler")]
        public virtual unsafe void Cancel()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("cancel.()V", this, null);
        }

        private static Delegate GetCaptureChildView_Landroid_view_View_IHandler()
        {
            if (cb_captureChildView_Landroid_view_View_I == null)
                cb_captureChildView_Landroid_view_View_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLI_V(n_CaptureChildView_Landroid_view_View_I));
            return cb_captureChildView_Landroid_view_View_I;
        }

        private static void n_CaptureChildView_Landroid_view_View_I(IntPtr jnienv, IntPtr native__this, IntPtr native_childView, int activePointerId)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var childView = Java.Lang.Object.GetObject<Android.Views.View>(native_childView, JniHandleOwnership.DoNotTransfer);
            __this.CaptureChildView(childView, activePointerId);
        }

        /// <summary>
        /// Passes the child view and an int to captureChildView. The childView wrapper is kept
        /// alive across the call, and a null childView reaches Java as null.
        /// </summary>
        [Register("captureChildView", "(Landroid/view/View;I)V", "GetCaptureChildView_Landroid_view_View_IHandler")]
        public virtual unsafe void CaptureChildView(Android.Views.View childView, int activePointerId)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(childView == null ? IntPtr.Zero : ((Java.Lang.Object)childView).Handle);
                __args[1] = new JniArgumentValue(activePointerId);
                _members.InstanceMethods.InvokeVirtualVoidMethod("captureChildView.(Landroid/view/View;I)V", this, __args);
            }
            finally
            {
                GC.KeepAlive(childView);
            }
        }

        /// <summary>
        /// Separate cache for the one-argument overload. Both overloads share the Java name
        /// checkTouchSlop, so their handlers and fields are keyed by descriptor.
        /// </summary>
        private static Delegate GetCheckTouchSlop_IHandler()
        {
            if (cb_checkTouchSlop_I == null)
                cb_checkTouchSlop_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_Z(n_CheckTouchSlop_I));
            return cb_checkTouchSlop_I;
        }

        private static bool n_CheckTouchSlop_I(IntPtr jnienv, IntPtr native__this, int directions)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.CheckTouchSlop(directions);
        }

        /// <summary>
        /// Packs the single int into one slot. The "(I)Z" key selects this overload rather than the
        /// two-int one.
        /// </summary>
        [Register("checkTouchSlop", "(I)Z", "GetCheckTouchSlop_IHandler")]
        public virtual unsafe bool CheckTouchSlop(int directions)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(directions);
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("checkTouchSlop.(I)Z", this, __args);
            return __rm;
        }

        private static Delegate GetCheckTouchSlop_IIHandler()
        {
            if (cb_checkTouchSlop_II == null)
                cb_checkTouchSlop_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPII_Z(n_CheckTouchSlop_II));
            return cb_checkTouchSlop_II;
        }

        private static bool n_CheckTouchSlop_II(IntPtr jnienv, IntPtr native__this, int directions, int pointerId)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.CheckTouchSlop(directions, pointerId);
        }

        /// <summary>
        /// Two-int overload with the argument order directions, then pointerId, matching "(II)Z".
        /// Swapping the slots would still compile and pass JNI checks, since both values are ints.
        /// </summary>
        [Register("checkTouchSlop", "(II)Z", "GetCheckTouchSlop_IIHandler")]
        public virtual unsafe bool CheckTouchSlop(int directions, int pointerId)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue(directions);
            __args[1] = new JniArgumentValue(pointerId);
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("checkTouchSlop.(II)Z", this, __args);
            return __rm;
        }

        private static Delegate GetContinueSettling_ZHandler()
        {
            if (cb_continueSettling_Z == null)
                cb_continueSettling_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPZ_Z(n_ContinueSettling_Z));
            return cb_continueSettling_Z;
        }

        private static bool n_ContinueSettling_Z(IntPtr jnienv, IntPtr native__this, bool deferCallbacks)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ContinueSettling(deferCallbacks);
        }

        /// <summary>
        /// Sends one boolean and returns Java's boolean result unchanged.
        /// </summary>
        [Register("continueSettling", "(Z)Z", "GetContinueSettling_ZHandler")]
        public virtual unsafe bool ContinueSettling(bool deferCallbacks)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(deferCallbacks);
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("continueSettling.(Z)Z", this, __args);
            return __rm;
        }

        /// <summary>
        /// Static factory. Static Java methods have no virtual dispatch, so the handler name in
        /// Register is empty and no n_ callback exists. This overload passes a ViewGroup, an
        /// interpolator and a Callback.
        /// </summary>
        [Register("create", "(Landroid/view/ViewGroup;Landroid/view/animation/Interpolator;Lcom/calrato/slidinguppanel/ViewDragHelper$Callback;)Lcom/calrato/slidinguppanel/ViewDragHelper;", "")]
        public static unsafe ViewDragHelper Create(Android.Views.ViewGroup forParent, Android.Views.Animations.IInterpolator interpolator, ViewDragHelper.Callback cb)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(forParent == null ? IntPtr.Zero : ((Java.Lang.Object)forParent).Handle);
                // The interpolator is an interface, so it is cast to Java.Lang.Object to read its
                // handle. An implementation that does not derive from Java.Lang.Object makes this
                // cast throw InvalidCastException.
                __args[1] = new JniArgumentValue(interpolator == null ? IntPtr.Zero : ((Java.Lang.Object)interpolator).Handle);
                // Callback already derives from Java.Lang.Object, so its Handle is read without a
                // cast.
                __args[2] = new JniArgumentValue(cb == null ? IntPtr.Zero : cb.Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod("create.(Landroid/view/ViewGroup;Landroid/view/animation/Interpolator;Lcom/calrato/slidinguppanel/ViewDragHelper$Callback;)Lcom/calrato/slidinguppanel/ViewDragHelper;", __args);
                // Wraps the new Java helper and takes ownership of the returned local reference. A
                // null result yields null.
                return Java.Lang.Object.GetObject<ViewDragHelper>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Each reference argument is kept alive until the static call returns, so none of
                // the handles read above can be released mid-call.
                GC.KeepAlive(forParent);
                GC.KeepAlive(interpolator);
                GC.KeepAlive(cb);
            }
        }

        /// <summary>
        /// Two-argument overload with neither interpolator nor sensitivity. It selects a different
        /// Java descriptor, so any default applied in their place is decided on the Java side.
        /// </summary>
        [Register("create", "(Landroid/view/ViewGroup;Lcom/calrato/slidinguppanel/ViewDragHelper$Callback;)Lcom/calrato/slidinguppanel/ViewDragHelper;", "")]
        public static unsafe ViewDragHelper Create(Android.Views.ViewGroup forParent, ViewDragHelper.Callback cb)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(forParent == null ? IntPtr.Zero : ((Java.Lang.Object)forParent).Handle);
                __args[1] = new JniArgumentValue(cb == null ? IntPtr.Zero : cb.Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod("create.(Landroid/view/ViewGroup;Lcom/calrato/slidinguppanel/ViewDragHelper$Callback;)Lcom/calrato/slidinguppanel/ViewDragHelper;", __args);
                return Java.Lang.Object.GetObject<ViewDragHelper>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(forParent);
                GC.KeepAlive(cb);
            }
        }

        /// <summary>
        /// Adds a float sensitivity before the interpolator. The slot order ViewGroup, float,
        /// Interpolator, Callback must follow the descriptor exactly.
        /// </summary>
        [Register("create", "(Landroid/view/ViewGroup;FLandroid/view/animation/Interpolator;Lcom/calrato/slidinguppanel/ViewDragHelper$Callback;)Lcom/calrato/slidinguppanel/ViewDragHelper;", "")]
        public static unsafe ViewDragHelper Create(Android.Views.ViewGroup forParent, float sensitivity, Android.Views.Animations.IInterpolator interpolator, ViewDragHelper.Callback cb)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[4];
                __args[0] = new JniArgumentValue(forParent == null ? IntPtr.Zero : ((Java.Lang.Object)forParent).Handle);
                // Floats travel by value, so sensitivity needs no KeepAlive. Only the three
                // reference arguments are held in the finally block.
                __args[1] = new JniArgumentValue(sensitivity);
                __args[2] = new JniArgumentValue(interpolator == null ? IntPtr.Zero : ((Java.Lang.Object)interpolator).Handle);
                __args[3] = new JniArgumentValue(cb == null ? IntPtr.Zero : cb.Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod("create.(Landroid/view/ViewGroup;FLandroid/view/animation/Interpolator;Lcom/calrato/slidinguppanel/ViewDragHelper$Callback;)Lcom/calrato/slidinguppanel/ViewDragHelper;", __args);
                return Java.Lang.Object.GetObject<ViewDragHelper>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(forParent);
                GC.KeepAlive(interpolator);
                GC.KeepAlive(cb);
            }
        }

        /// <summary>
        /// Sensitivity with no interpolator: three slots instead of four, and only two references
        /// to keep alive.
        /// </summary>
        [Register("create", "(Landroid/view/ViewGroup;FLcom/calrato/slidinguppanel/ViewDragHelper$Callback;)Lcom/calrato/slidinguppanel/ViewDragHelper;", "")]
        public static unsafe ViewDragHelper Create(Android.Views.ViewGroup forParent, float sensitivity, ViewDragHelper.Callback cb)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(forParent == null ? IntPtr.Zero : ((Java.Lang.Object)forParent).Handle);
                __args[1] = new JniArgumentValue(sensitivity);
                __args[2] = new JniArgumentValue(cb == null ? IntPtr.Zero : cb.Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod("create.(Landroid/view/ViewGroup;FLcom/calrato/slidinguppanel/ViewDragHelper$Callback;)Lcom/calrato/slidinguppanel/ViewDragHelper;", __args);
                return Java.Lang.Object.GetObject<ViewDragHelper>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(forParent);
                GC.KeepAlive(cb);
            }
        }

        private static Delegate GetFindTopChildUnder_IIHandler()
        {
            if (cb_findTopChildUnder_II == null)
                cb_findTopChildUnder_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPII_L(n_FindTopChildUnder_II));
            return cb_findTopChildUnder_II;
        }

        /// <summary>
        /// Returns the View found by the managed FindTopChildUnder to Java as a fresh local
        /// reference. A null result becomes a zero handle.
        /// </summary>
        private static IntPtr n_FindTopChildUnder_II(IntPtr jnienv, IntPtr native__this, int x, int y)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.FindTopChildUnder(x, y));
        }

        /// <summary>
        /// Passes the two ints in the order of the "(II)" descriptor and wraps the View that Java
        /// returns, giving null when Java returns null.
        /// </summary>
        [Register("findTopChildUnder", "(II)Landroid/view/View;", "GetFindTopChildUnder_IIHandler")]
        public virtual unsafe Android.Views.View FindTopChildUnder(int x, int y)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue(x);
            __args[1] = new JniArgumentValue(y);
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("findTopChildUnder.(II)Landroid/view/View;", this, __args);
            return Java.Lang.Object.GetObject<Android.Views.View>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        private static Delegate GetFlingCapturedView_IIIIHandler()
        {
            if (cb_flingCapturedView_IIII == null)
                cb_flingCapturedView_IIII = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIIII_V(n_FlingCapturedView_IIII));
            return cb_flingCapturedView_IIII;
        }

        /// <summary>
        /// Java hands over four ints, which are forwarded in the same order to the virtual method.
        /// </summary>
        private static void n_FlingCapturedView_IIII(IntPtr jnienv, IntPtr native__this, int minLeft, int minTop, int maxLeft, int maxTop)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.FlingCapturedView(minLeft, minTop, maxLeft, maxTop);
        }

        /// <summary>
        /// Takes four int bounds in the order minLeft, minTop, maxLeft, maxTop. All four are ints,
        /// so a mix-up in order would go unnoticed by both the compiler and JNI.
        /// </summary>
        [Register("flingCapturedView", "(IIII)V", "GetFlingCapturedView_IIIIHandler")]
        public virtual unsafe void FlingCapturedView(int minLeft, int minTop, int maxLeft, int maxTop)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[4];
            __args[0] = new JniArgumentValue(minLeft);
            __args[1] = new JniArgumentValue(minTop);
            __args[2] = new JniArgumentValue(maxLeft);
            __args[3] = new JniArgumentValue(maxTop);
            _members.InstanceMethods.InvokeVirtualVoidMethod("flingCapturedView.(IIII)V", this, __args);
        }

        private static Delegate GetIsCapturedViewUnder_IIHandler()
        {
            if (cb_isCapturedViewUnder_II == null)
                cb_isCapturedViewUnder_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPII_Z(n_IsCapturedViewUnder_II));
            return cb_isCapturedViewUnder_II;
        }

        private static bool n_IsCapturedViewUnder_II(IntPtr jnienv, IntPtr native__this, int x, int y)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsCapturedViewUnder(x, y);
        }

        /// <summary>
        /// Two ints in, boolean out. It has the same shape as FindTopChildUnder, except that Java
        /// returns a boolean instead of a View.
        /// </summary>
        [Register("isCapturedViewUnder", "(II)Z", "GetIsCapturedViewUnder_IIHandler")]
        public virtual unsafe bool IsCapturedViewUnder(int x, int y)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue(x);
            __args[1] = new JniArgumentValue(y);
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("isCapturedViewUnder.(II)Z", this, __args);
            return __rm;
        }

        /// <summary>
        /// Handler for the one-int isEdgeTouched overload. The two-int overload has its own field
        /// and handler below.
        /// </summary>
        private static Delegate GetIsEdgeTouched_IHandler()
        {
            if (cb_isEdgeTouched_I == null)
                cb_isEdgeTouched_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_Z(n_IsEdgeTouched_I));
            return cb_isEdgeTouched_I;
        }

        private static bool n_IsEdgeTouched_I(IntPtr jnienv, IntPtr native__this, int edges)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsEdgeTouched(edges);
        }

        /// <summary>
        /// Sends the edges int unchanged. Nothing here checks it against the Edge constants, so any
        /// value, including 0, reaches Java.
        /// </summary>
        [Register("isEdgeTouched", "(I)Z", "GetIsEdgeTouched_IHandler")]
        public virtual unsafe bool IsEdgeTouched(int edges)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(edges);
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("isEdgeTouched.(I)Z", this, __args);
            return __rm;
        }

        private static Delegate GetIsEdgeTouched_IIHandler()
        {
            if (cb_isEdgeTouched_II == null)
                cb_isEdgeTouched_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPII_Z(n_IsEdgeTouched_II));
            return cb_isEdgeTouched_II;
        }

        private static bool n_IsEdgeTouched_II(IntPtr jnienv, IntPtr native__this, int edges, int pointerId)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsEdgeTouched(edges, pointerId);
        }

        /// <summary>
        /// Adds a pointer id as the second int; the "(II)Z" key selects this overload.
        /// </summary>
        [Register("isEdgeTouched", "(II)Z", "GetIsEdgeTouched_IIHandler")]
        public virtual unsafe bool IsEdgeTouched(int edges, int pointerId)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue(edges);
            __args[1] = new JniArgumentValue(pointerId);
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("isEdgeTouched.(II)Z", this, __args);
            return __rm;
        }

        private static Delegate GetIsPointerDown_IHandler()
        {
            if (cb_isPointerDown_I == null)
                cb_isPointerDown_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_Z(n_IsPointerDown_I));
            return cb_isPointerDown_I;
        }

        private static bool n_IsPointerDown_I(IntPtr jnienv, IntPtr native__this, int pointerId)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsPointerDown(pointerId);
        }

        /// <summary>
        /// Sends the pointer id unchanged. InvalidPointer (-1) is not filtered out here and reaches
        /// Java like any other int.
        /// </summary>
        [Register("isPointerDown", "(I)Z", "GetIsPointerDown_IHandler")]
        public virtual unsafe bool IsPointerDown(int pointerId)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(pointerId);
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("isPointerDown.(I)Z", this, __args);
            return __rm;
        }

        private static Delegate GetIsViewUnder_Landroid_view_View_IIHandler()
        {
            if (cb_isViewUnder_Landroid_view_View_II == null)
                cb_isViewUnder_Landroid_view_View_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLII_Z(n_IsViewUnder_Landroid_view_View_II));
            return cb_isViewUnder_Landroid_view_View_II;
        }

        /// <summary>
        /// Unwraps the View without taking ownership, because the reference belongs to the Java
        /// caller's frame, and then calls the virtual IsViewUnder.
        /// </summary>
        private static bool n_IsViewUnder_Landroid_view_View_II(IntPtr jnienv, IntPtr native__this, IntPtr native_view, int x, int y)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var view = Java.Lang.Object.GetObject<Android.Views.View>(native_view, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.IsViewUnder(view, x, y);
            return __ret;
        }

        /// <summary>
        /// Takes a View plus two ints and returns a boolean. The view is kept alive in the finally
        /// block until Java returns.
        /// </summary>
        [Register("isViewUnder", "(Landroid/view/View;II)Z", "GetIsViewUnder_Landroid_view_View_IIHandler")]
        public virtual unsafe bool IsViewUnder(Android.Views.View view, int x, int y)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(view == null ? IntPtr.Zero : ((Java.Lang.Object)view).Handle);
                __args[1] = new JniArgumentValue(x);
                __args[2] = new JniArgumentValue(y);
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("isViewUnder.(Landroid/view/View;II)Z", this, __args);
                return __rm;
            }
            finally
            {
                GC.KeepAlive(view);
            }
        }

        private static Delegate GetProcessTouchEvent_Landroid_view_MotionEvent_Handler()
        {
            if (cb_processTouchEvent_Landroid_view_MotionEvent_ == null)
                cb_processTouchEvent_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_ProcessTouchEvent_Landroid_view_MotionEvent_));
            return cb_processTouchEvent_Landroid_view_MotionEvent_;
        }

        /// <summary>
        /// The MotionEvent reference is borrowed from the JNI frame, so its wrapper is created with
        /// DoNotTransfer and does not release it.
        /// </summary>
        private static void n_ProcessTouchEvent_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_ev)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var ev = Java.Lang.Object.GetObject<Android.Views.MotionEvent>(native_ev, JniHandleOwnership.DoNotTransfer);
            __this.ProcessTouchEvent(ev);
        }

        /// <summary>
        /// Sends the MotionEvent handle, or null, and returns once Java does. GC.KeepAlive holds
        /// the event wrapper for the whole call.
        /// </summary>
        [Register("processTouchEvent", "(Landroid/view/MotionEvent;)V", "GetProcessTouchEvent_Landroid_view_MotionEvent_Handler")]
        public virtual unsafe void ProcessTouchEvent(Android.Views.MotionEvent ev)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(ev == null ? IntPtr.Zero : ((Java.Lang.Object)ev).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("processTouchEvent.(Landroid/view/MotionEvent;)V", this, __args);
            }
            finally
            {
                GC.KeepAlive(ev);
            }
        }

        private static Delegate GetSetEdgeTrackingEnabled_IHandler()
        {
            if (cb_setEdgeTrackingEnabled_I == null)
                cb_setEdgeTrackingEnabled_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetEdgeTrackingEnabled_I));
            return cb_setEdgeTrackingEnabled_I;
        }

        private static void n_SetEdgeTrackingEnabled_I(IntPtr jnienv, IntPtr native__this, int edgeFlags)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetEdgeTrackingEnabled(edgeFlags);
        }

        /// <summary>
        /// Sends edgeFlags unchanged, for example EdgeLeft | EdgeTop = 5. No bits are checked or
        /// masked on the managed side, so a value above EdgeAll (15) also reaches Java.
        /// </summary>
        [Register("setEdgeTrackingEnabled", "(I)V", "GetSetEdgeTrackingEnabled_IHandler")]
        public virtual unsafe void SetEdgeTrackingEnabled(int edgeFlags)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(edgeFlags);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setEdgeTrackingEnabled.(I)V", this, __args);
        }

        private static Delegate GetSettleCapturedViewAt_IIHandler()
        {
            if (cb_settleCapturedViewAt_II == null)
                cb_settleCapturedViewAt_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPII_Z(n_SettleCapturedViewAt_II));
            return cb_settleCapturedViewAt_II;
        }

        private static bool n_SettleCapturedViewAt_II(IntPtr jnienv, IntPtr native__this, int finalLeft, int finalTop)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.SettleCapturedViewAt(finalLeft, finalTop);
        }

        /// <summary>
        /// Sends two target ints and returns the boolean straight from settleCapturedViewAt. There
        /// is no View argument, so nothing needs KeepAlive.
        /// </summary>
        [Register("settleCapturedViewAt", "(II)Z", "GetSettleCapturedViewAt_IIHandler")]
        public virtual unsafe bool SettleCapturedViewAt(int finalLeft, int finalTop)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue(finalLeft);
            __args[1] = new JniArgumentValue(finalTop);
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("settleCapturedViewAt.(II)Z", this, __args);
            return __rm;
        }

        private static Delegate GetShouldInterceptTouchEvent_Landroid_view_MotionEvent_Handler()
        {
            if (cb_shouldInterceptTouchEvent_Landroid_view_MotionEvent_ == null)
                cb_shouldInterceptTouchEvent_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_Z(n_ShouldInterceptTouchEvent_Landroid_view_MotionEvent_));
            return cb_shouldInterceptTouchEvent_Landroid_view_MotionEvent_;
        }

        /// <summary>
        /// Returns the managed override's decision to Java as the boolean result of
        /// shouldInterceptTouchEvent.
        /// </summary>
        private static bool n_ShouldInterceptTouchEvent_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_ev)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var ev = Java.Lang.Object.GetObject<Android.Views.MotionEvent>(native_ev, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.ShouldInterceptTouchEvent(ev);
            return __ret;
        }

        /// <summary>
        /// Sends the event and returns Java's boolean. The try/finally exists only to keep the
        /// event wrapper alive through the call.
        /// </summary>
        [Register("shouldInterceptTouchEvent", "(Landroid/view/MotionEvent;)Z", "GetShouldInterceptTouchEvent_Landroid_view_MotionEvent_Handler")]
        public virtual unsafe bool ShouldInterceptTouchEvent(Android.Views.MotionEvent ev)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(ev == null ? IntPtr.Zero : ((Java.Lang.Object)ev).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("shouldInterceptTouchEvent.(Landroid/view/MotionEvent;)Z", this, __args);
                return __rm;
            }
            finally
            {
                GC.KeepAlive(ev);
            }
        }

        private static Delegate GetSmoothSlideViewTo_Landroid_view_View_IIHandler()
        {
            if (cb_smoothSlideViewTo_Landroid_view_View_II == null)
                cb_smoothSlideViewTo_Landroid_view_View_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLII_Z(n_SmoothSlideViewTo_Landroid_view_View_II));
            return cb_smoothSlideViewTo_Landroid_view_View_II;
        }

        private static bool n_SmoothSlideViewTo_Landroid_view_View_II(IntPtr jnienv, IntPtr native__this, IntPtr native_child, int finalLeft, int finalTop)
        {
            var __this = Java.Lang.Object.GetObject<ViewDragHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var child = Java.Lang.Object.GetObject<Android.Views.View>(native_child, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.SmoothSlideViewTo(child, finalLeft, finalTop);
            return __ret;
        }

        /// <summary>
        /// Unlike SettleCapturedViewAt, this takes the View to move as its first argument, followed
        /// by the two target ints. A null child reaches Java as null.
        /// </summary>
        [Register("smoothSlideViewTo", "(Landroid/view/View;II)Z", "GetSmoothSlideViewTo_Landroid_view_View_IIHandler")]
        public virtual unsafe bool SmoothSlideViewTo(Android.Views.View child, int finalLeft, int finalTop)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(child == null ? IntPtr.Zero : ((Java.Lang.Object)child).Handle);
                __args[1] = new JniArgumentValue(finalLeft);
                __args[2] = new JniArgumentValue(finalTop);
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("smoothSlideViewTo.(Landroid/view/View;II)Z", this, __args);
                return __rm;
            }
            finally
            {
                GC.KeepAlive(child);
            }
        }

        /// <summary>
        /// Abstract base for callbacks that the helper's Java side can invoke. Subclass it in C#,
        /// override TryCaptureView and any other virtual members, and then pass the instance to
        /// Create. Overridden virtuals reach Java through the handler delegates below, while
        /// members left alone call the Java base implementation.
        /// </summary>
        [Register("com/calrato/slidinguppanel/ViewDragHelper$Callback", DoNotGenerateAcw=true)]
        public abstract class Callback : Java.Lang.Object
        {
            /// <summary>
            /// Cached handler delegates, one for each Callback method that Java may call into. They
            /// are filled on first request, like the outer class's fields.
            /// </summary>
            private static Delegate cb_clampViewPositionHorizontal_Landroid_view_View_II;
            private static Delegate cb_clampViewPositionVertical_Landroid_view_View_II;
            private static Delegate cb_getOrderedChildIndex_I;
            private static Delegate cb_getViewHorizontalDragRange_Landroid_view_View_;
            private static Delegate cb_getViewVerticalDragRange_Landroid_view_View_;
            private static Delegate cb_onEdgeDragStarted_II;
            private static Delegate cb_onEdgeLock_I;
            private static Delegate cb_onEdgeTouched_II;
            private static Delegate cb_onViewCaptured_Landroid_view_View_I;
            private static Delegate cb_onViewDragStateChanged_I;
            private static Delegate cb_onViewPositionChanged_Landroid_view_View_IIII;
            private static Delegate cb_onViewReleased_Landroid_view_View_FF;
            private static Delegate cb_tryCaptureView_Landroid_view_View_I;

            /// <summary>
            /// Separate table keyed to the nested Java class, so the method keys below resolve
            /// against the Callback class rather than ViewDragHelper.
            /// </summary>
            private static readonly JniPeerMembers _members = new XAPeerMembers("com/calrato/slidinguppanel/ViewDragHelper$Callback", typeof(ViewDragHelper.Callback));

            // Metadata.xml XPath method reference: path="/api/package[@name='com.calrato.slidinguppanel']/class[@name='ViewDragHelper']/class[@name='Callback']/method[@name='tryCaptureView' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='int']]"
            [Register ("tryCaptureView", "(Landroid/view/View;I)Z", "GetTryCaptureView_Landroid_view_View_IHandler")]
            public abstract bool TryCaptureView (Android.Views.View? p0, int p1);

            /// <summary>
            /// JNI handle of the nested Java class, read from the Callback table rather than the
            /// outer one.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Same plumbing as in the outer class, pointing at the Callback table.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Used by the runtime to wrap an existing Java Callback. CallbackInvoker reaches the
            /// Java object through this constructor.
            /// </summary>
            protected Callback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Public constructor for managed subclasses. It first calls the base with a zero
            /// handle, so no Java object is attached yet, and then creates one if none exists.
            /// </summary>
            [Register(".ctor", "()V", "")]
            public unsafe Callback() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A nonzero handle here means the Java object already exists, for example when
                // Java constructed it and the runtime is building the managed peer, so a second
                // Java instance must not be made.
                if (Handle != IntPtr.Zero)
                    return;

                // GetType() is passed rather than typeof(Callback) so that a managed subclass gets
                // its own Java counterpart class, which is what routes overridden methods back
                // into C#.
                var __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                // Attaches the new local reference to this wrapper, which takes ownership. This
                // must happen before FinishCreateInstance, which runs the Java constructor on this
                // object.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java no-argument constructor, completing the two-step creation.
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }

            private static Delegate GetClampViewPositionHorizontal_Landroid_view_View_IIHandler()
            {
                if (cb_clampViewPositionHorizontal_Landroid_view_View_II == null)
                    cb_clampViewPositionHorizontal_Landroid_view_View_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLII_I(n_ClampViewPositionHorizontal_Landroid_view_View_II));
                return cb_clampViewPositionHorizontal_Landroid_view_View_II;
            }

            /// <summary>
            /// Converts the borrowed View and hands the two ints to the override. The returned int
            /// goes back to Java as the result of clampViewPositionHorizontal.
            /// </summary>
            private static int n_ClampViewPositionHorizontal_Landroid_view_View_II(IntPtr jnienv, IntPtr native__this, IntPtr native_child, int left, int dx)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var child = Java.Lang.Object.GetObject<Android.Views.View>(native_child, JniHandleOwnership.DoNotTransfer);
                int __ret = __this.ClampViewPositionHorizontal(child, left, dx);
                return __ret;
            }

            /// <summary>
            /// Default path: calls the Java implementation of clampViewPositionHorizontal with the
            /// child and two ints. A managed override that calls base lands here.
            /// </summary>
            [Register("clampViewPositionHorizontal", "(Landroid/view/View;II)I", "GetClampViewPositionHorizontal_Landroid_view_View_IIHandler")]
            public virtual unsafe int ClampViewPositionHorizontal(Android.Views.View child, int left, int dx)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                    __args[0] = new JniArgumentValue(child == null ? IntPtr.Zero : ((Java.Lang.Object)child).Handle);
                    __args[1] = new JniArgumentValue(left);
                    __args[2] = new JniArgumentValue(dx);
                    var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("clampViewPositionHorizontal.(Landroid/view/View;II)I", this, __args);
                    return __rm;
                }
                finally
                {
                    GC.KeepAlive(child);
                }
            }

            private static Delegate GetClampViewPositionVertical_Landroid_view_View_IIHandler()
            {
                if (cb_clampViewPositionVertical_Landroid_view_View_II == null)
                    cb_clampViewPositionVertical_Landroid_view_View_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLII_I(n_ClampViewPositionVertical_Landroid_view_View_II));
                return cb_clampViewPositionVertical_Landroid_view_View_II;
            }

            /// <summary>
            /// Vertical twin of the horizontal callback, with the same shape and its own two ints.
            /// </summary>
            private static int n_ClampViewPositionVertical_Landroid_view_View_II(IntPtr jnienv, IntPtr native__this, IntPtr native_child, int top, int dy)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var child = Java.Lang.Object.GetObject<Android.Views.View>(native_child, JniHandleOwnership.DoNotTransfer);
                int __ret = __this.ClampViewPositionVertical(child, top, dy);
                return __ret;
            }

            /// <summary>
            /// Calls clampViewPositionVertical in Java. Its key differs from the horizontal
            /// method's only in the name, so copying one into the other must change that word.
            /// </summary>
            [Register("clampViewPositionVertical", "(Landroid/view/View;II)I", "GetClampViewPositionVertical_Landroid_view_View_IIHandler")]
            public virtual unsafe int ClampViewPositionVertical(Android.Views.View child, int top, int dy)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                    __args[0] = new JniArgumentValue(child == null ? IntPtr.Zero : ((Java.Lang.Object)child).Handle);
                    __args[1] = new JniArgumentValue(top);
                    __args[2] = new JniArgumentValue(dy);
                    var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("clampViewPositionVertical.(Landroid/view/View;II)I", this, __args);
                    return __rm;
                }
                finally
                {
                    GC.KeepAlive(child);
                }
            }

            private static Delegate GetGetOrderedChildIndex_IHandler()
            {
                if (cb_getOrderedChildIndex_I == null)
                    cb_getOrderedChildIndex_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_I(n_GetOrderedChildIndex_I));
                return cb_getOrderedChildIndex_I;
            }

            /// <summary>
            /// Int in, int out: passes the index to the override and returns its answer to Java.
            /// </summary>
            private static int n_GetOrderedChildIndex_I(IntPtr jnienv, IntPtr native__this, int index)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return __this.GetOrderedChildIndex(index);
            }

            /// <summary>
            /// Base path through getOrderedChildIndex, with the index passed unchanged.
            /// </summary>
            [Register("getOrderedChildIndex", "(I)I", "GetGetOrderedChildIndex_IHandler")]
            public virtual unsafe int GetOrderedChildIndex(int index)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(index);
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("getOrderedChildIndex.(I)I", this, __args);
                return __rm;
            }

            private static Delegate GetGetViewHorizontalDragRange_Landroid_view_View_Handler()
            {
                if (cb_getViewHorizontalDragRange_Landroid_view_View_ == null)
                    cb_getViewHorizontalDragRange_Landroid_view_View_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_I(n_GetViewHorizontalDragRange_Landroid_view_View_));
                return cb_getViewHorizontalDragRange_Landroid_view_View_;
            }

            private static int n_GetViewHorizontalDragRange_Landroid_view_View_(IntPtr jnienv, IntPtr native__this, IntPtr native_child)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var child = Java.Lang.Object.GetObject<Android.Views.View>(native_child, JniHandleOwnership.DoNotTransfer);
                int __ret = __this.GetViewHorizontalDragRange(child);
                return __ret;
            }

            /// <summary>
            /// Returns Java's int result for the child. The View is the only reference argument, so
            /// it alone is kept alive.
            /// </summary>
            [Register("getViewHorizontalDragRange", "(Landroid/view/View;)I", "GetGetViewHorizontalDragRange_Landroid_view_View_Handler")]
            public virtual unsafe int GetViewHorizontalDragRange(Android.Views.View child)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(child == null ? IntPtr.Zero : ((Java.Lang.Object)child).Handle);
                    var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("getViewHorizontalDragRange.(Landroid/view/View;)I", this, __args);
                    return __rm;
                }
                finally
                {
                    GC.KeepAlive(child);
                }
            }

            private static Delegate GetGetViewVerticalDragRange_Landroid_view_View_Handler()
            {
                if (cb_getViewVerticalDragRange_Landroid_view_View_ == null)
                    cb_getViewVerticalDragRange_Landroid_view_View_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_I(n_GetViewVerticalDragRange_Landroid_view_View_));
                return cb_getViewVerticalDragRange_Landroid_view_View_;
            }

            private static int n_GetViewVerticalDragRange_Landroid_view_View_(IntPtr jnienv, IntPtr native__this, IntPtr native_child)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var child = Java.Lang.Object.GetObject<Android.Views.View>(native_child, JniHandleOwnership.DoNotTransfer);
                int __ret = __this.GetViewVerticalDragRange(child);
                return __ret;
            }

            /// <summary>
            /// Vertical counterpart with the same single-View signature. It has its own cached
            /// handler, so overriding one range method does not affect the other.
            /// </summary>
            [Register("getViewVerticalDragRange", "(Landroid/view/View;)I", "GetGetViewVerticalDragRange_Landroid_view_View_Handler")]
            public virtual unsafe int GetViewVerticalDragRange(Android.Views.View child)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(child == null ? IntPtr.Zero : ((Java.Lang.Object)child).Handle);
                    var __rm = _members.InstanceMethods.InvokeVirtualInt32Method("getViewVerticalDragRange.(Landroid/view/View;)I", this, __args);
                    return __rm;
                }
                finally
                {
                    GC.KeepAlive(child);
                }
            }

            private static Delegate GetOnEdgeDragStarted_IIHandler()
            {
                if (cb_onEdgeDragStarted_II == null)
                    cb_onEdgeDragStarted_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPII_V(n_OnEdgeDragStarted_II));
                return cb_onEdgeDragStarted_II;
            }

            /// <summary>
            /// Two ints from Java, the edge flags and a pointer id, forwarded in the same order.
            /// Nothing is returned.
            /// </summary>
            private static void n_OnEdgeDragStarted_II(IntPtr jnienv, IntPtr native__this, int edgeFlags, int pointerId)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnEdgeDragStarted(edgeFlags, pointerId);
            }

            /// <summary>
            /// Base path: both ints go to onEdgeDragStarted in the order of the "(II)V" descriptor.
            /// </summary>
            [Register("onEdgeDragStarted", "(II)V", "GetOnEdgeDragStarted_IIHandler")]
            public virtual unsafe void OnEdgeDragStarted(int edgeFlags, int pointerId)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(edgeFlags);
                __args[1] = new JniArgumentValue(pointerId);
                _members.InstanceMethods.InvokeVirtualVoidMethod("onEdgeDragStarted.(II)V", this, __args);
            }

            private static Delegate GetOnEdgeLock_IHandler()
            {
                if (cb_onEdgeLock_I == null)
                    cb_onEdgeLock_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_Z(n_OnEdgeLock_I));
                return cb_onEdgeLock_I;
            }

            /// <summary>
            /// The boolean result of the override becomes the return value of onEdgeLock in Java.
            /// </summary>
            private static bool n_OnEdgeLock_I(IntPtr jnienv, IntPtr native__this, int edgeFlags)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return __this.OnEdgeLock(edgeFlags);
            }

            /// <summary>
            /// Sends the flags int and returns Java's own boolean, which is what callers get when
            /// no managed override exists or when an override calls base.
            /// </summary>
            [Register("onEdgeLock", "(I)Z", "GetOnEdgeLock_IHandler")]
            public virtual unsafe bool OnEdgeLock(int edgeFlags)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(edgeFlags);
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("onEdgeLock.(I)Z", this, __args);
                return __rm;
            }

            private static Delegate GetOnEdgeTouched_IIHandler()
            {
                if (cb_onEdgeTouched_II == null)
                    cb_onEdgeTouched_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPII_V(n_OnEdgeTouched_II));
                return cb_onEdgeTouched_II;
            }

            private static void n_OnEdgeTouched_II(IntPtr jnienv, IntPtr native__this, int edgeFlags, int pointerId)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnEdgeTouched(edgeFlags, pointerId);
            }

            /// <summary>
            /// Same two-int void shape as OnEdgeDragStarted, but bound to onEdgeTouched. The
            /// separate key keeps the two apart at run time.
            /// </summary>
            [Register("onEdgeTouched", "(II)V", "GetOnEdgeTouched_IIHandler")]
            public virtual unsafe void OnEdgeTouched(int edgeFlags, int pointerId)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(edgeFlags);
                __args[1] = new JniArgumentValue(pointerId);
                _members.InstanceMethods.InvokeVirtualVoidMethod("onEdgeTouched.(II)V", this, __args);
            }

            private static Delegate GetOnViewCaptured_Landroid_view_View_IHandler()
            {
                if (cb_onViewCaptured_Landroid_view_View_I == null)
                    cb_onViewCaptured_Landroid_view_View_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLI_V(n_OnViewCaptured_Landroid_view_View_I));
                return cb_onViewCaptured_Landroid_view_View_I;
            }

            /// <summary>
            /// Wraps the captured View as borrowed and forwards it, with the pointer id, to the
            /// override.
            /// </summary>
            private static void n_OnViewCaptured_Landroid_view_View_I(IntPtr jnienv, IntPtr native__this, IntPtr native_capturedChild, int activePointerId)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var capturedChild = Java.Lang.Object.GetObject<Android.Views.View>(native_capturedChild, JniHandleOwnership.DoNotTransfer);
                __this.OnViewCaptured(capturedChild, activePointerId);
            }

            /// <summary>
            /// Base call into onViewCaptured with the View and an int, keeping the View wrapper
            /// alive until Java returns.
            /// </summary>
            [Register("onViewCaptured", "(Landroid/view/View;I)V", "GetOnViewCaptured_Landroid_view_View_IHandler")]
            public virtual unsafe void OnViewCaptured(Android.Views.View capturedChild, int activePointerId)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                    __args[0] = new JniArgumentValue(capturedChild == null ? IntPtr.Zero : ((Java.Lang.Object)capturedChild).Handle);
                    __args[1] = new JniArgumentValue(activePointerId);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("onViewCaptured.(Landroid/view/View;I)V", this, __args);
                }
                finally
                {
                    GC.KeepAlive(capturedChild);
                }
            }

            private static Delegate GetOnViewDragStateChanged_IHandler()
            {
                if (cb_onViewDragStateChanged_I == null)
                    cb_onViewDragStateChanged_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_OnViewDragStateChanged_I));
                return cb_onViewDragStateChanged_I;
            }

            /// <summary>
            /// Forwards the raw state int without mapping it to StateIdle, StateDragging or
            /// StateSettling.
            /// </summary>
            private static void n_OnViewDragStateChanged_I(IntPtr jnienv, IntPtr native__this, int state)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnViewDragStateChanged(state);
            }

            /// <summary>
            /// Base call with the state int as sent.
            /// </summary>
            [Register("onViewDragStateChanged", "(I)V", "GetOnViewDragStateChanged_IHandler")]
            public virtual unsafe void OnViewDragStateChanged(int state)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(state);
                _members.InstanceMethods.InvokeVirtualVoidMethod("onViewDragStateChanged.(I)V", this, __args);
            }

            private static Delegate GetOnViewPositionChanged_Landroid_view_View_IIIIHandler()
            {
                if (cb_onViewPositionChanged_Landroid_view_View_IIII == null)
                    cb_onViewPositionChanged_Landroid_view_View_IIII = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLIIII_V(n_OnViewPositionChanged_Landroid_view_View_IIII));
                return cb_onViewPositionChanged_Landroid_view_View_IIII;
            }

            /// <summary>
            /// Largest callback shape here: a View plus four ints, all passed to the override in
            /// Java's order.
            /// </summary>
            private static void n_OnViewPositionChanged_Landroid_view_View_IIII(IntPtr jnienv, IntPtr native__this, IntPtr native_changedView, int left, int top, int dx, int dy)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var changedView = Java.Lang.Object.GetObject<Android.Views.View>(native_changedView, JniHandleOwnership.DoNotTransfer);
                __this.OnViewPositionChanged(changedView, left, top, dx, dy);
            }

            /// <summary>
            /// Five slots: the View, then the four ints in descriptor order. Only the View needs
            /// KeepAlive.
            /// </summary>
            [Register("onViewPositionChanged", "(Landroid/view/View;IIII)V", "GetOnViewPositionChanged_Landroid_view_View_IIIIHandler")]
            public virtual unsafe void OnViewPositionChanged(Android.Views.View changedView, int left, int top, int dx, int dy)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[5];
                    __args[0] = new JniArgumentValue(changedView == null ? IntPtr.Zero : ((Java.Lang.Object)changedView).Handle);
                    __args[1] = new JniArgumentValue(left);
                    __args[2] = new JniArgumentValue(top);
                    __args[3] = new JniArgumentValue(dx);
                    __args[4] = new JniArgumentValue(dy);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("onViewPositionChanged.(Landroid/view/View;IIII)V", this, __args);
                }
                finally
                {
                    GC.KeepAlive(changedView);
                }
            }

            private static Delegate GetOnViewReleased_Landroid_view_View_FFHandler()
            {
                if (cb_onViewReleased_Landroid_view_View_FF == null)
                    cb_onViewReleased_Landroid_view_View_FF = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLFF_V(n_OnViewReleased_Landroid_view_View_FF));
                return cb_onViewReleased_Landroid_view_View_FF;
            }

            /// <summary>
            /// Two floats follow the View and are forwarded unchanged.
            /// </summary>
            private static void n_OnViewReleased_Landroid_view_View_FF(IntPtr jnienv, IntPtr native__this, IntPtr native_releasedChild, float xvel, float yvel)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var releasedChild = Java.Lang.Object.GetObject<Android.Views.View>(native_releasedChild, JniHandleOwnership.DoNotTransfer);
                __this.OnViewReleased(releasedChild, xvel, yvel);
            }

            /// <summary>
            /// Base call into onViewReleased with the View and two floats.
            /// </summary>
            [Register("onViewReleased", "(Landroid/view/View;FF)V", "GetOnViewReleased_Landroid_view_View_FFHandler")]
            public virtual unsafe void OnViewReleased(Android.Views.View releasedChild, float xvel, float yvel)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                    __args[0] = new JniArgumentValue(releasedChild == null ? IntPtr.Zero : ((Java.Lang.Object)releasedChild).Handle);
                    __args[1] = new JniArgumentValue(xvel);
                    __args[2] = new JniArgumentValue(yvel);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("onViewReleased.(Landroid/view/View;FF)V", this, __args);
                }
                finally
                {
                    GC.KeepAlive(releasedChild);
                }
            }

            /// <summary>
            /// Handler for the abstract TryCaptureView, named in its Register attribute. Every
            /// concrete Callback subclass has an override, so this delegate is how Java reaches
            /// that method.
            /// </summary>
            private static Delegate GetTryCaptureView_Landroid_view_View_IHandler()
            {
                if (cb_tryCaptureView_Landroid_view_View_I == null)
                    cb_tryCaptureView_Landroid_view_View_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLI_Z(n_TryCaptureView_Landroid_view_View_I));
                return cb_tryCaptureView_Landroid_view_View_I;
            }

            /// <summary>
            /// Wraps the first argument as a borrowed View and returns the subclass's boolean to
            /// Java.
            /// </summary>
            private static bool n_TryCaptureView_Landroid_view_View_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
            {
                var __this = Java.Lang.Object.GetObject<ViewDragHelper.Callback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = Java.Lang.Object.GetObject<Android.Views.View>(native_p0, JniHandleOwnership.DoNotTransfer);
                bool __ret = __this.TryCaptureView(p0, p1);
                return __ret;
            }
		}

        /// <summary>
        /// Concrete wrapper registered under the same Java class name as Callback. The runtime uses
        /// it when a Java Callback object appears in managed code without a managed subclass behind
        /// it, because an abstract type cannot be instantiated.
        /// </summary>
        [Register("com/calrato/slidinguppanel/ViewDragHelper$Callback", DoNotGenerateAcw=true)]
        internal class CallbackInvoker : ViewDragHelper.Callback
        {
            /// <summary>
            /// Keyed to CallbackInvoker as the managed type but to the same Java class, so lookups
            /// go to Callback's methods while the threshold type identifies this wrapper.
            /// </summary>
            private static readonly JniPeerMembers _members = new XAPeerMembers("com/calrato/slidinguppanel/ViewDragHelper$Callback", typeof(ViewDragHelper.CallbackInvoker));

            /// <summary>
            /// The only constructor wraps an existing handle, so an invoker never creates a Java
            /// object.
            /// </summary>
            public CallbackInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
            {
            }

            /// <summary>
            /// Points member lookups at the invoker's own table instead of Callback's.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// Reports CallbackInvoker as the threshold type, which is the type the runtime
            /// compares against when choosing how to dispatch calls made through this wrapper.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Supplies the body the abstract method lacks by calling the Java object's
            /// tryCaptureView. A null first argument is sent as a zero handle.
            /// </summary>
            [Register("tryCaptureView", "(Landroid/view/View;I)Z", "GetTryCaptureView_Landroid_view_View_IHandler")]
            public override unsafe bool TryCaptureView(Android.Views.View? p0, int p1)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                    __args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
                    __args[1] = new JniArgumentValue(p1);
                    // InvokeAbstractBooleanMethod always dispatches virtually, since there is no
                    // managed base implementation to fall back to.
                    var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod("tryCaptureView.(Landroid/view/View;I)Z", this, __args);
                    return __rm;
                }
                finally
                {
                    // Holds the first argument's wrapper until the Java call returns, as in the
                    // other methods that take a View.
                    GC.KeepAlive(p0);
                }
            }
        }
    }
}
