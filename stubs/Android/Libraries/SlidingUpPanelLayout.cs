// Stand-in for com.calrato.slidinguppanel.SlidingUpPanelLayout (the Java library that 003 binds only in part): a layout
// that keeps its panel state and raises PanelStateChanged when it changes.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Com.Calrato.Slidinguppanel
{
    public class SlidingUpPanelLayout : ViewGroup
    {
        PanelState _state = PanelState.Collapsed;

        public SlidingUpPanelLayout(Context context) : base(context) { }
        public SlidingUpPanelLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SlidingUpPanelLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Overlayed { get; set; }

        public PanelState GetPanelState() => _state;

        public void SetPanelState(PanelState state)
        {
            if (state == null || state == _state) return;
            var previous = _state;
            _state = state;
            // The panel jumps straight to the new state with one slide event of 1 or 0; the
            // library fires slide events throughout the drag.
            PanelSlide?.Invoke(this, new PanelSlideEventArgs(this, state == PanelState.Expanded ? 1f : 0f));
            PanelStateChanged?.Invoke(this, new PanelStateChangedEventArgs(this, previous, state));
        }

        public event EventHandler<PanelSlideEventArgs> PanelSlide;
        public event EventHandler<PanelStateChangedEventArgs> PanelStateChanged;

        public sealed class PanelState : Java.Lang.Object
        {
            readonly string _name;
            PanelState(string name) { _name = name; }
            public static PanelState Expanded { get; } = new PanelState("EXPANDED");
            public static PanelState Collapsed { get; } = new PanelState("COLLAPSED");
            public override string ToString() => _name;
        }

        public class PanelSlideEventArgs : EventArgs
        {
            public PanelSlideEventArgs(View p0, float p1) { P0 = p0; P1 = p1; }
            public View P0 { get; }
            public float P1 { get; }
        }

        public class PanelStateChangedEventArgs : EventArgs
        {
            public PanelStateChangedEventArgs(View p0, PanelState p1, PanelState p2) { P0 = p0; P1 = p1; P2 = p2; }
            public View P0 { get; }
            public PanelState P1 { get; }
            public PanelState P2 { get; }
        }
    }
}
