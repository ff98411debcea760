using System;

namespace CydaNix.Security
{
    /// <summary>
    /// Argument of MembershipProvider.ValidatingPassword.
    /// </summary>
    public class ValidatePasswordEventArg : EventArgs
    {
    }
}
