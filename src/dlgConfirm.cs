/*
 * Asks the user to confirm deleting the location named in eArgs. OK deletes that location's
 * markers and then the location itself, and Cancel deletes nothing. Both paths report CANCEL and
 * ask for the list dialog again when opened from the marker or options dialog. The title, message
 * and arguments are static and are set through SetTitle and SetDialogArgs before showing.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace MapRace
{
    class dlgConfirm : MyDialogFragment
    {
        private DBPOI db = new DBPOI();
        private static string Title = "";
		private static string Message = "";
		private static DialogEventArgs eArgs;

		Button btnOK;
		Button btnCancel;
		TextView lblMessage;

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			View view = inflater.Inflate(Resource.Layout.confirmdialog, container, false);

			btnOK = view.FindViewById<Button>(Resource.Id.buttonOK);
			btnCancel = view.FindViewById<Button>(Resource.Id.buttonCancel);
			lblMessage = view.FindViewById<TextView>(Resource.Id.lblMessage);

			btnOK.Click += btnOK_Click;
			btnCancel.Click += btnCancel_Click;

			return view;
		}

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
			Dialog.Window.SetTitle(Title);
			Dialog.SetCanceledOnTouchOutside(true);

			base.OnActivityCreated(savedInstanceState);

			lblMessage.Text = Message;
		}

		public void SetDialogArgs(DialogEventArgs args)
		{
			eArgs = args;
		}

		public void SetTitle(string title, string message)
		{
			Title = title;
			Message = message;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Usuń zaznaczaną lokację
			DBLocation dblocation = db.GetLocationByName(eArgs.Name);
			// When no location matches the name, nothing is deleted and no callback is made, but
			// the dialog still closes.
			if (dblocation != null)
			{
				// Markers are removed by the location's Id before the location record itself.
				db.DeleteMarkers(dblocation.Id);
				db.DeleteLocation(dblocation);

				eArgs.Name = "";

				// Wyświetl liste po commit
				if (eArgs.FromMarkerDlg || eArgs.FromOptionsDlg)
				{
					eArgs.ShowListDlg = true;
				}

				// Reports CANCEL even after a deletion; the emptied Name tells the listener the
				// location is gone.
				mCallback.onDialogDismissListener(DialogEventArgs.eCONST.CANCEL, eArgs);
			}

			Dismiss();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Wyświetl liste po commit
			if (eArgs.FromMarkerDlg || eArgs.FromOptionsDlg)
			{
				eArgs.ShowListDlg = true;
			}

			mCallback.onDialogDismissListener(DialogEventArgs.eCONST.CANCEL, eArgs);
			Dismiss();
		}
	}
}
