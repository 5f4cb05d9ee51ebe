using System;

namespace Solnoto.Core.MasterDataDTO.DataContracts
{
    /// <summary>
    /// A change to a user sent to the back end, such as a new password hash.
    /// </summary>
    public class UserItem
    {
        public Guid MasterId { get; set; }

        public string Password { get; set; }

        public int PasswordChanged { get; set; }
    }
}
