// Stand-in for the Android platform: views, widgets, the layout inflater and colours
// (Android.Views, Android.Widget, Android.Graphics(.Drawables)). The inflater builds one stand-in
// view per element of the app's Resources/layout/*.axml. Only the members the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Standin;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum WindowFeatures { NoTitle = 1 }

    public class View : Java.Lang.Object
    {
        internal string Kind, IdName;
        internal Color? Background;
        internal ViewGroup Parent;
        public int Id { get; internal set; } = -1;
        public ViewStates Visibility { get; set; }
        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;

        public View() { Kind = GetType().Name; }

        public void SetBackgroundColor(Color color) => Background = color;
        public T FindViewById<T>(int id) where T : View => (T)Find(id);
        View Find(int id) => Id == id ? this : (this as ViewGroup)?.Views.Select(v => v.Find(id)).FirstOrDefault(v => v != null);

        internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
        internal void PerformLongClick() => LongClick?.Invoke(this, new LongClickEventArgs { Handled = true });

        public class LongClickEventArgs : EventArgs
        {
            public bool Handled { get; set; }
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Views = new List<View>();
        internal void Add(View v) { v.Parent = this; Views.Add(v); }
    }

    public class Window
    {
        internal string Title;
        public void SetTitle(string title) => Title = title;
        /// <summary>
        /// Always true and accepted at any time; the real window reports whether the feature is
        /// supported and throws once content has been set.
        /// </summary>
        public bool RequestFeature(WindowFeatures feature) => true;
        /// <summary>
        /// Ignored, as is the colour given to ColorDrawable.
        /// </summary>
        public void SetBackgroundDrawable(Drawable drawable) { }
    }

    public class LayoutInflater
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Context context;
        LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        /// <summary>
        /// Root and attachToRoot are ignored: the view comes back unattached, where the real
        /// inflater adds it to root when attachToRoot is true.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            string name = Device.ResourceName("Layout", resource)
                ?? throw new Exception("Resources$NotFoundException: Resource ID #0x" + resource.ToString("x"));
            return Build(XDocument.Load(Device.FilePath(Path.Combine("Resources", "layout"), name + ".axml")).Root);
        }

        View Build(XElement e)
        {
            string tag = e.Name.LocalName.Substring(e.Name.LocalName.LastIndexOf('.') + 1);
            string id = (string)e.Attribute(android + "id");
            id = id?.Substring(id.IndexOf('/') + 1);
            if (tag == "fragment")
            {
                string cls = (string)e.Attribute("class") ?? (string)e.Attribute(android + "name");
                if (cls != null && cls.EndsWith("MapFragment") && id != null)
                    ((context as Activity) ?? Device.Activity).FragmentManager.Fragments[Device.ResourceId("Id", id) ?? -1] = new Android.Gms.Maps.MapFragment();
                // A fragment element gives no view here; only a MapFragment with an id is created
                // and stored, while the real inflater inserts the fragment's own view.
                return null;
            }
            View v;
            switch (tag)
            {
                case "Button": v = new Button(); break;
                case "TextView": v = new TextView(); break;
                case "EditText": v = new EditText(); break;
                case "CheckBox": v = new CheckBox(); break;
                case "RadioButton": v = new RadioButton(); break;
                case "RadioGroup": v = new RadioGroup(); break;
                case "ListView": v = new ListView(); break;
                // Tags without a case here become a plain ViewGroup; the real inflater creates the
                // named class and throws InflateException for one it does not know.
                default: v = new ViewGroup(); break;
            }
            v.Kind = tag;
            if (id != null) { v.IdName = id; v.Id = Device.ResourceId("Id", id) ?? -1; }
            string text = (string)e.Attribute(android + "text");
            if (v is TextView tv && text != null)
                tv.Text = text.StartsWith("@string/") ? Device.StringByName(text.Substring(8)) : Device.Unescape(text);
            string vis = (string)e.Attribute(android + "visibility");
            if (vis == "invisible") v.Visibility = ViewStates.Invisible;
            if (vis == "gone") v.Visibility = ViewStates.Gone;
            if (v is CompoundButton cb && (string)e.Attribute(android + "checked") == "true") cb.Checked = true;
            if (v is ViewGroup g)
                foreach (XElement child in e.Elements())
                {
                    View c = Build(child);
                    if (c != null) g.Add(c);
                }
            return v;
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        internal Color? TextColor;
        public string Text { get; set; } = "";
        public void SetTextColor(Color color) => TextColor = color;
    }

    public class Button : TextView { }
    public class EditText : TextView { }

    public class CompoundButton : Button
    {
        bool isChecked;
        public bool Checked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                if (value && this is RadioButton && Parent is RadioGroup g)   // a group keeps one checked
                    foreach (RadioButton other in g.Views.OfType<RadioButton>().Where(r => r != this))
                        other.isChecked = false;
            }
        }
    }

    public class CheckBox : CompoundButton { }
    public class RadioButton : CompoundButton { }
    public class RadioGroup : ViewGroup { }

    public class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs
        {
            public int Position { get; }
            internal ItemClickEventArgs(int position) { Position = position; }
        }

        public class ItemLongClickEventArgs : EventArgs
        {
            public int Position { get; }
            internal ItemLongClickEventArgs(int position) { Position = position; }
        }
    }

    public class ListView : AdapterView
    {
        public BaseAdapter Adapter { get; set; }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        internal void PerformItemClick(int position) => ItemClick?.Invoke(this, new ItemClickEventArgs(position));
        internal void PerformItemLongClick(int position) => ItemLongClick?.Invoke(this, new ItemLongClickEventArgs(position));
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        internal readonly byte A, R, G, B;
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }

        public static Color Blue => new Color(0, 0, 255);
        public static Color Cyan => new Color(0, 255, 255);
        public static Color Transparent => new Color(0, 0, 0, 0);

        public static explicit operator int(Color c) => (c.A << 24) | (c.R << 16) | (c.G << 8) | c.B;
        internal string Hex => "#" + R.ToString("x2") + G.ToString("x2") + B.ToString("x2");
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { }
    }
}
