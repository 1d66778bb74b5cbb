// Stand-in for the Android platform: activity, fragments, dialogs, intents, notifications and the
// small OS types the app names (Android.App, Android.Content, Android.OS, Android.Provider,
// Android.Runtime). Only the members the app calls; dialogs go on the activity's dialog stack.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Standin;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Context
    {
        internal readonly List<Dialog> Dialogs = new List<Dialog>();   // bottom first
        internal View ContentView;
        public Window Window { get; } = new Window();
        public FragmentManager FragmentManager { get; }

        public Activity() { FragmentManager = new FragmentManager(this); }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        /// <summary>
        /// OnCreate always gets a null bundle here, as on a first launch in Android, so saved state
        /// is never restored.
        /// </summary>
        internal void Create() => OnCreate(null);
        internal void Resume() => OnResume();
        internal void Pause() => OnPause();

        public void SetContentView(int layoutResID) => ContentView = LayoutInflater.From(this).Inflate(layoutResID, null, false);
        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);
        public void RunOnUiThread(Action action) => Device.Post(action);
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        public FragmentManager FragmentManager => Activity?.FragmentManager;
        public View View { get; internal set; }
        public string GetString(int resId) => Device.GetString(resId);
        public virtual void OnAttach(Activity activity) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        // Attaches at once: OnAttach, the dialog on top of the screen, OnCreateView, OnActivityCreated.
        public void Show(FragmentTransaction transaction, string tag)
        {
            // Unlike Android, where Show commits a transaction and the fragment's lifecycle runs
            // later on the main thread, this stub runs OnAttach, OnCreateView and
            // OnActivityCreated before returning, and it ignores the tag.
            Activity = transaction.Activity;
            OnAttach(Activity);
            Dialog = new Dialog(Activity);
            Dialog.Show();
            View = Dialog.Content = OnCreateView(LayoutInflater.From(Activity), null, null);
            OnActivityCreated(null);
        }

        public void Dismiss() => Dialog?.Dismiss();
    }

    public class Dialog : Java.Lang.Object
    {
        readonly Activity activity;
        internal View Content;
        public Window Window { get; } = new Window();

        internal Dialog(Context context) { activity = context as Activity ?? Device.Activity; }

        /// <summary>
        /// Empty in this stub, so a touch outside never cancels a dialog; on Android this call
        /// makes an outside touch cancel it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void Show() { if (!activity.Dialogs.Contains(this)) activity.Dialogs.Add(this); }
        internal void Dismiss() => activity.Dialogs.Remove(this);
    }

    public class AlertDialog : Dialog
    {
        internal string Message;
        internal readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons =
            new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        AlertDialog(Context context) : base(context) { }

        // The button's handler runs, then the dialog closes, as Android does.
        internal void ClickButton(int index)
        {
            Buttons[index].Value?.Invoke(this, new DialogClickEventArgs(-1 - index));
            Dismiss();
        }

        public class Builder
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder SetTitle(string title) { dialog.Window.SetTitle(title); return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }
            public AlertDialog Create() => dialog;
        }
    }

    public class FragmentManager
    {
        readonly Activity activity;
        internal readonly Dictionary<int, Fragment> Fragments = new Dictionary<int, Fragment>();
        internal FragmentManager(Activity activity) { this.activity = activity; }
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(activity);
        public Fragment FindFragmentById(int id) => Fragments.TryGetValue(id, out Fragment f) ? f : null;
    }

    public class FragmentTransaction
    {
        internal readonly Activity Activity;
        internal FragmentTransaction(Activity activity) { Activity = activity; }
    }

    [Flags]
    public enum NotificationDefaults { Sound = 1, Vibrate = 2 }

    public class Notification
    {
        public class Builder
        {
            public Builder(Context context) { }
            public Builder SetDefaults(NotificationDefaults defaults) => this;
            public Notification Build() => new Notification();
        }
    }

    public class NotificationManager
    {
        /// <summary>
        /// Only prints the id here, whereas Android would post the notification.
        /// </summary>
        public void Notify(int id, Notification notification) => Device.Print("notification " + id);
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LocationService = "location";
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";

        public AssetManager Assets { get; } = new AssetManager();
        public string GetString(int resId) => Device.GetString(resId);
        /// <summary>
        /// Prints the action instead of starting an activity as Android does.
        /// </summary>
        public void StartActivity(Intent intent) => Device.Print("intent " + intent.Action);

        public object GetSystemService(string name)
        {
            switch (name)
            {
                case LocationService: return Device.Locations;
                case ConnectivityService: return new Android.Net.ConnectivityManager();
                case NotificationService: return new Android.App.NotificationManager();
                default: return null;
            }
        }
    }

    public class Intent
    {
        public string Action { get; }
        public Intent(string action) { Action = action; }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public int Which { get; }
        internal DialogClickEventArgs(int which) { Which = which; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.OS
{
    public class Bundle { }

    public enum BuildVersionCodes { LollipopMr1 = 22, M = 23 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at M here, whereas on Android SdkInt reports the device's API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.M;
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}
