/*
 * Lets the user pick a distance unit. SetDialogArgs must run before the dialog is shown, because
 * OnActivityCreated checks the radio button that matches eArgs.Units. OK writes the checked unit
 * back into that same args object, passes it to the hosting activity through mCallback with
 * OPTIONS, and then dismisses. Cancel dismisses without calling back, so the args are left
 * unchanged.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MapRace
{
    class dlgUnits : MyDialogFragment
    {
        /// <summary>
        /// Static, so every instance shares the last args passed in. The caller's object is changed
        /// in place when OK is pressed.
        /// </summary>
        private static DialogEventArgs eArgs;

        private RadioButton rbYards;
        private RadioButton rbFeet;
        private RadioButton rbKm;
        private RadioButton rbMiles;
        private RadioButton rbMeters;
        private Button btnOK;
        private Button btnCancel;


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.dlgUnits, container, true);
            rbYards = view.FindViewById<RadioButton>(Resource.Id.radioYards);
            rbFeet = view.FindViewById<RadioButton>(Resource.Id.radioFeet);
            rbKm = view.FindViewById<RadioButton>(Resource.Id.radioKm);
            rbMiles = view.FindViewById<RadioButton>(Resource.Id.radioMiles);
            rbMeters = view.FindViewById<RadioButton>(Resource.Id.radioMeters);
            btnCancel = view.FindViewById<Button>(Resource.Id.buttonCancel);
            btnOK = view.FindViewById<Button>(Resource.Id.buttonOk);

            btnCancel.Click += btnCancel_Click;
            btnOK.Click += btnOK_Click;

 
            return view;

        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            Dialog.Window.SetTitle(GetString(Resource.String.unitstitle));
            Dialog.SetCanceledOnTouchOutside(true);
            base.OnActivityCreated(savedInstanceState);



            // Any unit not listed here leaves every button unchecked.
            switch (eArgs.Units)
            {
                case eUnits.YARDS:
                    rbYards.Checked = true;
                    break;
                case eUnits.FEET:
                    rbFeet.Checked = true;
                    break;
                case eUnits.KILOMETERS:
                    rbKm.Checked = true;
                    break;
                case eUnits.MILES:
                    rbMiles.Checked = true;
                    break;
                case eUnits.METERS:
                    rbMeters.Checked = true;
                    break;
            }
        }

        public void SetDialogArgs(DialogEventArgs args)
        {
            eArgs = args;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // If no button is checked, Units keeps its previous value.
            if (rbYards.Checked) eArgs.Units = eUnits.YARDS;
            else if (rbFeet.Checked) eArgs.Units = eUnits.FEET;
            else if (rbKm.Checked) eArgs.Units = eUnits.KILOMETERS;
            else if (rbMiles.Checked) eArgs.Units = eUnits.MILES;
            else if (rbMeters.Checked) eArgs.Units = eUnits.METERS;
            // mCallback is the hosting activity, stored by MyDialogFragment.OnAttach.
            mCallback.onDialogDismissListener(DialogEventArgs.eCONST.OPTIONS, eArgs);

            Dismiss();
        }

    }


}
