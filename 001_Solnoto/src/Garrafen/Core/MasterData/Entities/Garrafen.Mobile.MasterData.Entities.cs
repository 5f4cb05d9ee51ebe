/*
 * Converts mobile master-data records to and from the Solnoto domain master entities through pairs
 * of implicit operators, so assigning one type to the other runs the conversion. The mobile
 * records flatten nested domain references, such as the parent cost centre, region, user and
 * route, into scalar Id, name and type fields. Collection members are stored as JSON strings
 * through Newtonsoft.Json: hub contacts and clerk routes. MobileStore keeps its contact list as a
 * list instead. Status and created and updated dates move between the mobile base properties and
 * the domain's underscore-prefixed fields. The domain-to-mobile operators dereference nested
 * references without null checks, so a null there throws; the one exception is a purchasing
 * clerk's User, which falls back to empty values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Newtonsoft.Json;

namespace Garrafen.Core.MasterData.Entities
{
    /// <summary>
    /// Flat hub record for mobile storage: Contact holds the domain contact list as a JSON string,
    /// and the parent cost centre and region are split into separate Id, name and type properties.
    /// </summary>
    public class MobileHub : MobileEntity
    {
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public string VatRegistrationNo { get; set; }
        public string Name { get; set; }
        public string Contact { get; set; }
        public string CostCentreCode { get; set; }
        public string ParentCostCentreName { get; set; }
        public CostCentreType CostCentreType { get; set; }
        public CostCentreType ParentCostCentreType { get; set; }
        public Guid ParentCostCentreId { get; set; }
        public string RegionName { get; set; }
        public Guid RegionId { get; set; }
        /// <summary>
        /// Copied unchanged in both directions; nothing in these conversions derives or checks it.
        /// </summary>
        public string LocalSyncUrl { get; set; }


        /// <summary>
        /// Rebuilds a domain Hub by deserializing Contact from JSON and creating new
        /// ParentCostCentre and Region reference objects from the flat fields, so both are always
        /// set on the result. The domain CostCentreCode takes the Name value, and
        /// ParentCostCentreId is written both to the reference and to the Hub's own property.
        /// </summary>
        public static implicit operator Hub(MobileHub mobileHub)
        {
            return new Hub
            {
                Id = mobileHub.Id,
                Name = mobileHub.Name,
                Contact = JsonConvert.DeserializeObject<List<Contact>>(mobileHub.Contact),
                CostCentreCode = mobileHub.Name,
                CostCentreType = mobileHub.CostCentreType,
                ParentCostCentre = new CostCentreRef { Id = mobileHub.ParentCostCentreId, CostCentreType = mobileHub.ParentCostCentreType, CostCentreName = mobileHub.ParentCostCentreName },
                ParentCostCentreId = mobileHub.ParentCostCentreId,
                _DateCreated = mobileHub.DateCreated,
                _DateLastUpdated = mobileHub.DateLastUpdated,
                _Status = mobileHub.Status,
                Latitude = mobileHub.Latitude,
                Longitude = mobileHub.Longitude,
                VatRegistrationNo = mobileHub.VatRegistrationNo,
                Region =new RegionRef()
                {
                    Id = mobileHub.RegionId,
                    Name = mobileHub.RegionName
                },
                LocalSyncUrl = mobileHub.LocalSyncUrl
            };
        }

        /// <summary>
        /// Serializes the contact list to JSON; a null list becomes the text "null". The parent's
        /// name and type are read from hub.ParentCostCentre, but its Id comes from
        /// hub.ParentCostCentreId. hub.Region and hub.ParentCostCentre must both be non-null.
        /// </summary>
        public static implicit operator MobileHub(Hub hub)
        {
            return new MobileHub
            {
                Id = hub.Id,
                Name = hub.Name,
                Contact = JsonConvert.SerializeObject(hub.Contact),
                CostCentreCode = hub.Name,
                CostCentreType = hub.CostCentreType,
                ParentCostCentreId = hub.ParentCostCentreId,
                DateCreated = hub._DateCreated,
                DateLastUpdated = hub._DateLastUpdated,
                Status = hub._Status,
                Latitude = hub.Latitude,
                Longitude = hub.Longitude,
                VatRegistrationNo = hub.VatRegistrationNo,
                ParentCostCentreName = hub.ParentCostCentre.CostCentreName,
                ParentCostCentreType = hub.ParentCostCentre.CostCentreType,
                RegionId = hub.Region.Id,
                RegionName = hub.Region.Name,
                LocalSyncUrl  = hub.LocalSyncUrl
            };
        }
    }

    /// <summary>
    /// Flat purchasing-clerk record: Routes holds the clerk's PurchasingClerkRoute list as a JSON
    /// array, and the user and parent cost centre are reduced to Id and name fields.
    /// </summary>
    public class MobilePurchasingClerk : MobileEntity
    {
        public string Name { get; set; }
        public Guid UserId { get; set; }
        public string UserName { get; set; }
        public string CostCentreCode { get; set; }
        public CostCentreType CostCentreType { get; set; }
        public string Routes { get; set; }
        public Guid ParentCostCentreId { get; set; }
        public string ParentCostCentreName { get; set; }

        /// <summary>
        /// The user reference is always typed PurchasingClerk, and the parent is always built as a
        /// Hub with MasterDataCollective.Hub, whatever was stored. Routes are deserialized from the
        /// Routes JSON.
        /// </summary>
        public static implicit operator PurchasingClerk(MobilePurchasingClerk purchasingClerk)
        {
            PurchasingClerk returnPurchasingClerk = new PurchasingClerk();

            // If any step throws, for example on malformed route JSON, the exception does not
            // propagate. Its stack trace goes to the console, and the empty PurchasingClerk
            // created above is returned.
            try
            {
                returnPurchasingClerk = new PurchasingClerk
                {
                    Id = purchasingClerk.Id,
                    Name = purchasingClerk.Name,
                    CostCentreCode = purchasingClerk.CostCentreCode,
                    CostCentreType = purchasingClerk.CostCentreType,
                    User = new UserRef(purchasingClerk.UserId, purchasingClerk.UserName, UserType.PurchasingClerk),
                    ParentCostCentre = new CostCentreRef(purchasingClerk.ParentCostCentreId, purchasingClerk.ParentCostCentreName, CostCentreType.Hub, MasterDataCollective.Hub),
                    PurchasingClerkRoutes =
                        JsonConvert.DeserializeObject<List<PurchasingClerkRoute>>(purchasingClerk.Routes),
                    _DateCreated = purchasingClerk.DateCreated,
                    _DateLastUpdated = purchasingClerk.DateLastUpdated,
                    _Status = purchasingClerk.Status
                };
                
            }

            #region catch any exception

            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            #endregion

            return returnPurchasingClerk;
        }

        public static implicit operator MobilePurchasingClerk(PurchasingClerk clerk)
        {
            // When the first route has a clerk reference with a non-empty Id, that Id becomes the
            // mobile record's Id. For example, if the first route's PurchasingClerkRef.Id is G,
            // the result Id is G; with no routes, or an empty Id there, the result keeps clerk.Id.
            // PurchasingClerkRoutes itself must be non-null for FirstOrDefault.
            var firstPurchasingClerkRoute = clerk.PurchasingClerkRoutes.FirstOrDefault();

            var purchasingClerkRouteId = Guid.Empty;

            if (firstPurchasingClerkRoute != null)
            {
                purchasingClerkRouteId = firstPurchasingClerkRoute.PurchasingClerkRef.Id;;
            }
            
            // A null User gives Guid.Empty and an empty user name. The whole route list is
            // serialized, so converting back restores every route. ParentCostCentre must be
            // non-null.
            return new MobilePurchasingClerk
            {
                Id = purchasingClerkRouteId == Guid.Empty ? clerk.Id : purchasingClerkRouteId,
                Name = clerk.Name,
                CostCentreType = clerk.CostCentreType,
                CostCentreCode = clerk.CostCentreCode,
                UserId = clerk.User?.Id ?? Guid.Empty,
                UserName = clerk.User?.Username ?? string.Empty,
                ParentCostCentreId = clerk.ParentCostCentre.Id,
                ParentCostCentreName = clerk.ParentCostCentre.CostCentreName,
                Routes = JsonConvert.SerializeObject(clerk.PurchasingClerkRoutes),
                Status = clerk._Status,
                DateLastUpdated = clerk._DateLastUpdated,
                DateCreated = clerk._DateCreated
            };
        }
    }

    /// <summary>
    /// Flat link between a purchasing clerk and a route; the clerk's name is read from the
    /// reference's CostCentreName.
    /// </summary>
    public class MobilePurchasingClerkRoute : MobileEntity
    {
        public Guid RouteId { get; set; }
        public string RouteName { get; set; }
        public Guid PurchasingClerkId { get; set; }
        public string PurchasingClerkName { get; set; }

        public static implicit operator MobilePurchasingClerkRoute(PurchasingClerkRoute clerkRoute)
        {
            return new MobilePurchasingClerkRoute
            {
                PurchasingClerkId = clerkRoute.PurchasingClerkRef.Id,
                PurchasingClerkName = clerkRoute.PurchasingClerkRef.CostCentreName,
                RouteId = clerkRoute.Route.Id,
                RouteName = clerkRoute.Route.Name,
                Id = clerkRoute.Id
            };
        }

        /// <summary>
        /// The rebuilt route and clerk references carry only Id and name, and the clerk reference's
        /// cost centre type is not set here. Neither operator copies dates or status.
        /// </summary>
        public static implicit operator PurchasingClerkRoute(MobilePurchasingClerkRoute mobilePurchasingClerkRoute)
        {
            return new PurchasingClerkRoute
            {
                Id = mobilePurchasingClerkRoute.Id,
                Route = new RouteRef(){Id = mobilePurchasingClerkRoute.RouteId, Name = mobilePurchasingClerkRoute.RouteName},
                PurchasingClerkRef = new CostCentreRef(){Id = mobilePurchasingClerkRoute.PurchasingClerkId, CostCentreName = mobilePurchasingClerkRoute.PurchasingClerkName}
            };
        }
    }

    /// <summary>
    /// Same flattening as MobileHub, with no region or sync URL. Contact stays a
    /// List&lt;Contact&gt; and is assigned directly rather than through JSON.
    /// </summary>
    public class MobileStore : MobileEntity
    {
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public string VatRegistrationNo { get; set; }
        public string Name { get; set; }
        public List<Contact> Contact { get; set; }
        public string CostCentreCode { get; set; }
        public string ParentCostCentreName { get; set; }
        public CostCentreType CostCentreType { get; set; }
        public CostCentreType ParentCostCentreType { get; set; }
        public Guid ParentCostCentreId { get; set; }

        /// <summary>
        /// ParentCostCentre is recreated from the flat parent fields, and CostCentreCode takes the
        /// Name value.
        /// </summary>
        public static implicit operator Store(MobileStore mobileStore)
        {
            return new Store
            {
                Id = mobileStore.Id,
                Name = mobileStore.Name,
                Contact = mobileStore.Contact,
                CostCentreCode = mobileStore.Name,
                CostCentreType = mobileStore.CostCentreType,
                ParentCostCentre = new CostCentreRef { Id = mobileStore.ParentCostCentreId, CostCentreType = mobileStore.ParentCostCentreType, CostCentreName = mobileStore.ParentCostCentreName },
                ParentCostCentreId = mobileStore.ParentCostCentreId,
                _DateCreated = mobileStore.DateCreated,
                _DateLastUpdated = mobileStore.DateLastUpdated,
                _Status = mobileStore.Status,
                Latitude = mobileStore.Latitude,
                Longitude = mobileStore.Longitude,
                VatRegistrationNo = mobileStore.VatRegistrationNo
            };
        }

        /// <summary>
        /// Parent name and type come from store.ParentCostCentre, which must be non-null; the
        /// parent Id comes from store.ParentCostCentreId.
        /// </summary>
        public static implicit operator MobileStore(Store store)
        {
            return new MobileStore
            {
                Id = store.Id,
                Name = store.Name,
                Contact = store.Contact,
                CostCentreCode = store.Name,
                CostCentreType = store.CostCentreType,
                ParentCostCentreId = store.ParentCostCentreId,
                DateCreated = store._DateCreated,
                DateLastUpdated = store._DateLastUpdated,
                Status = store._Status,
                Latitude = store.Latitude,
                Longitude = store.Longitude,
                VatRegistrationNo = store.VatRegistrationNo,
                ParentCostCentreName = store.ParentCostCentre.CostCentreName,
                ParentCostCentreType = store.ParentCostCentre.CostCentreType
            };
        }
    }

    /// <summary>
    /// Flat transporter record with vehicle registration and description; the parent cost centre is
    /// split into Id, name and type.
    /// </summary>
    public class MobileTransporter : MobileEntity
    {
        public string VehicleRegistrationNo { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string CostCentreCode { get; set; }
        public string ParentCostCentreName { get; set; }
        public CostCentreType CostCentreType { get; set; }
        public CostCentreType ParentCostCentreType { get; set; }
        public Guid ParentCostCentreId { get; set; }

        /// <summary>
        /// The domain Transporter is named in full; ParentCostCentre is rebuilt from the flat
        /// fields, and CostCentreCode takes Name.
        /// </summary>
        public static implicit operator Solnoto.Core.Core.Domain.Master.CostCentreEntities.Transporter(MobileTransporter mobileTransporter)
        {
            return new Solnoto.Core.Core.Domain.Master.CostCentreEntities.Transporter
            {
                Id = mobileTransporter.Id,
                Name = mobileTransporter.Name,
                Description = mobileTransporter.Description,
                CostCentreCode = mobileTransporter.Name,
                CostCentreType = mobileTransporter.CostCentreType,
                ParentCostCentre = new CostCentreRef { Id = mobileTransporter.ParentCostCentreId, CostCentreType = mobileTransporter.ParentCostCentreType, CostCentreName = mobileTransporter.ParentCostCentreName },
                ParentCostCentreId = mobileTransporter.ParentCostCentreId,
                VehicleRegistrationNo = mobileTransporter.VehicleRegistrationNo,
                _DateCreated = mobileTransporter.DateCreated,
                _DateLastUpdated = mobileTransporter.DateLastUpdated,
                _Status = mobileTransporter.Status
            };
        }

        /// <summary>
        /// The parent type and name are read from transporter.ParentCostCentre, which must be
        /// non-null, while the Id comes from ParentCostCentreId.
        /// </summary>
        public static implicit operator MobileTransporter(Solnoto.Core.Core.Domain.Master.CostCentreEntities.Transporter transporter)
        {
            return new MobileTransporter
            {
                Id = transporter.Id,
                Name = transporter.Name,
                Description = transporter.Description,
                CostCentreCode = transporter.Name,
                CostCentreType = transporter.CostCentreType,
                ParentCostCentreType = transporter.ParentCostCentre.CostCentreType,
                ParentCostCentreId = transporter.ParentCostCentreId,
                VehicleRegistrationNo = transporter.VehicleRegistrationNo,
                DateCreated = transporter._DateCreated,
                DateLastUpdated = transporter._DateLastUpdated,
                Status = transporter._Status,
                ParentCostCentreName = transporter.ParentCostCentre.CostCentreName
            };
        }
    }

    /// <summary>
    /// Mobile user record; the Required attributes supply messages for DataAnnotations validation
    /// of the listed properties.
    /// </summary>
    public class MobileUser : MobileEntity
    {
        [Required(ErrorMessage = "Username is required")]
        public string Username { get; set; }

        [Required(ErrorMessage = "Cost Center is required")]
        public Guid CostCentreId { get; set; }

        [Required(ErrorMessage = "Password is required")]
        public string Password { get; set; }

        public int PassChange { get; set; }

        [Required(ErrorMessage = "User type is required")]
        public UserType UserType { get; set; }

        public UserRole UserRoles { get; set; }

        [Required(ErrorMessage = "User mobile phone number is required")]
        public string Mobile { get; set; }

        /// <summary>
        /// Read-only with no setter: it always reports MasterDataCollective.User.
        /// </summary>
        public MasterDataCollective MasterDataType {
            get
            {
                return MasterDataCollective.User;
            }
        }

        /// <summary>
        /// Only code in the same assembly can set this, including the conversion from User below.
        /// </summary>
        public bool IsNewUser { get; internal set; }

        public CostCentreType CostCentreType { get; set; }
        public string CostCentreName { get; set; }

        /// <summary>
        /// The cost centre reference is built from the stored Id, name and type and tagged with
        /// MasterDataCollective.User. The password and roles pass through unchanged.
        /// </summary>
        public static implicit operator User(MobileUser mobileUser)
        {
            return new User
            {
                Id = mobileUser.Id,
                Username = mobileUser.Username,
                Password = mobileUser.Password,
                IsNewUser = mobileUser.IsNewUser,
                _Status = mobileUser.Status,
                _DateLastUpdated = mobileUser.DateLastUpdated,
                _DateCreated = mobileUser.DateCreated,
                UserType = mobileUser.UserType,
                Mobile = mobileUser.Mobile,
                PassChange = mobileUser.PassChange,
                UserRoles = mobileUser.UserRoles,
                CostCentre = new CostCentreRef(mobileUser.CostCentreId, mobileUser.CostCentreName, mobileUser.CostCentreType, MasterDataCollective.User)
            };
        }

        /// <summary>
        /// Reads Id, name and type from user.CostCentre, so that reference must be non-null.
        /// </summary>
        public static implicit operator MobileUser(User user)
        {
            return new MobileUser
            {
                Id = user.Id,
                Username = user.Username,
                Password = user.Password,
                IsNewUser = user.IsNewUser,
                Status = user._Status,
                DateLastUpdated = user._DateLastUpdated,
                DateCreated = user._DateCreated,
                UserType = user.UserType,
                Mobile = user.Mobile,
                PassChange = user.PassChange,
                UserRoles = user.UserRoles,
                CostCentreId = user.CostCentre.Id,
                CostCentreName = user.CostCentre.CostCentreName,
                CostCentreType = user.CostCentre.CostCentreType
            };
        }
    }
}
