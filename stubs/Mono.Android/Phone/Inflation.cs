// The phone stand-in (stand-in only, no Mono.Android counterpart): builds views from the app's
// layout files and fills menus from its menu files, as Android's LayoutInflater and MenuInflater
// do. An element names a view class (LinearLayout, TextView... in Android.Widget or Android.Views,
// or a full class name); the android: attributes the phone understands are id, text, hint,
// visibility, orientation, enabled, checked, clickable, contentDescription, inputType, prompt, src,
// background, layout_width, layout_height, layout_weight and onClick (a tap calls the hosting
// activity's method marked [Export("name")] with the view). <include layout="@layout/x"/> is
// inflated in place.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Widget;

namespace PhoneStandIn
{
    public sealed class Inflation
    {
        private readonly AppResources _resources;
        private readonly HashSet<string> _warned = new HashSet<string>();

        public Inflation(AppResources resources)
        {
            _resources = resources;
        }

        // --- layouts ---------------------------------------------------------------------------

        /// <summary>
        /// Phone.Inflater: the layout's views, not added to root (root only decides the kind of
        /// layout parameters the top view gets).
        /// </summary>
        public View Inflate(Context context, int layoutId, ViewGroup root)
        {
            var file = _resources.FileOf("layout", layoutId);
            if (file == null)
            {
                var name = _resources.NameOf("layout", layoutId);
                throw new Java.Lang.RuntimeException(string.Format(CultureInfo.InvariantCulture,
                    "Resource ID #0x{0:x} ({1}) not found: no layout file in the app's Resources",
                    layoutId, name == null ? "unknown layout" : "layout/" + name));
            }
            var document = XDocument.Load(file);
            // Android's LayoutInflater attaches the result to a non-null root by default; here the
            // view is never added to root.
            return Build(context, document.Root, root);
        }

        private View Build(Context context, XElement element, ViewGroup parent)
        {
            // Only android:id carries over from an include. Android also lets an include override
            // layout_width and layout_height. A <merge> root is not special-cased, so it becomes a
            // FrameLayout with a warning, where Android adds its children straight to the parent.
            if (element.Name.LocalName == "include")
            {
                string kind;
                var included = _resources.Resolve((string)element.Attribute("layout"), out kind);
                if (included == null)
                    throw new Java.Lang.RuntimeException("<include> names no known layout: " + (string)element.Attribute("layout"));
                var view = Inflate(context, included.Value, parent);
                var includeId = Attr(element, "id");
                if (includeId != null)
                    view.Id = IdOf(includeId);
                return view;
            }

            var created = Create(context, element);
            Apply(created, element, parent);
            var group = created as ViewGroup;
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "requestFocus")
                    continue;
                if (group == null)
                {
                    Warn("<" + element.Name.LocalName + "> holds children but is no ViewGroup; they are left out");
                    break;
                }
                group.AddView(Build(context, child, group));
            }
            return created;
        }

        private View Create(Context context, XElement element)
        {
            var name = element.Name.LocalName;
            var type = ViewType(name);
            // Android throws an InflateException for an unknown class; here a warning is printed
            // and a FrameLayout or a plain View is used instead.
            if (type == null)
            {
                Warn("<" + name + "> is no view class the phone has; shown as a " + (element.HasElements ? "FrameLayout" : "View"));
                type = element.HasElements ? typeof(FrameLayout) : typeof(View);
            }
            try
            {
                return (View)Activator.CreateInstance(type, context);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// A short name is a class of Android.Widget or Android.Views; a full name (Java or .NET
        /// spelling) is looked for, ignoring case, in every loaded assembly.
        /// </summary>
        private static Type ViewType(string name)
        {
            var platform = typeof(View).Assembly;
            if (name.IndexOf('.') < 0)
                return Usable(platform.GetType("Android.Widget." + name)) ?? Usable(platform.GetType("Android.Views." + name));
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                    continue;
                var type = Usable(assembly.GetType(name, false, true));
                if (type != null)
                    return type;
            }
            return null;
        }

        private static Type Usable(Type type)
        {
            if (type == null || type.IsAbstract || !typeof(View).IsAssignableFrom(type))
                return null;
            return type.GetConstructor(new[] { typeof(Context) }) == null ? null : type;
        }

        private void Apply(View view, XElement element, ViewGroup parent)
        {
            var id = Attr(element, "id");
            if (id != null)
                view.Id = IdOf(id);
            view.LayoutParameters = LayoutParams(element, parent);

            var text = view as TextView;
            if (text != null)
            {
                var value = Attr(element, "text");
                if (value != null)
                    text.Text = _resources.Text(value);
                var hint = Attr(element, "hint");
                if (hint != null)
                    text.Hint = _resources.Text(hint);
                var inputType = Attr(element, "inputType");
                if (inputType != null)
                    text.InputType = InputType(inputType);
            }

            var visibility = Attr(element, "visibility");
            if (visibility == "gone")
                view.Visibility = ViewStates.Gone;
            else if (visibility == "invisible")
                view.Visibility = ViewStates.Invisible;

            var linear = view as LinearLayout;
            if (linear != null)
                linear.Orientation = Attr(element, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;

            if (Attr(element, "enabled") == "false")
                view.Enabled = false;
            var clickable = Attr(element, "clickable");
            if (clickable != null)
                view.Clickable = clickable == "true";
            var description = Attr(element, "contentDescription");
            if (description != null)
                view.ContentDescription = _resources.Text(description);

            var compound = view as CompoundButton;
            if (compound != null && Attr(element, "checked") == "true")
                compound.Checked = true;

            var spinner = view as Spinner;
            var prompt = Attr(element, "prompt");
            if (spinner != null && prompt != null)
                spinner.Prompt = _resources.Text(prompt);

            var image = view as ImageView;
            var src = Attr(element, "src");
            if (image != null && src != null)
            {
                string kind;
                var drawable = _resources.Resolve(src, out kind);
                if (drawable != null)
                    image.SetImageResource(drawable.Value);
            }

            var background = Attr(element, "background");
            if (background != null)
                view.Background = Drawable(background);

            var onClick = Attr(element, "onClick");
            if (onClick != null)
                view.Click += (sender, e) => CallExport(view, onClick);
        }

        private int IdOf(string reference)
        {
            string kind;
            var id = _resources.Resolve(reference, out kind);
            if (id != null)
                return id.Value;
            var name = reference.Substring(reference.IndexOf('/') + 1);
            Warn("the app's Resource.Id has no " + name + "; the phone made one up");
            return _resources.MakeUpId(name);
        }

        private static ViewGroup.LayoutParams LayoutParams(XElement element, ViewGroup parent)
        {
            var width = Size(Attr(element, "layout_width"));
            var height = Size(Attr(element, "layout_height"));
            if (parent is LinearLayout)
            {
                var weight = 0f;
                float.TryParse(Attr(element, "layout_weight") ?? "0", NumberStyles.Float, CultureInfo.InvariantCulture, out weight);
                return new LinearLayout.LayoutParams(width, height) { Weight = weight };
            }
            return new ViewGroup.MarginLayoutParams(width, height);
        }

        private static int Size(string value)
        {
            // A missing layout_width or layout_height becomes match_parent, where Android throws a
            // RuntimeException. A dimension such as "16dp" keeps only its number, 16, as pixels,
            // with no density scaling.
            if (value == "match_parent" || value == "fill_parent" || value == null)
                return ViewGroup.LayoutParams.MatchParent;
            if (value == "wrap_content")
                return ViewGroup.LayoutParams.WrapContent;
            var digits = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
            float size;
            return float.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out size) ? (int)size : ViewGroup.LayoutParams.WrapContent;
        }

        private static InputTypes InputType(string value)
        {
            var type = InputTypes.Null;
            foreach (var part in value.Split('|'))
            {
                switch (part.Trim())
                {
                    case "number":
                        type |= InputTypes.ClassNumber;
                        break;
                    case "numberDecimal":
                        type |= InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
                        break;
                    case "numberSigned":
                        type |= InputTypes.ClassNumber | InputTypes.NumberFlagSigned;
                        break;
                    case "phone":
                        type |= InputTypes.ClassPhone;
                        break;
                    case "textPassword":
                        type |= InputTypes.ClassText | InputTypes.TextVariationPassword;
                        break;
                    case "textCapCharacters":
                        type |= InputTypes.ClassText | InputTypes.TextFlagCapCharacters;
                        break;
                    case "none":
                        break;
                    default:
                        type |= InputTypes.ClassText;
                        break;
                }
            }
            return type;
        }

        /// <summary>
        /// android:onClick: the public method of the activity the view belongs to whose [Export]
        /// name (or, without one, whose own name) is the given one and which takes the view; as on
        /// Android, an IllegalStateException when there is none.
        /// </summary>
        private static void CallExport(View view, string name)
        {
            var activity = ActivityOf(view.Context);
            // Android finds only the Java-visible method, which in Xamarin means one with
            // [Export]. Here a public method with the same .NET name also matches. When no
            // activity is found through the context's wrappers, the top activity is used.
            var method = activity == null ? null : activity.GetType()
                .GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(view.GetType()))
                .OrderBy(m => m.GetCustomAttribute<Java.Interop.ExportAttribute>() != null ? 0 : 1)
                .FirstOrDefault(m => ExportName(m) == name);
            if (method == null)
                throw new Java.Lang.IllegalStateException(string.Format(CultureInfo.InvariantCulture,
                    "Could not find method {0}(View) in a parent or ancestor Context for android:onClick attribute defined on view class {1}",
                    name, view.GetType().Name));
            try
            {
                method.Invoke(activity, new object[] { view });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static string ExportName(MethodInfo method)
        {
            var export = method.GetCustomAttribute<Java.Interop.ExportAttribute>();
            return export != null && export.Name != null ? export.Name : method.Name;
        }

        /// <summary>
        /// The activity behind a context (through any wrappers), else the one on top.
        /// </summary>
        public static Activity ActivityOf(Context context)
        {
            for (var c = context; c != null; c = (c as ContextWrapper)?.BaseContext)
            {
                var activity = c as Activity;
                if (activity != null)
                    return activity;
                if (!(c is ContextWrapper))
                    break;
            }
            return Handset.Current == null ? null : Handset.Current.Activities.Top;
        }

        // --- drawables -------------------------------------------------------------------------

        /// <summary>
        /// A background: a colour, or a drawable file made of layer-list, clip, color and shape
        /// (solid colour) elements; anything else is a transparent colour.
        /// </summary>
        private Drawable Drawable(string value)
        {
            // Only colours and the few XML elements listed above are read. Bitmaps, selectors,
            // gradients and any other drawable come out as a transparent colour here.
            var color = _resources.ParseColor(value);
            if (color != null)
                return new ColorDrawable(color.Value);
            string kind;
            var id = _resources.Resolve(value, out kind);
            var file = id == null || kind != "drawable" ? null : _resources.FileOf("drawable", id.Value);
            if (file == null)
                return new ColorDrawable(Color.Transparent);
            return DrawableOf(XDocument.Load(file).Root);
        }

        private Drawable DrawableOf(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "layer-list":
                    return new LayerDrawable(element.Elements().Select(DrawableOf).ToArray());
                case "item":
                    var drawable = Attr(element, "drawable");
                    if (drawable != null)
                        return Drawable(drawable);
                    var inner = element.Elements().FirstOrDefault();
                    return inner == null ? new ColorDrawable(Color.Transparent) : DrawableOf(inner);
                case "clip":
                    var clipped = element.Elements().FirstOrDefault();
                    var orientation = Attr(element, "clipOrientation") == "vertical" ? ClipDrawableOrientation.Vertical : ClipDrawableOrientation.Horizontal;
                    return new ClipDrawable(clipped == null ? new ColorDrawable(Color.Transparent) : DrawableOf(clipped), GravityFlags.Left, orientation);
                case "color":
                    return new ColorDrawable(_resources.ParseColor(Attr(element, "color")) ?? Color.Transparent);
                case "shape":
                    var solid = element.Elements().FirstOrDefault(e => e.Name.LocalName == "solid");
                    return new ColorDrawable(solid == null ? Color.Transparent : _resources.ParseColor(Attr(solid, "color")) ?? Color.Transparent);
                default:
                    return new ColorDrawable(Color.Transparent);
            }
        }

        // --- menus -----------------------------------------------------------------------------

        /// <summary>
        /// Phone.MenuInflater: adds the menu file's items (inside groups too) with their ids,
        /// titles, order and visibility.
        /// </summary>
        public void InflateMenu(Context context, int menuId, IMenu menu)
        {
            var file = _resources.FileOf("menu", menuId);
            if (file == null)
                throw new Java.Lang.RuntimeException(string.Format(CultureInfo.InvariantCulture,
                    "Resource ID #0x{0:x} not found: no menu file in the app's Resources", menuId));
            // Descendants also takes items inside a submenu's nested <menu> and puts them flat
            // into this menu. Every item gets group 0, and icon, showAsAction, checkable and
            // enabled are not read, unlike Android's MenuInflater.
            foreach (var item in XDocument.Load(file).Root.Descendants().Where(e => e.Name.LocalName == "item"))
            {
                string kind;
                var id = Attr(item, "id");
                var itemId = id == null ? 0 : _resources.Resolve(id, out kind) ?? _resources.MakeUpId(id.Substring(id.IndexOf('/') + 1));
                int order;
                int.TryParse(Attr(item, "orderInCategory") ?? "0", out order);
                var added = menu.Add(0, itemId, order, _resources.Text(Attr(item, "title")) ?? "");
                if (Attr(item, "visible") == "false")
                    added.SetVisible(false);
            }
        }

        // --- helpers ---------------------------------------------------------------------------

        private static string Attr(XElement element, string name)
        {
            return (string)element.Attribute(AppResources.AndroidNs + name);
        }

        private void Warn(string message)
        {
            if (_warned.Add(message))
                Console.Error.WriteLine("W/Phone: " + message);
        }
    }
}
