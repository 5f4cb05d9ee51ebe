/*
 * Logs a purchasing clerk in by calling the server's login endpoint with the username, the
 * password and a fixed purchasing-clerk user type, and then builds a MobileUser from the returned
 * cost centre. The server URL is read from the stored login settings on every call. Any exception
 * from the request becomes a response with an "Invalid username or password" message. Any response
 * whose ErrorInfo is not exactly "Success" is returned as a failed result carrying that text.
 */
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Solnoto.Core.ClientApp.CommandResults;
using Mobile.Common.Net;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Mobile.Common.Util;

namespace Garrafen.Mobile.Login
{
    public class LoginClient : global::Mobile.Common.Net.BaseClient, ILoginClient
    {
        public const string LoginEndpoint = "login";
        public const string SuccessfulResponse = "Success";
        private readonly LoginSettingsRepository loginSettingsRepository;
     

        public LoginClient(LoginSettingsRepository loginSettingsRepository)
        {
            this.loginSettingsRepository = loginSettingsRepository;
           
        }

        public async Task<Result<MobileUser>> Login(string username, string password)
        {

            var settings = loginSettingsRepository.GetSettings();
            var cResponse = await GetCostCentreId(username, password, settings.ServerUrl);

            if (cResponse.ErrorInfo != SuccessfulResponse)
            {
                return Result<MobileUser>.Failure(cResponse.ErrorInfo);
            }
        
            // On success the user keeps the password as entered, is flagged as new and always gets
            // the purchasing clerk type, which matches the user type sent in the request.
            var u = new MobileUser
            {
                Username = username,
                Password = password,
                CostCentreId = cResponse.CostCentre.Id,
                IsNewUser = true,
                UserType = Solnoto.Core.Domain.Master.UserEntities.UserType.PurchasingClerk
           };

            return Result<MobileUser>.Success(u);
        }


        private async Task<CostCentreLoginResponse> GetCostCentreId(string username, string password, string baseAddress)
        {
            var api = new HttpParams
                          {
                              {"Username", username},
                              {"Password", password},
                              {"usertype", "PurchasingClerk"}
                          };

            try
            {
                    return await base.GetJson<CostCentreLoginResponse>(baseAddress, LoginEndpoint + api);
            }
            catch (Exception)
            {
                return new CostCentreLoginResponse{ CostCentre = null, ErrorInfo = "Invalid username or password"};
            }
        }
    }
}
