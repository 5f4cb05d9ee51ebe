/*
 * Sends a password change for a user to the server and turns the reply into a Result. Process
 * builds a UserItem and posts it as JSON to the userUpdate path under the server URL held in login
 * settings. It then blocks for the reply and decides success from the Success flag in the
 * deserialised body.
 */
using System.Net.Http;
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.MasterDataDTO.DataContracts;
using Mobile.Common.Net;
using Mobile.Common.Util;
using Garrafen.Mobile.Login;
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Newtonsoft.Json;
using System;
namespace Garrafen.Mobile.Core.Settings
{
    public class ChangePasswordProcessor : BaseClient
    {
        public Result<ResponseBool> Process(MobileUser user, string newPasswordHash, LoginSettingsRepository loginSettingsRepository)
        {
            var dto = CreateChangePassDto(user, newPasswordHash);


            const string path = "distributorservices/userUpdate";
            var serverUrl = loginSettingsRepository.GetSettings().ServerUrl;

            try
            {
                using (var client = new HttpClient())
                {
                    client.Timeout = Timeouts.DefaultHttpTimeout();
                    client.BaseAddress = new Uri(serverUrl);
                    // Reading Result waits synchronously for the request. The HTTP status code is
                    // not checked, so only the response body decides the outcome.
                    var responseMessage = client.PostAsync(path, CreateJsonContent(dto));
                    var content = responseMessage.Result.Content;
                    var responseContent = content.ReadAsStringAsync().Result;
                    Console.WriteLine("REPLYIS: " + responseContent);
                    var deserializeObject = JsonConvert.DeserializeObject<ResponseBool>(responseContent);
                    if (deserializeObject.Success)
                        return Result<ResponseBool>.Success(deserializeObject);
                    return Result<ResponseBool>.Failure(deserializeObject, deserializeObject.ErrorInfo);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return Result<ResponseBool>.Failure(new ResponseBool { Success = false, ErrorInfo = "Error" },"Change password Failed");
            }
        }


        private UserItem CreateChangePassDto(MobileUser user, string newpassword)
        {
            var item = new UserItem
            {
                MasterId = user.Id,
                Password = LoginWorkflow.Hash(newpassword),
                PasswordChanged = 1,
            };
             return item;
        }

    }
}
