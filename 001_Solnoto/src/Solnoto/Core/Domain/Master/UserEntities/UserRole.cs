/*
 * Roles are powers of two so they can combine; RoleViewMasterData | RoleAddMasterData equals 6.
 */
namespace Solnoto.Core.Domain.Master.UserEntities
{
    using System;

    [Flags]
    public enum UserRole
    {
        Administrator = 1,
        RoleViewMasterData = 2,
        RoleAddMasterData = 4,
        RoleModifyMasterData = 8
    }
}
