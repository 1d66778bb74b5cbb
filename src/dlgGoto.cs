/*
 * Offers four ways to place the marker carried in the static eArgs. Each fills eArgs and passes it
 * to mCallback with a command: COMMENTREMOVE_MOVEMARKERTO with a ready LatLng, GOTO_ADDRESS with
 * name and address text, or CANCEL with flags that ask for the course list instead.
 * OnActivityCreated first fills the fields from eArgs, so the user edits the marker's present
 * values. The coordinate and current-location buttons stay open when they have nothing usable,
 * while the address, list and cancel buttons always close.
 */
using Android.App;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace MapRace
{
    /// <summary>
    /// Moves the marker of eArgs to coordinates, to the current location, to an address or to a
    /// course from the list; MainActivity does the move through mCallback.
    /// </summary>
    class dlgGoto : MyDialogFragment
    {
        /// <summary>
        /// Static, so SetTitle and SetDialogArgs must be called before Show.
        /// </summary>
        private static string Title = "";
        private static DialogEventArgs eArgs;

        EditText txtLatitude;
        EditText txtLongitude;
        EditText txtName;
        EditText txtAddress;
        Button btnFromLatLng;
        Button btnCurrent;
        Button btnFromAddress;
        Button btnFromList;
        Button btnCancel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.dlgGoto, container, false);

            txtLatitude = view.FindViewById<EditText>(Resource.Id.editLatitude);
            txtLongitude = view.FindViewById<EditText>(Resource.Id.editLongitude);
            txtName = view.FindViewById<EditText>(Resource.Id.editName);
            txtAddress = view.FindViewById<EditText>(Resource.Id.editAddress);
            btnFromLatLng = view.FindViewById<Button>(Resource.Id.btnFromLatLng);
            btnCurrent = view.FindViewById<Button>(Resource.Id.btnCurrent);
            btnFromAddress = view.FindViewById<Button>(Resource.Id.btnFromAddress);
            btnFromList = view.FindViewById<Button>(Resource.Id.btnFromList);
            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);

            btnFromLatLng.Click += btnFromLatLng_Click;
            btnCurrent.Click += btnCurrent_Click;
            btnFromAddress.Click += btnFromAddress_Click;
            btnFromList.Click += btnFromList_Click;
            btnCancel.Click += btnCancel_Click;

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            Dialog.Window.SetTitle(Title);
            Dialog.SetCanceledOnTouchOutside(true);
            base.OnActivityCreated(savedInstanceState);

            // When Position is null the coordinate fields are left untouched. Otherwise 52.1 and
            // 4.3 become the texts "52.1" and "4.3", which btnFromLatLng_Click parses back under
            // the same current culture.
            if (eArgs.Position != null)
            {
                txtLatitude.Text = eArgs.Position.Latitude.ToString();
                txtLongitude.Text = eArgs.Position.Longitude.ToString();
            }
            txtName.Text = eArgs.Name;
            txtAddress.Text = eArgs.Address;
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        public void SetDialogArgs(DialogEventArgs args)
        {
            eArgs = args;
        }

        private void btnFromLatLng_Click(object sender, System.EventArgs e)
        {
            double lat, lng;
            // Both fields must parse. If either fails, for example an empty longitude, nothing is
            // sent and the dialog stays open.
            if (double.TryParse(txtLatitude.Text, out lat) && double.TryParse(txtLongitude.Text, out lng))
            {
                eArgs.Position = new LatLng(lat, lng);
                mCallback.onDialogDismissListener(DialogEventArgs.eCONST.COMMENTREMOVE_MOVEMARKERTO, eArgs);
                Dismiss();
            }
        }

        private void btnCurrent_Click(object sender, System.EventArgs e)
        {
            // Without a known current location the click does nothing and the dialog stays open.
            if (eArgs.CurrentLocation != null)
            {
                // A new LatLng is built from the location's latitude and longitude; the location
                // object itself is not passed on.
                eArgs.Position = new LatLng(eArgs.CurrentLocation.Latitude, eArgs.CurrentLocation.Longitude);
                mCallback.onDialogDismissListener(DialogEventArgs.eCONST.COMMENTREMOVE_MOVEMARKERTO, eArgs);
                Dismiss();
            }
        }

        private void btnFromAddress_Click(object sender, System.EventArgs e)
        {
            // There is no check for empty text, so a blank name and address are still sent and the
            // receiver decides what to do with them.
            eArgs.Name = txtName.Text.Trim();
            eArgs.Address = txtAddress.Text.Trim();
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.GOTO_ADDRESS, eArgs);
            Dismiss();
        }

        private void btnFromList_Click(object sender, System.EventArgs e)
        {
            // These flags make the course list, once opened with these args, take its move-marker
            // branch, since dlgFromList tests FromMarkerDlg. ShowListDlg carries the request for
            // the list alongside a CANCEL command.
            eArgs.FromMarkerDlg = true;
            eArgs.FromOptionsDlg = false;
            eArgs.ShowListDlg = true;
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.CANCEL, eArgs);
            Dismiss();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
