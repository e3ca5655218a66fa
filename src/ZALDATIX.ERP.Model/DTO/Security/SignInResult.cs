/*
 * Result of a sign-in: whether it succeeded, the reason when it did not, and the signed-in user's
 * ids, worker company, names, group and rights.
 */
using ZALDATIX.ERP.Model.Enum;

namespace ZALDATIX.ERP.Model.DTO.Security
{
    public class SignInResult
    {
        public bool Succeeded { get; set; }
        public string FailReason { get; set; }
        public int? UserId { get; set; }
        public int? WorkerId { get; set; }
        public int? WorkerCompanyId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int? UserGroupId { get; set; }
        public string UserGroupName { get; set; }
        public ApplicationRights ApplicationRights { get; set; }
    }
}
