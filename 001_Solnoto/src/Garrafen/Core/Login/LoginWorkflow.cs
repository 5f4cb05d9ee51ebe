using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Mobile.Login;
using Mobile.Common.Util;

namespace Garrafen.Core.Login
{
    /// <summary>
    /// Signs a clerk in: one known on this handheld by the password hash kept here, a new one by
    /// the back end, whose user then arrives with the master data.
    /// </summary>
    public class LoginWorkflow
    {
        private readonly ILoginRepository _loginRepository;
        private readonly ILoginClient _loginClient;

        public LoginWorkflow(ILoginRepository loginRepository, ILoginClient loginClient)
        {
            _loginRepository = loginRepository;
            _loginClient = loginClient;
        }

        public async Task<Result<MobileUser>> Login(string username, string password)
        {
            var passwordHash = Hash(password);
            var user = _loginRepository.FindUser(username);
            if (user == null)
                return await _loginClient.Login(username, passwordHash);
            if (user.Password != passwordHash)
                return Result<MobileUser>.Failure("Invalid username or password");
            _loginRepository.SetLastUser(username, user.CostCentreId.ToString());
            return Result<MobileUser>.Success(user);
        }

        /// <summary>
        /// The form in which passwords are kept and sent: SHA-256 of the UTF-8 text, in Base64.
        /// </summary>
        public static string Hash(string password)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
        }
    }
}
