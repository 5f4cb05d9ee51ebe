/*
 * Downloads cumulative farmer weights for the signed-in user's cost centre and stores each record
 * on the device. OnHandleIntent loads the user, takes the ID of the user's cost centre and passes
 * it to MakeRequest together with the login settings and cumulative repositories. MakeRequest
 * builds the nested client from the stored server URL and waits for its list. It then saves every
 * item through the cumulative repository. The nested client sends the ID as a query parameter and
 * converts each returned item to a FarmerCummulative.
 */
using System;
using Garrafen.Core.MasterData.Entities;
using Android.App;
using Android.Content;
using Mobile.Common.Core;
using Solnoto.Core.Repository.Master.UserRepositories;
using Solnoto.Core.ClientApp;
using Garrafen.Core.Login;
using Garrafen.Core.CumulativeMonthlyToDate;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.Common.Net;
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using System.Linq;
using Garrafen.Core.MasterData.Repositories;
using Solnoto.Core.Repository.Master.CostCentreRepositories;

namespace Garrafen.Mobile.Sync.Incoming
{
    [Service(Exported = true)]
    public class CummulativeWeightsSyncService : BaseIntentService<MobileUser>
    {

        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                var userRepository = Resolve<IUserRepository>();
                var user = userRepository.GetById(User.Id, false);

                // This cost centre ID becomes the costCentreApplicationId query value in the
                // nested client.
                Guid purchasingClerkId = user.CostCentre.Id;
                // Both repositories are resolved here and passed in, so MakeRequest can also be
                // called directly with other instances.
                MakeRequest(Resolve<LoginSettingsRepository>(), Resolve<FarmerCummulativeRepository>(),  purchasingClerkId);
                

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            
        }

        public void MakeRequest(LoginSettingsRepository loginrepository, FarmerCummulativeRepository farmerCummulativeRepository,  Guid purchasingClerkId)
        {
            try
            {               
                var loginSettings = loginrepository.GetSettings();

                var report = new MakeCummulativeRequest(loginSettings.ServerUrl);
                // The call returns a task; reading Result below blocks this worker thread until
                // the download has finished.
                var requestResults = report.MakeRequest(purchasingClerkId);
                // An empty list, for example after a false status or no items, saves nothing.
                requestResults.Result?.ForEach(farmerCummulativeRepository.Save);
                
            }
            catch (Exception)
            {

            }
        }

        public class MakeCummulativeRequest : BaseClient
        {
            private readonly string _baseurl;
            private string _urlendpoint = "Cummulative/FamersCummulative";
            
            public MakeCummulativeRequest(string url)
            {
                this._baseurl = url;
            }

            public async Task<List<FarmerCummulative>> MakeRequest(Guid id)
            {
                var result = new List<FarmerCummulative>();
                // The cost centre ID is the only parameter sent.
                var httpParams = new global::Mobile.Common.Net.HttpParams
                {
                    {"costCentreApplicationId", id.ToString()}
                }; 
               
                // The parameter set is appended to the endpoint by string concatenation, and the
                // request goes to that path under the base URL.
                var response = await GetJson<ResponseFarmerCummulativeDataInfo>(_baseurl, _urlendpoint + httpParams);
                
                Console.WriteLine($"url cummulative: {_baseurl}{_urlendpoint}{httpParams}");
                // Only a successful status with at least one item fills the list; otherwise the
                // empty list is returned.
                if (response.Status && response.FarmersCummulative.Any())
                {                      
                    response.FarmersCummulative.ForEach(c =>
                        {
                            // Each item goes through an explicit conversion to the local
                            // FarmerCummulative entity before it is collected.
                            var cummulative = (FarmerCummulative) c;
                            result.Add(cummulative);                         
                            
                        }
                    );                                                     
                }
                return result;
                
            }
        }
    }
}
