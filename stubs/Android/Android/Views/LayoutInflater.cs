// Stand-in for Android.Views.LayoutInflater (Mono.Android): inflating a layout creates its root view only. The layout
// id is named through the app's Resource.Layout class and its XML read from the app assembly (res/layout/<name>.xml);
// the root tag gives the view type (bare names are Android.Widget/Android.Views types, dotted names .NET type names),
// else a FrameLayout. Children are created on demand by FindViewById, typed by the layout where it names them, with the
// layout parameters of the layout that the XML nests them in and the visibility it gives them.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly ConcurrentDictionary<string, Type> TagTypes = new ConcurrentDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        static readonly ConcurrentDictionary<(System.Reflection.Assembly, int), XElement> Layouts = new ConcurrentDictionary<(System.Reflection.Assembly, int), XElement>();

        protected internal LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        /// <summary>
        /// Where the context offers no inflater, this stub makes one, and it uses the application
        /// context when the context is null; Android's From throws in both cases.
        /// </summary>
        public static LayoutInflater From(Context context)
            => context?.GetSystemService(Context.LayoutInflaterService) as LayoutInflater ?? new LayoutInflater(context ?? Application.Context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>
        /// Only the root view is created, and a layout id that names no layout gives a FrameLayout;
        /// Android builds the whole tree and throws for an unknown id.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = LayoutXml(resource);
            var type = TypeForTag(element?.Name.LocalName) ?? typeof(FrameLayout);
            if (type.IsAbstract) type = typeof(FrameLayout);
            var view = Create(type, Context);
            view.LayoutElement ??= element;
            ApplyVisibility(view, element);
            if (root == null) return view;
            // The root's default layout parameters are used, so the layout_width and layout_height
            // in the XML are ignored; Android has the root generate the parameters from those
            // attributes.
            view.LayoutParameters = root.GenerateLayoutParamsFor();
            if (!attachToRoot) return view;
            root.AddView(view);
            return root;
        }

        internal static T CreateChild<T>(View container, int id) where T : View
        {
            var element = FindElement(container.LayoutElement, id);
            var type = typeof(T);
            var layoutType = TypeForTag(element?.Name.LocalName);
            if (layoutType != null && !layoutType.IsAbstract && type.IsAssignableFrom(layoutType)) type = layoutType;
            if (type.IsAbstract && type.IsAssignableFrom(typeof(FrameLayout))) type = typeof(FrameLayout);
            var view = (T)Create(type, container.Context ?? Application.Context);
            view.Id = id;
            view.Parent = container as IViewParent;
            view.LayoutElement ??= element;
            ApplyVisibility(view, element);
            var parentType = element?.Parent != null && element.Parent != container.LayoutElement ? TypeForTag(element.Parent.Name.LocalName) : null;
            if (parentType != null) view.LayoutParameters = LayoutParamsFor(parentType);
            return view;
        }

        // The visibility that the layout gives the view (android:visibility="gone" or "invisible").
        static void ApplyVisibility(View view, XElement element)
        {
            var visibility = (string)element?.Attribute(AndroidNs + "visibility");
            if (visibility == "gone") view.Visibility = ViewStates.Gone;
            else if (visibility == "invisible") view.Visibility = ViewStates.Invisible;
        }

        // The layout parameters a view gets from the kind of layout the XML nests it in.
        static ViewGroup.LayoutParams LayoutParamsFor(Type parentType)
        {
            const int w = ViewGroup.LayoutParams.MatchParent, h = ViewGroup.LayoutParams.WrapContent;
            if (typeof(AndroidX.ConstraintLayout.Widget.ConstraintLayout).IsAssignableFrom(parentType)) return new AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams(w, h);
            if (typeof(RelativeLayout).IsAssignableFrom(parentType)) return new RelativeLayout.LayoutParams(w, h);
            if (typeof(LinearLayout).IsAssignableFrom(parentType)) return new LinearLayout.LayoutParams(w, h);
            if (typeof(FrameLayout).IsAssignableFrom(parentType)) return new FrameLayout.LayoutParams(w, h);
            return new ViewGroup.MarginLayoutParams(w, h);
        }

        static View Create(Type type, Context context)
        {
            try
            {
                // A constructor that takes only a Context is tried first, and any attribute set
                // passed is null; Android calls the (Context, IAttributeSet) constructor with the
                // layout's attributes.
                var withContext = type.GetConstructor(new[] { typeof(Context) });
                if (withContext != null) return (View)withContext.Invoke(new object[] { context });
                var withAttributes = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                if (withAttributes != null) return (View)withAttributes.Invoke(new object[] { context, null });
                return (View)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static XElement LayoutXml(int id)
        {
            var assembly = ActivityThread.AppAssembly;
            if (assembly == null) return null;
            return Layouts.GetOrAdd((assembly, id), key =>
            {
                var name = ResourceTable.NameOf("Layout", key.Item2);
                if (name == null) return null;
                using var stream = ResourceTable.OpenEmbedded("res/layout/" + name + ".xml");
                return stream != null ? XDocument.Load(stream).Root : null;
            });
        }

        static XElement FindElement(XElement layout, int id)
        {
            if (layout == null) return null;
            var name = ResourceTable.NameOf("Id", id);
            if (name == null) return null;
            return layout.Descendants().FirstOrDefault(e =>
            {
                var value = (string)e.Attribute(AndroidNs + "id");
                return value != null && value.Substring(value.IndexOf('/') + 1) == name;
            });
        }

        internal static Type TypeForTag(string tag)
        {
            if (string.IsNullOrEmpty(tag) || tag == "merge" || tag == "include" || tag == "fragment" || tag == "view") return null;
            return TagTypes.GetOrAdd(tag, t =>
            {
                if (!t.Contains('.'))
                {
                    var own = typeof(View).Assembly;
                    return new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }
                        .Select(ns => own.GetType(ns + t))
                        .FirstOrDefault(type => type != null && typeof(View).IsAssignableFrom(type));
                }
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                    var match = types.FirstOrDefault(type => typeof(View).IsAssignableFrom(type)
                        && (string.Equals(type.FullName, t, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(type.GetCustomAttribute<RegisterAttribute>(false)?.Name?.Replace('/', '.'), t, StringComparison.Ordinal)));
                    if (match != null) return match;
                }
                return null;
            });
        }
    }
}
