/*
 * Collects the race name, password and the player's first and last name, and sends race commands
 * to MainActivity through mCallback using the static eArgs. OnActivityCreated fills the fields
 * from eArgs.Player when there is one. GetPlayer reads them back into a fresh Player, which Join,
 * Download and OK store in eArgs before their callbacks. Start sends eArgs without reading the
 * fields, so it carries whatever Player was stored last, such as by a preceding Download. Join,
 * OK, Exit and Cancel close the dialog; Download and Start leave it open.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace MapRace
{
    /// <summary>
    /// Player dialog: the race name and password and the player's names, with the race commands
    /// that MainActivity carries out through mCallback.
    /// </summary>
    class dlgPlayer : MyDialogFragment
    {
        /// <summary>
        /// Static, so SetDialogArgs must be called before Show.
        /// </summary>
        private static DialogEventArgs eArgs;

        EditText txtRaceName;
        EditText txtPassword;
        EditText txtFirstName;
        EditText txtLastName;
        Button btnJoin;
        Button btnDownload;
        Button btnStart;
        Button btnOK;
        Button btnExit;
        Button btnCancel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.dlgPlayer, container, false);

            txtRaceName = view.FindViewById<EditText>(Resource.Id.editName);
            txtPassword = view.FindViewById<EditText>(Resource.Id.editPlayerPassword);
            txtFirstName = view.FindViewById<EditText>(Resource.Id.editYourName);
            txtLastName = view.FindViewById<EditText>(Resource.Id.editLastName);
            btnJoin = view.FindViewById<Button>(Resource.Id.btnJoinRace);
            btnDownload = view.FindViewById<Button>(Resource.Id.btnDownloadRace);
            btnStart = view.FindViewById<Button>(Resource.Id.btnStartRace);
            btnOK = view.FindViewById<Button>(Resource.Id.btnOK);
            btnExit = view.FindViewById<Button>(Resource.Id.btnBeginRace);
            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);

            btnJoin.Click += btnJoin_Click;
            btnDownload.Click += btnDownload_Click;
            btnStart.Click += btnStart_Click;
            btnOK.Click += btnOK_Click;
            btnExit.Click += btnExit_Click;
            btnCancel.Click += btnCancel_Click;

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            Dialog.Window.SetTitle("Player");
            Dialog.SetCanceledOnTouchOutside(true);
            base.OnActivityCreated(savedInstanceState);

            // With no Player yet, the fields keep the layout's contents.
            if (eArgs.Player != null)
            {
                txtRaceName.Text = eArgs.Player.RaceName;
                txtPassword.Text = eArgs.Player.Password;
                txtFirstName.Text = eArgs.Player.MyName;
                txtLastName.Text = eArgs.Player.MyLastName;
            }
            // a race can only be exited while it runs
            btnExit.Visibility = eArgs.IsRunning ? ViewStates.Visible : ViewStates.Gone;
        }

        public void SetDialogArgs(DialogEventArgs args)
        {
            eArgs = args;
        }

        private Player GetPlayer()
        {
            // A new Player replaces eArgs.Player each time, so Player members other than these
            // four come from new Player(), not from the previous eArgs.Player.
            Player player = new Player();
            // All four fields are trimmed, so " Spring Run " is sent as "Spring Run". Empty fields
            // are sent as empty strings, not rejected.
            player.RaceName = txtRaceName.Text.Trim();
            player.Password = txtPassword.Text.Trim();
            player.MyName = txtFirstName.Text.Trim();
            player.MyLastName = txtLastName.Text.Trim();
            return player;
        }

        private void btnJoin_Click(object sender, System.EventArgs e)
        {
            eArgs.Player = GetPlayer();
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.PLAYERJOINRACE, eArgs);
            Dismiss();
        }

        // Download and Start keep the dialog open, so the race starter can do one after the other.
        private void btnDownload_Click(object sender, System.EventArgs e)
        {
            eArgs.Player = GetPlayer();
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.PLAYERREADY, eArgs);
        }

        private void btnStart_Click(object sender, System.EventArgs e)
        {
            // Start does not call GetPlayer, so field edits made since the last Download are not
            // sent with it.
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.PLAYERSET, eArgs);
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            eArgs.Player = GetPlayer();
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.PLAYEROK, eArgs);
            Dismiss();
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            eArgs.IsRunning = true;
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.BEGINRACE, eArgs);
            Dismiss();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
