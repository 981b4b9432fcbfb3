/*
 * Shows simple alert dialogs on a given activity. Each method builds a fresh dialog with the same
 * builder steps and shows it at once. The variants differ in two ways: the title and message
 * either come from the caller or are a localized "alert" title with an empty message, and a Cancel
 * button may be added beside OK.
 */
namespace MeltaVo.Droid.Helper
{
    using Android.App;
    using Android.Content;
    using Android.Widget;
    using System;
    using System.Runtime.Versioning;
    using System.Text;

    class PopupAlert
    {
        public Activity context;
        public PopupAlert(Activity context)
        {
            this.context = context;
        }

        public void ShowAlertDialog()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(context);
            alert.SetTitle(this.context.Resources.GetString(Resource.String.alert));
            alert.SetMessage("");
            // The button handlers are empty, so pressing either button just dismisses the dialog
            // and the caller gets no result back.
            alert.SetPositiveButton(this.context.Resources.GetString(Resource.String.ok), (senderAlert, args) =>
            {

            });

            alert.SetNegativeButton(this.context.Resources.GetString(Resource.String.cancel), (senderAlert, args) =>
            {

            });

            Dialog dialog = alert.Create();
            dialog.Show();
        }
        /// <summary>
        /// Same as ShowAlertDialog but with only the OK button.
        /// </summary>
        public void ShowAlertDialogWithOK()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(context);
            alert.SetTitle(this.context.Resources.GetString(Resource.String.alert));
            alert.SetMessage("");
            alert.SetPositiveButton(this.context.Resources.GetString(Resource.String.ok), (senderAlert, args) =>
            {

            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }
        /// <summary>
        /// Title and Body go to the builder unchanged, with the localized OK and Cancel labels.
        /// </summary>
        public void ShowAlertDialog(string Title, string Body)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(context);
            alert.SetTitle(Title);
            alert.SetMessage(Body);
            alert.SetPositiveButton(this.context.Resources.GetString(Resource.String.ok), (senderAlert, args) =>
            {

            });
            alert.SetNegativeButton(this.context.Resources.GetString(Resource.String.cancel), (senderAlert, args) =>
            {

            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }
        /// <summary>
        /// Caller-supplied title and body with only an OK button, suited to one-way notices.
        /// </summary>
        public void ShowAlertDialogWithOK(string Title,string Body)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(context);
            alert.SetTitle(Title);
            alert.SetMessage(Body);
            alert.SetPositiveButton(this.context.Resources.GetString(Resource.String.ok), (senderAlert, args) =>
            {

            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }
    }
}
