/*
 * Adapts the shared IUserRepository contract to locally stored MobileUser rows by casting each
 * incoming User down to MobileUser and handing it to MobileBaseRepository, and by casting results
 * back up to User. Direct table and SQL reads go through the same Database the base class
 * receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Repository.Master.UserRepositories;

namespace Garrafen.Core.Login
{
    public partial class UserRepository : MobileBaseRepository<MobileUser>, IUserRepository
    {
        private readonly Database _database;

        public UserRepository(Database database) : base(database)
        {
            _database = database;
        }

        /// <summary>
        /// A call with no arguments binds to this overload, which reads the whole table without any
        /// active filter, rather than to the GetAll(bool) below.
        /// </summary>
        public IEnumerable<MobileUser> GetAll()
        {
            return _database.Table<MobileUser>().ToList();
        }

        public Guid Save(User entity, bool? isSync = null)
        {
            // Any User that is not actually a MobileUser throws an InvalidCastException here, and
            // the same holds for the other write methods.
            var user = (MobileUser)entity;
            return base.Save(user);
        }

        public void SetInactive(User entity)
        {
            var user = (MobileUser)entity;
            base.SetInactive(user);
        }

        public void SetActive(User entity)
        {
           var user = (MobileUser)entity;
           base.SetActive(user);
        }

        public void SetAsDeleted(User entity)
        {
            var user = (MobileUser)entity;
            base.SetAsDeleted(user);
        }

        public new User GetById(Guid Id, bool includeDeactivated = false)
        {
            return (User)base.GetById(Id, includeDeactivated);
        }

        public new IEnumerable<User> GetAll(bool includeDeactivated = false)
        {
            return base.GetAll(includeDeactivated).Select(c => (User)c);
        }

        public User GetUser(string username)
        {
            var user = _database.FindWithQuery<MobileUser>("Select * from MobileUser where username =?", username);
            return user;
        }
    }
}
