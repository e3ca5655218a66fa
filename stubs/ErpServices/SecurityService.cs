// Stand-in for the ERP server: signs users in with the credentials that the client encrypts with its public key.
using System;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using Accecia.Framework.Crypto;
using ZALDATIX.ERP.Model.DTO.Security;

namespace ErpServices
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SecurityService : ISecurityService
    {
        private readonly Data _data;
        private readonly string _publicKey;
        private readonly string _privateKey;

        public SecurityService(Data data)
        {
            _data = data;
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                _publicKey = rsa.ToXmlString(false);
                _privateKey = rsa.ToXmlString(true);
            }
        }

        public string Ping() => "SecurityService " + DateTime.Now.ToString("O");

        public string GetServerPublicKey() => _publicKey;

        /// <summary>
        /// Signs in by Windows SID when one is given and known, else by user name and password.
        /// </summary>
        public SignInResult SignIn(Credentials credentials, string authenticationPublicKey)
        {
            var sid = RSAEncryption.Decrypt(_privateKey, credentials?.SID);
            var userName = RSAEncryption.Decrypt(_privateKey, credentials?.UserName);
            var password = RSAEncryption.Decrypt(_privateKey, credentials?.Password);

            lock (_data)
            {
                var user = string.IsNullOrEmpty(sid) ? null : _data.Users.FirstOrDefault(u => u.Sid == sid);
                if (user == null && !string.IsNullOrEmpty(userName))
                    user = _data.Users.FirstOrDefault(u => string.Equals(u.UserName, userName, StringComparison.OrdinalIgnoreCase) && u.Password == password);
                if (user == null)
                    return new SignInResult { Succeeded = false, FailReason = string.IsNullOrEmpty(userName) ? "Unknown SID" : "Wrong user name or password" };

                var worker = _data.Workers.First(w => w.Id == user.WorkerId);
                return new SignInResult
                {
                    Succeeded = true,
                    UserId = user.Id,
                    WorkerId = worker.Id,
                    WorkerCompanyId = worker.CompanyId,
                    FirstName = worker.FirstName,
                    LastName = worker.LastName,
                    UserGroupId = user.GroupId,
                    UserGroupName = user.GroupName,
                    ApplicationRights = user.Rights
                };
            }
        }

        /// <summary>
        /// Null when the client is not older than the latest version, else the address of the update.
        /// </summary>
        public string IsUpToDate(string exeName, Version clientVersion)
        {
            var latest = Version.Parse(ConfigurationManager.AppSettings["LatestVersion"]);
            return clientVersion != null && clientVersion >= latest ? null : ConfigurationManager.AppSettings["UpdateFileAddress"];
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class FileService : IFileService
    {
        public string Ping() => "FileService " + DateTime.Now.ToString("O");
    }
}
