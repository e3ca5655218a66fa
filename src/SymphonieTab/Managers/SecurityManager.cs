/*
 * Handles sign-in, password change, version check and LDAP user lookups against the security
 * service. Sign-in and password change first fetch the server's public key. They then encrypt each
 * credential field with it and send the encrypted fields together with that key in a second call.
 * A successful sign-in copies the result into the static UserManager state that other managers
 * read, such as CompanyId for article selection, and notifies the main view model. A rejected
 * sign-in or an exception disconnects the user instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading.Tasks;
using Accecia.Framework.Crypto;
using Accecia.Framework.Exception.Faults;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.Model.DTO.Security;
using ZALDATIX.ERP.UI.Shared.Configuration;
using ZALDATIX.ERP.UI.Shared.Model;
using ZALDATIX.ERP.UI.Shared.Tools.Service;
using ZALDATIX.ERP.TabletApplication.SecurityServiceReference;
using ZALDATIX.ERP.TabletApplication.ViewModel;

namespace ZALDATIX.ERP.TabletApplication.Managers
{
    /// <summary>
    /// Manager handling operations on the security service.
    /// </summary>
    internal class SecurityManager
    {
        /// <summary>
        /// One wrapper per manager instance, shared by every method below.
        /// </summary>
        private readonly ServiceWrapper<ISecurityService> _securityService;

        public SecurityManager()
        {
            _securityService = new ServiceWrapper<ISecurityService>();
        }

        /// <summary>
        /// The outcome is not returned; callers read it from UserManager (IsConnected) once the
        /// task completes. userName and password default to null, so a call with only sid passes
        /// those nulls on to encryption.
        /// </summary>
        public async Task SignInAsync(string sid, string userName = null, string password = null)
        {
            try
            {
                // The key is fetched again on every sign-in, so the encrypted fields always match
                // the key sent alongside them.
                var publicKey = await _securityService.ExecuteAsync(service => service.GetServerPublicKeyAsync());
                Credentials credentials = CreateCredentials(publicKey, sid, userName, password);
                var signInResult = await _securityService.ExecuteAsync(service => service.SignInAsync(credentials, publicKey));

                // Process the service result
                if (signInResult.Succeeded)
                {
                    SetSignedInUser(signInResult);
                }
                else
                {
                    UserManager.Disconnect();
                    // Only whether a password was given reaches the log, never its value. An empty
                    // or whitespace password is logged as "NULL", anything else as the word
                    // "password".
                    string loggedPassword = string.IsNullOrWhiteSpace(password) ? "NULL" : "password";
                    ViewModelLocator.Log.Warn($"Authentication failed for user ({signInResult.FailReason}) : \nUserName: {userName}\nPassword: {loggedPassword}");
                }
            }
            catch (System.Exception ex)
            {
                // The exception path also disconnects, so a failed key fetch leaves the user
                // signed out just like a rejected login.
                UserManager.Disconnect();
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
        }

        /// <summary>
        /// Returns the service's answer, or false on any exception, so the caller cannot tell a
        /// refusal from a failed call.
        /// </summary>
        internal async Task<bool> UpdatePasswordAsync(int userId, string password)
        {
            try
            {
                var publicKey = await _securityService.ExecuteAsync(service => service.GetServerPublicKeyAsync());

                // The sid and user name are sent as encrypted empty strings; the user is
                // identified by userId and only the password carries data.
                Credentials credentials = CreateCredentials(publicKey, string.Empty, string.Empty, password);
                return await _securityService.ExecuteAsync(service => service.UpdatePasswordAsync(userId, credentials, publicKey));
            }
            catch (System.Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return false;
        }

        /// <summary>
        /// There is no try/catch, so exceptions reach the caller. The request sends the executing
        /// assembly's name and version.
        /// </summary>
        internal async Task<string> IsUpToDateAsync()
        {
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            return await _securityService.ExecuteAsync(service => service.IsUpToDateAsync(assemblyName.Name, assemblyName.Version));
        }

        /// <summary>
        /// Each field is encrypted separately with the same server key.
        /// </summary>
        private Credentials CreateCredentials(string publicServerKey, string sid, string userName, string password)
        {
            return new Credentials
            {
                SID = RSAEncryption.Encrypt(publicServerKey, sid),
                UserName = RSAEncryption.Encrypt(publicServerKey, userName),
                Password = RSAEncryption.Encrypt(publicServerKey, password)
            };
        }

        internal void SetSignedInUser(SignInResult signInResult)
        {
            // This guard allows the method to be called directly with any result; an unsuccessful
            // result changes no state.
            if (!signInResult.Succeeded)
                return;

            UserManager.IsConnected = true;
            UserManager.UserId = signInResult.UserId;
            UserManager.WorkerId = signInResult.WorkerId;
            // A null WorkerCompanyId becomes -1, and Article_SelectAsync then sends that -1 as the
            // company filter.
            UserManager.CompanyId = signInResult.WorkerCompanyId.GetValueOrDefault(-1);
            UserManager.FirstName = signInResult.FirstName;
            UserManager.LastName = signInResult.LastName;
            UserManager.UserGroupId = signInResult.UserGroupId;
            UserManager.UserGroupName = signInResult.UserGroupName;
            UserManager.Rights = signInResult.ApplicationRights;

            // The locator is taken from the application resources under the key "Locator". Raising
            // IsConnected on Main lets views bound to it refresh.
            var locator = (ViewModelLocator)System.Windows.Application.Current.Resources["Locator"];
            locator.Main.RaisePropertyChanged("IsConnected");
        }

        #region LDAP

        public async Task<ICollection<BLDAPUserEntry>> GetLdapUsersAsync(string filter)
        {
            try
            {
                var dtoResult = await _securityService.ExecuteAsync(service => service.GetLDAPUsersAsync(filter));
                // A null result is turned into an empty array, so callers get an empty list here;
                // null only comes from the general catch.
                if (dtoResult == null)
                    dtoResult = Array.Empty<LDAPUserEntry>();

                var userEntryList = new List<BLDAPUserEntry>();
                foreach (var ldapUserEntry in dtoResult)
                {
                    userEntryList.Add(AutoMapperConfiguration.Mapper.Map<BLDAPUserEntry>(ldapUserEntry));
                }

                return userEntryList;
            }
            catch (FaultException<BusinessFault>)
            {
                // Business faults are rethrown untouched so the caller can handle them; any other
                // exception is logged and gives null.
                throw;
            }
            catch (System.Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                return null;
            }
        }

        public async Task<ICollection<AttachedLDAPUser>> GetAttachedLdapUsers()
        {
            try
            {
                var dtoResult = await _securityService.ExecuteAsync(service => service.GetAttachedLDAPUsersAsync());
                // The result is copied into an array; a null result stays null.
                return dtoResult?.ToArray();
            }
            catch (FaultException<BusinessFault>)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            // Reached only after a non-business exception has been logged.
            return null;
        }

        #endregion
    }
}
