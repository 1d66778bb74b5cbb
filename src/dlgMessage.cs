/*
 * Shows a message dialog with a title, text and button caption, and its button only closes it. No
 * result is reported to any listener.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MapRace
{
    class dlgMessage : DialogFragment
    {
        private static string Title = "";
		private static string Message = "";
		private static string btnText = "";

		private TextView lblMessage;
		private Button btnOK;

		// for the system, which rebuilds the dialog with this constructor; the text is the static one
		public dlgMessage()
		{
		}

		/// <summary>
		/// Writes the static fields, so the most recent construction decides the text that any
		/// dlgMessage displays.
		/// </summary>
		public dlgMessage(string title, string message, string btntext)
		{
			Title = title;
			Message = message;
            btnText = btntext;
		}

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			View view = inflater.Inflate(Resource.Layout.message, container, false);

			btnOK = view.FindViewById<Button>(Resource.Id.buttonOK);
			lblMessage = view.FindViewById<TextView>(Resource.Id.lblMessage);

			btnOK.Click += btnOK_Click;

			return view;
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			Dialog.Window.SetTitle(Title);
			Dialog.SetCanceledOnTouchOutside(true);

			base.OnActivityCreated(savedInstanceState);

            // The caption and message are applied here, after OnCreateView has created the views
            // and the title has been set.
            btnOK.Text = btnText;
            lblMessage.Text = Message;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Dismiss();
		}
	}
}
