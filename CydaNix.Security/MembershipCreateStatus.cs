namespace CydaNix.Security
{
    /// <summary>
    /// The outcome of MembershipProvider.CreateUser.
    /// </summary>
    public enum MembershipCreateStatus
    {
        Success,
        UserRejected
    }
}
