/*
 * Shows the server URL from the login settings and lets the user change it. On creation the
 * settings come from the repository, or, when none are stored, are built from the bundled
 * AppConfig.xml asset. Save copies the edited URL back and persists the whole settings object. It
 * then closes the screen with a backward slide animation.
 */
namespace Garrafen.Mobile.Login
{
	using Android.App;
	using Android.OS;
	using Android.Views;
	using Android.Widget;

	using Garrafen.Core.Login;
	using Garrafen.Core.MasterData.Entities;

	using System.IO;
	using System.Xml;

	using Java.Interop;

	using global::Mobile.Common.Core;
	using global::Mobile.Common.Util;

	[Activity(Label = @"Login Settings")]
	public class LoginSettingsActivity : BaseActivity<MobileUser>
	{
		#region Fields

		private LoginSettingsRepository repository;

		private LoginSettings settings;

		#endregion

		#region Public Methods and Operators

		public override void Created(Bundle bundle)
		{
			this.repository = this.Resolve<LoginSettingsRepository>();
			// The settings object is kept in a field, so Save writes back the same instance and
			// the gateway and printer values pass through unchanged.
			this.settings = repository.GetSettings() ?? this.LoadDefaultSettings();

			this.SetupServerUrl();
		}
		#endregion
		private LoginSettings LoadDefaultSettings()
		{
			string xmlStr;
			using (StreamReader sr = new StreamReader(this.Assets.Open("AppConfig.xml")))
			{
				xmlStr = sr.ReadToEnd();
			}
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while the asset is
			// parsed.
			doc.XmlResolver = null;
			doc.LoadXml(xmlStr);
			// Expects a root config element with ServerUrl, PaymentGatewayUrl and
			// PaymentGatewaySubscriberId children. If a child is missing, the indexer returns null
			// and the InnerText read throws.
			var configElement = doc.SelectNodes("/config").Item(0);
			var serverurl = configElement["ServerUrl"].InnerText;
			var paymentGateway = configElement["PaymentGatewayUrl"].InnerText;
			var subscrigerId = configElement["PaymentGatewaySubscriberId"].InnerText;

			// Defaults carry an empty Bluetooth printer name and the Apex3 printer type.
			return new LoginSettings
			{
				ServerUrl = serverurl,
				PaymentGatewayUrl = paymentGateway,
				PaymentGatewaySubscriberId = subscrigerId,
				BluetoothPrinter = "",
				PrinterType = PrinterType.Apex3
			};

		}

		#region Methods

		private void SetupServerUrl()
		{
			var textViewServerUrl = this.FindViewById<EditText>(Resource.Id.txtServerUrl);
			textViewServerUrl.Text = this.settings.ServerUrl;
		}

		#endregion

		[Export("Save")]
		public void Save(View button)
		{
			this.settings.ServerUrl = this.FindViewById<EditText>(Resource.Id.txtServerUrl).Text;
			System.Console.WriteLine("Server URL {0}", this.settings.ServerUrl);

			// The whole settings object is saved, not only the URL.
			this.repository.Save(this.settings);

			this.OnBackPressed();
		}

		public override void OnBackPressed()
		{
			base.OnBackPressed();
			// Called after base.OnBackPressed, so the closing animation replaces the default one
			// for this finish.
			this.OverridePendingTransition(Resource.Animation.server_login_page_close_backward, Resource.Animation.server_login_page_close_forward);
		}

	}
}
