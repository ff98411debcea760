/*
 * Defines the abstract contract for a user-account store: creating, finding, updating, unlocking
 * and deleting users, changing, resetting and retrieving passwords, and checking credentials.
 * Read-only properties expose the password policy each implementation enforces. The base
 * constructor takes the shared configuration store from Configuration.Instances, so every derived
 * provider holds it before its own constructor body runs. Derived classes call
 * OnValidatingPassword to pass a password to ValidatingPassword subscribers.
 */
using CydaNix.Security.Configuration;
using System;

namespace CydaNix.Security
{
    public abstract class MembershipProvider
    {
        /// <summary>
        /// Public and writable, so callers can swap the store after construction; the base
        /// constructor sets it once.
        /// </summary>
        public ConfigDataStore ConfigDataStore;

        protected MembershipProvider()
        {
            // This runs before any derived constructor body, so subclasses can already read
            // ConfigDataStore in their own constructors.
            ConfigDataStore = Configuration.Instances.ConfigDataStore;
        }

        public event EventHandler<ValidatePasswordEventArg> ValidatingPassword;

        protected virtual void OnValidatingPassword(ValidatePasswordEventArg e)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            var eh = ValidatingPassword;
            if (eh != null)
                eh(this, e);
        }

        public abstract string ApplicationName { get; set; }
        public abstract bool EnablePasswordReset { get; }
        public abstract bool EnablePasswordRetrieval { get; }
        public abstract int MaxInvalidPasswordAttempts { get; }
        public abstract int MinRequiredNonAlphanumericCharacters { get; }
        public abstract int MinRequiredPasswordLength { get; }
        public abstract int PasswordAttemptWindow { get; }
        public abstract string PasswordFormat { get; }
        public abstract string PasswordStrengthRegularExpression { get; }
        public abstract bool RequiresQuestionAndAnswer { get; }
        public abstract bool RequiresUniqueEmail { get; }

        public abstract bool ChangePassword(string UserName, string oldPassword, string newPassword);

        public abstract bool ChangePasswordQuestionAndAnswer(string UserName, string Password, string newPasswordQuestion, string newPasswordAnswer);

        /// <summary>
        /// Because status is an out parameter, every implementation must assign it on every return
        /// path, including when it returns null.
        /// </summary>
        public abstract MembershipUser CreateUser(string UserName, string Password, string Email, string PasswordQuestion,
                string PasswordAnswer, bool isApproved, out MembershipCreateStatus status);

        public abstract byte[] DecryptPassword(byte [] encodedPassword);

        public abstract string DecryptPassword(string encodedPassword, string passwordSalt);

        public abstract bool DeleteUser(string UserName, bool DeleteAllRelatedData);

        public abstract byte[] EncryptPassword(byte [] password);

        public abstract string EncryptPassword(string password, string passwordSalt);

        /// <summary>
        /// TotalRecords is an out parameter, so implementations must set it even when no user
        /// matches.
        /// </summary>
        public abstract MembershipUserCollection FindUsersByEmail(string EmailToMatch, int PageIndex, int PageSize, out int TotalRecords);

        public abstract MembershipUserCollection FindUsersByName(string UsernameToMatch, int PageIndex, int PageSize, out int TotalRecords);

        public abstract MembershipUserCollection GetAllUsers(int PageIndex, int PageSize, out int TotalRecords);

        public abstract int GetNumberOfUsersOnline();

        public abstract string GetPassword(string UserName, string Answer);

        public abstract MembershipUser GetUser(string UserName, bool UserIsOnline);

        public abstract string GetUserNameByEmail(string Email);

        public abstract string ResetPassword(string UserName, string Answer);

        public abstract bool UnlockUser(string UserName);

        public abstract void UpdateUser(MembershipUser User);

        public abstract bool ValidateUser(string UserName, string Password);
    }
}
