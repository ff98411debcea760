/*
 * Holds one account's data in fields filled by the long constructor. The read-only properties,
 * such as IsLockedOut and CreationDate, keep those values for the object's whole life. No member
 * does anything beyond storing and returning a field.
 */
using System;

namespace CydaNix.Security
{
    /// <summary>
    /// An account as a MembershipProvider reads it. Email, Comment, IsApproved, LastLoginDate and
    /// LastActivityDate can be changed and written back through MembershipProvider.UpdateUser.
    /// </summary>
    public class MembershipUser
    {
        private string _providerName;
        private string _userName;
        private string _passwordQuestion;
        private string _comment;
        private bool _isApproved;
        private bool _isLockedOut;
        private DateTime _creationDate;
        private DateTime _lastLoginDate;
        private DateTime _lastActivityDate;
        private DateTime _lastPasswordChangedDate;
        private DateTime _lastLockoutDate;
        /// <summary>
        /// The provider instance is kept by reference. ProviderName is a separate string, and
        /// nothing here ties the two together.
        /// </summary>
        private MembershipProvider _provider;
        private string _email;

        /// <summary>
        /// Leaves every string and Provider null, both flags false, and every date at
        /// DateTime.MinValue.
        /// </summary>
        public MembershipUser ( )
        {
        }

        /// <summary>
        /// Stores each argument as given, with no checks. Five DateTime arguments sit side by side,
        /// so swapping two of them still compiles. Callers must keep this order: creation, last
        /// login, last activity, last password change, last lockout.
        /// </summary>
        public MembershipUser ( string providerName, string userName, string passwordQuestion, string comment,
                                bool isApproved, bool isLockedOut, DateTime creationDate, DateTime lastLoginDate,
                                DateTime lastActivityDate, DateTime lastPasswordChangedDate, DateTime lastLockoutDate,
                                MembershipProvider provider, string email )
        {
            _providerName = providerName;
            _userName = userName;
            _passwordQuestion = passwordQuestion;
            _comment = comment;
            _isApproved = isApproved;
            _isLockedOut = isLockedOut;
            _creationDate = creationDate;
            _lastLoginDate = lastLoginDate;
            _lastActivityDate = lastActivityDate;
            _lastPasswordChangedDate = lastPasswordChangedDate;
            _lastLockoutDate = lastLockoutDate;
            _provider = provider;
            _email = email;
        }

        public string ProviderName
        {
            get { return _providerName; }
        }

        public string UserName
        {
            get { return _userName; }
        }

        public string PasswordQuestion
        {
            get { return _passwordQuestion; }
        }

        public string Comment
        {
            get { return _comment; }
            // The setters change only this object's field; nothing in this class writes the change
            // anywhere.
            set { _comment = value; }
        }

        public bool IsApproved
        {
            get { return _isApproved; }
            set { _isApproved = value; }
        }

        public bool IsLockedOut
        {
            // There is no setter, so the lock-out state can only come from the constructor.
            get { return _isLockedOut; }
        }

        public DateTime CreationDate
        {
            get { return _creationDate; }
        }

        public DateTime LastLoginDate
        {
            get { return _lastLoginDate; }
            set { _lastLoginDate = value; }
        }

        public DateTime LastActivityDate
        {
            get { return _lastActivityDate; }
            set { _lastActivityDate = value; }
        }

        public DateTime LastPasswordChangedDate
        {
            get { return _lastPasswordChangedDate; }
        }

        public DateTime LastLockoutDate
        {
            get { return _lastLockoutDate; }
        }

        public MembershipProvider Provider
        {
            get { return _provider; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
    }
}
