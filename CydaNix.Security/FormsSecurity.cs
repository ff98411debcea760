namespace CydaNix.Security
{
    /// <summary>
    /// The ticket and identity of the last user that SqlMembershipProvider.ValidateUser signed in.
    /// </summary>
    public static class FormsSecurity
    {
        public static FormAuthenticationTicket FormAuthenticationTicket;

        public static FormsIdentity FormIdentity;
    }
}
