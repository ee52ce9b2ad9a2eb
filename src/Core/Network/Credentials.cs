/*
 * An immutable domain, user name and password. CredentialsEditor builds one from its three text
 * boxes and reads it back into them.
 */
namespace DordeNia.Core.Network
{
    public sealed class Credentials
    {
        public Credentials(string domain, string userName, string password)
        {
            this.Domain = domain;
            this.UserName = userName;
            this.Password = password;
        }

        public string Domain { get; private set; }

        public string UserName { get; private set; }

        public string Password { get; private set; }
    }
}
