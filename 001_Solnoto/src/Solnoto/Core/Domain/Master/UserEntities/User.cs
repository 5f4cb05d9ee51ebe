/*
 * User master entity holding credentials, role, mobile and cost centre. GetMasterDataRef projects
 * it onto a lighter UserRef, and Validate hands off to BasicValidation.
 */
using System;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.UserEntities
{
    /// <summary>
    /// A user who signs in and issues commands.
    /// </summary>
    public class User : MasterEntity<UserRef>
    {
        /// <summary>
        /// Passes Guid.Empty as the base constructor's id argument.
        /// </summary>
        public User()
            : base(Guid.Empty)
        {
        }

        public string Username { get; set; }

        public UserType UserType { get; set; }

        public string Password { get; set; }

        public bool IsNewUser { get; set; }

        public string Mobile { get; set; }

        public int PassChange { get; set; }

        public UserRole UserRoles { get; set; }

        public CostCentreRef CostCentre { get; set; }

        /// <summary>
        /// Only Id, Username and UserType are carried over. Two refs taken from users that differ
        /// in any other field therefore compare equal.
        /// </summary>
        public override UserRef GetMasterDataRef()
        {
            return new UserRef { Id = Id, Username = Username, UserType = UserType };
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.User; }
        }

        public override ValidationResultInfo Validate()
        {
            return this.BasicValidation();
        }
    }
}
