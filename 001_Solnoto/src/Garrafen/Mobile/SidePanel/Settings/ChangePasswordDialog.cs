/*
 * Shows a password-change form in an alert dialog and checks its entries when the positive button
 * is tapped. ShowChangePasswordDialog inflates the layout and SetupViews stores the fields that
 * ChangePassword later reads, so the show call must come first. On valid input, the trimmed new
 * password goes into NewPassword, the caller's action runs and the dialog closes. Otherwise a
 * validation message appears and the dialog stays open; Cancel sends the given activity to
 * RoutesFragment.
 */
using System;
using System.Text.RegularExpressions;
using Android.App;
using Garrafen.Mobile.Core.Settings;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.Common.Core;
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Mobile.Login;
using Garrafen.Mobile.Routes;
using Java.Interop;

namespace Garrafen.Mobile.SidePanel.Settings
{
	class ChangePasswordDialog : Dialog
	{
		private readonly Activity _activity;
		private readonly MobileUser _user;
		private EditText _currentPasswordEditText;
		private EditText _newPasswordEditText;
		private EditText _confirmNewPasswordEditText;
		private LoginSettingsRepository _loginSettingsRepository;
		private TextView _validationMessageTextView;

		/// <summary>
		/// This is set only after validation passes, just before the change action runs, so the
		/// action can read it.
		/// </summary>
		public string NewPassword { get; set; }

		public ChangePasswordDialog(Activity activity, ChangePasswordProcessor changePasswordProcessor,
			MobileUser user, LoginSettingsRepository loginSettingsRepository)
			: base(new ContextThemeWrapper(
				activity,
				Resource.Style.Theme_AppCompat_Light_DarkActionBar))
		{
			// Window features must be requested before any content is set, which is why this
			// happens in the constructor.
			RequestWindowFeature((int) WindowFeatures.NoTitle);
			_user = user;
			_loginSettingsRepository = loginSettingsRepository;
			_activity = activity;
		}

		protected BuildVersionCodes AndroidVersion => Build.VERSION.SdkInt;

		protected int DialogTheme => Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert;

		public void ShowChangePasswordDialog(Action changeAction, BaseActivity<MobileUser> activity)
		{
			LayoutInflater inflater = _activity.LayoutInflater;
			View dialogView = inflater.Inflate(Resource.Layout.ChangePasswordLayout, null);
			SetupViews(dialogView);

			AlertDialog.Builder builder = new AlertDialog.Builder(_activity);
			// From API 24 on, the builder is rebuilt with the device-default light alert theme;
			// older versions keep the activity's theme.
			if (AndroidVersion >= BuildVersionCodes.N)
			{
				builder = new AlertDialog.Builder(_activity, DialogTheme);
			}

			builder.SetView(dialogView)
				.SetPositiveButton(Resource.String.change_label, (EventHandler<DialogClickEventArgs>) null)
				.SetNegativeButton(Resource.String.cancel_label,
					(sender, args) => { activity.Show(typeof(RoutesFragment)); });

			AlertDialog dialog = builder.Create();
			dialog.Show();
			// Turning off both touch-outside and back cancelling leaves the two buttons as the
			// only ways to close the dialog.
			dialog.SetCanceledOnTouchOutside(false);
			dialog.SetCancelable(false);
			// GetButton returns the button only after Show. Hooking Click here replaces the
			// builder's default handling, so a failed check leaves the dialog open.
			Button dialogButton = ((AlertDialog) dialog).GetButton((int) DialogButtonType.Positive);
			dialogButton.Click += (a, b) => { ChangePassword(dialog, changeAction); };
		}

		private void SetupViews(View dialogView)
		{
			_currentPasswordEditText = dialogView.FindViewById<EditText>(Resource.Id.current_password);
			_newPasswordEditText = dialogView.FindViewById<EditText>(Resource.Id.new_password);
			_confirmNewPasswordEditText = dialogView.FindViewById<EditText>(Resource.Id.confirm_new_password);
			_validationMessageTextView = dialogView.FindViewById<TextView>(Resource.Id.validation_message);
		}

		private void ChangePassword(Dialog dialog, Action change)
		{
			var currentPassword = _currentPasswordEditText.Text.Trim();
			var newPassword = _newPasswordEditText.Text.Trim();
			var confirmNewPassword = _confirmNewPasswordEditText.Text.Trim();
			_validationMessageTextView.Visibility = ViewStates.Invisible;
			// The new password needs a digit, a lowercase letter and at least six characters:
			// "secret" fails, "secr3t" passes.
			var regex = new Regex("((?=.*\\d)(?=.*[a-z]).{6,})");
			var match = regex.Match(newPassword);

			// The current entry is hashed and compared with the stored password. An empty entry, a
			// wrong password, a mismatched confirmation or a weak new password all give the same
			// message.
			if (!currentPassword.Equals("") &&
			    _user.Password.Equals(LoginWorkflow.Hash(currentPassword)) &&
			     newPassword.Equals(confirmNewPassword) &&
				match.Success)
			{
				NewPassword = newPassword;
				change?.Invoke();
				dialog.Dismiss();
			}
			else
			{
				_validationMessageTextView.Visibility = ViewStates.Visible;
				_validationMessageTextView.Text = _activity.GetString(Resource.String.validation_message);
			}
		}
	}
}
