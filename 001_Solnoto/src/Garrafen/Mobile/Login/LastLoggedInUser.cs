/*
 * Plain data holder for a user name, a cost-centre application id and a cost-centre Guid.
 */
namespace Garrafen.Mobile.Login
{
	using System;

	public class LastLoggedInUser
	{
		#region Public Properties

		public string Username { get; set; }

		public string CostCentreApplicationId { get; set; }

		public Guid CostCentre { get; set; }

		#endregion
	}
}
