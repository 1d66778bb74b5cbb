/*
 * Edits the map settings held in the static eArgs and sends each outcome to MainActivity through
 * mCallback with a command. OnActivityCreated copies the course name, map type and two zoom levels
 * from eArgs into the controls. OK reads back the radio buttons and zoom fields; Save Markers
 * reads back the name and zoom fields. Units, Player and Move Me open the next dialog with the
 * same eArgs and close this one, and Rules and Commands open a text dialog. Select Course sends
 * CANCEL with flags that ask for the course list, and Cancel closes without a callback.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace MapRace
{
    /// <summary>
    /// Options dialog: settings, courses and the other dialogs. What it changes goes back through
    /// mCallback; the dialogs it opens get the same args.
    /// </summary>
    class dlgOptions : MyDialogFragment
    {
        /// <summary>
        /// Static, so SetDialogArgs must be called before Show.
        /// </summary>
        private static DialogEventArgs eArgs;

        Button btnFollowMe;
        Button btnClearMarkers;
        EditText txtCourseName;
        Button btnSaveMarkers;
        Button btnSelectCourse;
        Button btnUnits;
        RadioButton rbNormal;
        RadioButton rbSatellite;
        RadioButton rbTerrain;
        RadioButton rbHybrid;
        EditText txtZoom1;
        EditText txtZoom2;
        Button btnRules;
        Button btnCommands;
        Button btnPlayer;
        Button btnMoveMe;
        Button btnOK;
        Button btnCancel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.dlgOptions, container, false);

            btnFollowMe = view.FindViewById<Button>(Resource.Id.btnFollowMe);
            btnClearMarkers = view.FindViewById<Button>(Resource.Id.btnClearMarkers);
            txtCourseName = view.FindViewById<EditText>(Resource.Id.editName);
            btnSaveMarkers = view.FindViewById<Button>(Resource.Id.btnSaveMarkers);
            btnSelectCourse = view.FindViewById<Button>(Resource.Id.btnSelectRace);
            btnUnits = view.FindViewById<Button>(Resource.Id.btnButton5);
            rbNormal = view.FindViewById<RadioButton>(Resource.Id.optNormal);
            rbSatellite = view.FindViewById<RadioButton>(Resource.Id.optSatellite);
            rbTerrain = view.FindViewById<RadioButton>(Resource.Id.optTerrain);
            rbHybrid = view.FindViewById<RadioButton>(Resource.Id.optHybrid);
            txtZoom1 = view.FindViewById<EditText>(Resource.Id.txtZoom1);
            txtZoom2 = view.FindViewById<EditText>(Resource.Id.txtZoom2);
            btnRules = view.FindViewById<Button>(Resource.Id.btnButton1);
            btnCommands = view.FindViewById<Button>(Resource.Id.btnButton2);
            btnPlayer = view.FindViewById<Button>(Resource.Id.btnButton3);
            btnMoveMe = view.FindViewById<Button>(Resource.Id.btnButton4);
            btnOK = view.FindViewById<Button>(Resource.Id.btnOK);
            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);

            btnFollowMe.Click += btnFollowMe_Click;
            btnClearMarkers.Click += btnClearMarkers_Click;
            btnSaveMarkers.Click += btnSaveMarkers_Click;
            btnSelectCourse.Click += btnSelectCourse_Click;
            btnUnits.Click += btnUnits_Click;
            btnRules.Click += btnRules_Click;
            btnCommands.Click += btnCommands_Click;
            btnPlayer.Click += btnPlayer_Click;
            btnMoveMe.Click += btnMoveMe_Click;
            btnOK.Click += btnOK_Click;
            btnCancel.Click += btnCancel_Click;

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            Dialog.Window.SetTitle("Options");
            Dialog.SetCanceledOnTouchOutside(true);
            base.OnActivityCreated(savedInstanceState);

            // The name field starts with SelectMarkers, so saving again without editing sends that
            // same name.
            txtCourseName.Text = eArgs.SelectMarkers;
            // markers can be saved as a course only when the race allows it
            if (!eArgs.CanSaveRace)
            {
                // Hiding both controls means btnSaveMarkers_Click cannot be reached in this state.
                txtCourseName.Visibility = ViewStates.Gone;
                btnSaveMarkers.Visibility = ViewStates.Gone;
            }

            // A MapType outside these four cases leaves every radio button unchecked, and
            // btnOK_Click then keeps MapType as it was.
            switch (eArgs.MapType)
            {
                case eMapType.NORMAL:
                    rbNormal.Checked = true;
                    break;
                case eMapType.SATELLITE:
                    rbSatellite.Checked = true;
                    break;
                case eMapType.TERRAIN:
                    rbTerrain.Checked = true;
                    break;
                case eMapType.HYBRID:
                    rbHybrid.Checked = true;
                    break;
            }
            // ZoomLevel must hold at least two entries: index 0 feeds the first field and index 1
            // the second.
            txtZoom1.Text = eArgs.ZoomLevel[0].ToString();
            txtZoom2.Text = eArgs.ZoomLevel[1].ToString();
        }

        public void SetDialogArgs(DialogEventArgs args)
        {
            eArgs = args;
        }

        // the zoom levels typed in, or the present ones where a field is not a number
        private float[] GetZoomLevels()
        {
            float zoom1, zoom2;
            // Each field falls back on its own. With ZoomLevel {15, 12} and fields "abc" and "14",
            // the result is {15, 14}.
            if (!float.TryParse(txtZoom1.Text, out zoom1)) zoom1 = eArgs.ZoomLevel[0];
            if (!float.TryParse(txtZoom2.Text, out zoom2)) zoom2 = eArgs.ZoomLevel[1];
            // A new array is returned, so callers replace eArgs.ZoomLevel rather than editing the
            // old array.
            return new float[] { zoom1, zoom2 };
        }

        private void btnFollowMe_Click(object sender, System.EventArgs e)
        {
            // Follow Me and Clear Markers send eArgs as it came, so map-type and zoom changes made
            // in this dialog are not read and are lost.
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.FOLLOWME, eArgs);
            Dismiss();
        }

        private void btnClearMarkers_Click(object sender, System.EventArgs e)
        {
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.CLEARMARKERS, eArgs);
            Dismiss();
        }

        private void btnSaveMarkers_Click(object sender, System.EventArgs e)
        {
            // Save sends the trimmed course name and the zoom levels but not the radio choice,
            // which only OK writes back. A blank name is still sent.
            eArgs.Name = txtCourseName.Text.Trim();
            eArgs.ZoomLevel = GetZoomLevels();
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.SAVEMARKERS, eArgs);
            Dismiss();
        }

        private void btnSelectCourse_Click(object sender, System.EventArgs e)
        {
            // This is the same handoff as dlgGoto's From List with the flags reversed, so the
            // course list takes its SELECTRACE branch and reports a course choice instead of
            // moving a marker.
            eArgs.FromOptionsDlg = true;
            eArgs.FromMarkerDlg = false;
            eArgs.ShowListDlg = true;
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.CANCEL, eArgs);
            Dismiss();
        }

        private void btnUnits_Click(object sender, System.EventArgs e)
        {
            // Unsaved edits in this dialog are dropped when it closes, and dlgUnits works from
            // eArgs as it stands. The next dialog is shown before this one is dismissed.
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            dlgUnits dlgUnits = new dlgUnits();
            dlgUnits.SetDialogArgs(eArgs);
            dlgUnits.Show(transaction, "Units");
            Dismiss();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The first checked button wins; if none is checked, MapType is left unchanged.
            if (rbNormal.Checked) eArgs.MapType = eMapType.NORMAL;
            else if (rbSatellite.Checked) eArgs.MapType = eMapType.SATELLITE;
            else if (rbTerrain.Checked) eArgs.MapType = eMapType.TERRAIN;
            else if (rbHybrid.Checked) eArgs.MapType = eMapType.HYBRID;
            eArgs.ZoomLevel = GetZoomLevels();
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.OPTIONS, eArgs);
            Dismiss();
        }

        private void ShowRules(string title, string text)
        {
            // Shared by Rules and Commands: the title is also the fragment tag, and the text comes
            // straight from eArgs.
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            dlgRules dlgRules = new dlgRules();
            dlgRules.SetTitle(title, text);
            dlgRules.Show(transaction, title);
            Dismiss();
        }

        private void btnRules_Click(object sender, System.EventArgs e)
        {
            ShowRules("Rules", eArgs.Rules);
        }

        private void btnCommands_Click(object sender, System.EventArgs e)
        {
            ShowRules("Commands", eArgs.Commands);
        }

        private void btnPlayer_Click(object sender, System.EventArgs e)
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            dlgPlayer dlgPlayer = new dlgPlayer();
            dlgPlayer.SetDialogArgs(eArgs);
            dlgPlayer.Show(transaction, "Player");
            Dismiss();
        }

        private void btnMoveMe_Click(object sender, System.EventArgs e)
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            dlgGoto dlgGoto = new dlgGoto();
            dlgGoto.SetDialogArgs(eArgs);
            // dlgGoto keeps its title in a static, so without this call it would show whatever
            // title was last set.
            dlgGoto.SetTitle("Move Me To");
            dlgGoto.Show(transaction, "Goto");
            Dismiss();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
