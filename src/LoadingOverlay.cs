/*
 * Shows a status dialog whose title and message come from static fields set by the two-argument
 * constructor, so a copy rebuilt through the empty constructor shows the same text. OnCreateView
 * fills in the message and hides the close button. OnActivityCreated sets the title, ignores
 * outside touches and makes the window background transparent.
 */
using System;

using Android.App;
using Android.Widget;
using Android.OS;

namespace MapRace
{
     class LoadingOverlay : DialogFragment
        {
        private TextView status;
        private Button button;
        /// <summary>
        /// Static, so every instance shows the last title and message passed to the constructor.
        /// </summary>
        private static string Message = "";
        private static string Title = "";
        // for the system, which rebuilds the dialog with this constructor; the text is the static one
        public LoadingOverlay()
        {
        }

        public LoadingOverlay(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            Android.Views.View view = inflater.Inflate(Resource.Layout.LoadingOverlay, container,true );

            Button close = view.FindViewById<Button>(Resource.Id.buttonClose);
            close.Click += LoadProgress_Click;
            status = view.FindViewById<TextView>(Resource.Id.textStatus);
            button = view.FindViewById<Button>(Resource.Id.buttonClose);

            status.Text = Message;
            // The close button starts hidden, so its Dismiss handler cannot run until the button
            // is made visible.
            button.Visibility = Android.Views.ViewStates.Gone;
            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            Dialog.Window.SetTitle(Title);
            Dialog.SetCanceledOnTouchOutside(false);
            base.OnActivityCreated(savedInstanceState);
            Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

        }
        void LoadProgress_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

    }
}
