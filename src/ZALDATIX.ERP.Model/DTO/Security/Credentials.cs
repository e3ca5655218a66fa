namespace ZALDATIX.ERP.Model.DTO.Security
{
    /// <summary>
    /// Credentials, each value encrypted with the server's public key.
    /// </summary>
    public class Credentials
    {
        public string SID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
