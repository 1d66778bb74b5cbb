/*
 * Lets the user edit a marker's comment and then choose OK, remove or goto. Each choice copies the
 * edited text into the shared arguments, reports its own constant through mCallback and dismisses
 * the dialog. The arguments are set through SetDialogArgs before the dialog is shown, and
 * OnActivityCreated fills the views from them. A long press on goto, when not running, hands the
 * same arguments to a dlgGoto instead.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;

namespace MapRace
{
    class dlgCommentRemove : MyDialogFragment
    {
        private DBPOI db = new DBPOI();
		private dlgGoto dlgGoto;
		/// <summary>
		/// Static, so every instance shares the last arguments set. SetDialogArgs must run before
		/// OnActivityCreated reads them, or the access to eArgs.Comment fails on null.
		/// </summary>
		private static DialogEventArgs eArgs;

		private Color white = new Color(255, 255, 255);
		private Color black = new Color(0, 0, 0);

		Button btnOK;
		Button btnRemove;
		Button btnGoto;
		EditText txtComment;
		
		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			View view = inflater.Inflate(Resource.Layout.commentremove, container, false);

			btnOK = view.FindViewById<Button>(Resource.Id.buttonOK);
			btnRemove = view.FindViewById<Button>(Resource.Id.buttonRemove);
			btnGoto = view.FindViewById<Button>(Resource.Id.buttonGoto);
			txtComment = view.FindViewById<EditText>(Resource.Id.txtComment);

			btnOK.Click += btnOK_Click;
			btnRemove.Click += btnRemove_Click;
			btnGoto.Click += btnGoto_Click;
			btnGoto.LongClick += btnGoto_LongClick;
			
			return view;
		}

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
			Dialog.Window.SetTitle(GetString(Resource.String.commentremove));
			Dialog.SetCanceledOnTouchOutside(true);

			base.OnActivityCreated(savedInstanceState);

			// ustaw wartości pól
			txtComment.Text = eArgs.Comment;
			btnGoto.SetBackgroundColor(eArgs.Color);

			// GOTO, PIN3 and FLOATER markers get black text on the marker-coloured button, and
			// every other type gets white.
			if (eArgs.MarkerType == eMarkerType.GOTO || eArgs.MarkerType == eMarkerType.PIN3 || eArgs.MarkerType == eMarkerType.FLOATER)
			{
				btnGoto.SetTextColor(black);
			}
			else
			{
				btnGoto.SetTextColor(white);
			}

			// While running, only FLOATER and ME markers keep the remove button. Invisible still
			// reserves the button's space in the layout.
			if (eArgs.IsRunning && eArgs.MarkerType != eMarkerType.FLOATER && eArgs.MarkerType != eMarkerType.ME)
			{
				btnRemove.Visibility = ViewStates.Invisible;
			}
		}

		public void SetDialogArgs(DialogEventArgs args)
		{
			eArgs = args;
		}

		/// <summary>
		/// Each click handler stores the text box contents first, so the listener receives the
		/// edited comment whichever button is pressed.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			eArgs.Comment = txtComment.Text;
			mCallback.onDialogDismissListener(DialogEventArgs.eCONST.COMMENTREMOVE_OK, eArgs);
			Dismiss();
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			eArgs.Comment = txtComment.Text;
			mCallback.onDialogDismissListener(DialogEventArgs.eCONST.COMMENTREMOVE_REMOVE, eArgs);
			Dismiss();
		}

		private void btnGoto_Click(object sender, System.EventArgs e)
		{
			eArgs.Comment = txtComment.Text;
			mCallback.onDialogDismissListener(DialogEventArgs.eCONST.COMMENTREMOVE_GOTO, eArgs);
			Dismiss();
		}

		/// <summary>
		/// Does nothing while running. Otherwise it opens dlgGoto with the same eArgs object and
		/// closes this dialog without calling mCallback.
		/// </summary>
		private void btnGoto_LongClick(object sender, System.EventArgs e)
		{
			if (!eArgs.IsRunning)
			{
				FragmentTransaction transaction = FragmentManager.BeginTransaction();

				this.dlgGoto = new dlgGoto();

				dlgGoto.SetDialogArgs(eArgs);
				dlgGoto.SetTitle("Move Marker To");

				dlgGoto.Show(transaction, "Goto");

				Dismiss();
			}
		}
	}
}
