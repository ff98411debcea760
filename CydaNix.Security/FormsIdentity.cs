using System;
using System.Security.Principal;

namespace CydaNix.Security
{
    /// <summary>
    /// The identity of a user signed in with a FormAuthenticationTicket: authenticated until the
    /// ticket expires.
    /// </summary>
    public sealed class FormsIdentity : IIdentity
    {
        private FormAuthenticationTicket _ticket;

        public FormsIdentity(FormAuthenticationTicket ticket)
        {
            _ticket = ticket;
        }

        public string AuthenticationType
        {
            get { return "Forms"; }
        }

        /// <summary>
        /// The ticket's Expiration is local time, so it is compared with DateTime.Now.
        /// </summary>
        public bool IsAuthenticated
        {
            get { return _ticket.Expiration > DateTime.Now; }
        }

        public string Name
        {
            get { return _ticket.Name; }
        }
    }
}
