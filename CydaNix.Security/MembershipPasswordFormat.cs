namespace CydaNix.Security
{
    /// <summary>
    /// The password format codes the Configure dialog stores in PasswordFormatDefault.
    /// </summary>
    public enum MembershipPasswordFormat
    {
        Clear = 0,
        Hashed = 1,
        Encrypted = 2
    }
}
