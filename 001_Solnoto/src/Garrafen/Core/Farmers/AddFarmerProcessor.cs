/*
 * Posts a farmer as JSON to the farmer-add endpoint on the server URL taken from login settings,
 * then blocks until the reply arrives. It turns the server's ResponseBool into a success or
 * failure Result, and any exception raised inside the request becomes a fixed failure instead.
 */
using System;
using System.Net.Http;
using Garrafen.Core.Login;
using Solnoto.Core.ClientApp.CommandResults;
using Mobile.Common.Util;
using Newtonsoft.Json;
using ModernHttpClient;
using Mobile.Common.Net;
using Solnoto.Core.Domain.Master.SupplierEntities;

namespace Garrafen.Core.Farmers
{
    public class AddFarmerProcessor : global::Mobile.Common.Net.BaseClient
    {

        public Result<ResponseBool> Process(Farmer farmer, LoginSettingsRepository loginSettingsRepository)
        {

            var relativeAndroidPath = "distributorservices/farmeradd";

            // This is read before the try block, so an exception from loading settings reaches the
            // caller rather than becoming a failure Result.
            var serverUrl = loginSettingsRepository.GetSettings().ServerUrl;
            
            try
            {
               
                using (var http = new HttpClient())
                {
                    var timeout = Timeouts.AlterMAsteDataTimeOut();
                    http.Timeout = timeout;
                    // The relative path is resolved against this base as a URI, so a base without
                    // a trailing slash has its last segment replaced rather than extended.
                    http.BaseAddress = new Uri(serverUrl);
                    var body = CreateJsonContent(farmer);
                    Console.WriteLine("Content to send: " + body);
                    var resultAndroid = http.PostAsync(relativeAndroidPath, body);
                    var resultdata = resultAndroid.Result.Content;
                    var stringContent = resultdata.ReadAsStringAsync().Result;
                    Console.WriteLine("REPLYIS: " + stringContent);
                    var response = JsonConvert.DeserializeObject<ResponseBool>(stringContent);
                    // This returns Failure only when the server reports an error.
                    if (response.Success)
                        return Result<ResponseBool>.Success(response);
                    return Result<ResponseBool>.Failure(response, response.ErrorInfo);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return Result<ResponseBool>.Failure(new ResponseBool { Success = false, ErrorInfo = "Error" }, "Adding Farmer Failed");
            }
        }


    }
}
