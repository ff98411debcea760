using System;
namespace CydaNix.Security
{
  /// <summary>
  /// Provides properties that allow an application to work with an FormsAuthenticationTicket 
  /// through an encrypted cookie.
  /// </summary>
  public sealed class FormAuthenticationTicket
  {

    #region Private  Variables
    private string _name;
    private DateTime _issuingDate;
    private DateTime _expiringDate;
    private bool _ispersistent;
    #endregion

    #region Constructors
    /// <summary>
    /// Issue and expiry are fixed here and never change afterwards; timeOut is in minutes, so 30
    /// issued at 10:00 expires at 10:30. Zero expires immediately, a negative value gives an expiry
    /// already past.
    /// </summary>
    public FormAuthenticationTicket(string name, bool isPersistent, int timeOut)
    {
      _name = name;
      _ispersistent = isPersistent;

      // Uses local time, so Expiration must be compared against DateTime.Now, not UtcNow.
      _issuingDate = DateTime.Now;
      _expiringDate = _issuingDate.AddMinutes(timeOut);

    }
    #endregion


    #region Properties
    /// <summary>
    /// Gets a string representing the name associated with an ticket
    /// </summary>
    public string Name
    {
      get { return _name; }
    }

    /// <summary>
    /// A boolean value indicating wether the ticket is persistent
    /// </summary>
    public bool IsPersistent
    {
      get { return _ispersistent; }
    }

    public DateTime Expiration
    {
      get { return _expiringDate; }
    }
    #endregion
  }
}
