/*
 * Holds the signed-in user's session as process-wide static state that other managers read when
 * building service requests; Disconnect clears it.
 */
using ZALDATIX.ERP.Model.Enum;

namespace ZALDATIX.ERP.TabletApplication.Managers
{
    internal static class UserManager
    {
        public static bool IsConnected { get; set; }
        public static int? UserId { get; set; }
        public static int? WorkerId { get; set; }
        public static int CompanyId { get; set; }
        public static string FirstName { get; set; }
        public static string LastName { get; set; }
        public static int? UserGroupId { get; set; }
        public static string UserGroupName { get; set; }
        public static ApplicationRights Rights { get; set; }
        /// <summary>
        /// Has no conditions: it returns true in every case.
        /// </summary>
        public static bool CanDisconnect()
        {
            return true;
        }
        /// <summary>
        /// Clears identity, group and rights but leaves CompanyId unchanged, so later requests
        /// still carry the previous company.
        /// </summary>
        public static void Disconnect()
        {
            IsConnected = false;
            UserId = null;
            WorkerId = null;
            FirstName = null;
            LastName = null;
            UserGroupId = null;
            UserGroupName = null;
            Rights = ApplicationRights.None;
        }
    }
}
