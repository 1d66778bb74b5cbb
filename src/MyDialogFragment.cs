/*
 * Base dialog that, on attach, stores the hosting activity as its dismiss listener so that
 * subclasses such as dlgUnits can report results through mCallback. The cast expects that activity
 * to implement OnDialogDismissListener.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace MapRace
{
    public class MyDialogFragment : DialogFragment
    {
        public OnDialogDismissListener mCallback;

        public override void OnAttach(Activity activity) // use activity for older OS versions
        {
            base.OnAttach(activity);
            try
            {
                mCallback = (OnDialogDismissListener)activity;
            }
            catch (Java.Lang.ClassCastException)
            {
                throw new Java.Lang.ClassCastException(activity.ToString() + " must implement OnDialogDismissListener");
            }
        }
        public interface OnDialogDismissListener
        {
            void onDialogDismissListener(DialogEventArgs.eCONST action, DialogEventArgs e);
        }
    }
}
