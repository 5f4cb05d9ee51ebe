/*
 * Runs a supplied action on an AsyncTask background thread, then runs a finish action on the UI
 * thread. An exception from the action is written to the console and makes the result false.
 * OnPostExecute ignores that result and calls the finish action whether or not the work failed.
 */
using Android.Content;
using Android.OS;
using System;
namespace Garrafen.Mobile.Summary {
    public class CompleteTransactionInBackGroundTask : AsyncTask<object, int, bool> {
        private Context _context;
        private Action _action;
        private Action _finishAction;
        public CompleteTransactionInBackGroundTask(Context context,
            Action action, Action finishAction) {
            _context = context;
            _action = action;
            _finishAction = finishAction;
        }

        protected override bool RunInBackground(params object[] @params) {
            try {

                _action();

            } catch(Exception ex) {
                System.Console.WriteLine(ex);
                return false;
            }
            return true;
        }

        protected override void OnPostExecute(bool result) {
            _finishAction();
        }
    }
}
