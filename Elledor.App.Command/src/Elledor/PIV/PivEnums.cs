namespace Elledor.PIV
{
  /// <summary>
  /// Response Code for SelectPiv command
  /// </summary>
  public enum CardResult
  {
    /// <summary>
    /// Invalid is zero, so an unset CardResult reads as Invalid.
    /// </summary>
    Invalid = 0,
    ValidWithWarnings = 1,    
    Valid = 2,
  }

  /// <summary>
  /// Certificate status, use in both CHUID and FASC-N commands.
  /// </summary>
  public enum CertificateResult
  {
    /// <summary>
    /// NotChecked is zero in each result enum here, so a default-initialized result reads as not
    /// checked.
    /// </summary>
    NotChecked = 0,
    InProgress = 1,
    Valid = 2,
    Invalid = 3,
    NotTrusted = 4,
    Revoked = 5,
    Expired = 6,
    CardExpired = 7,
    NoCertificate = 8,
    UnknownCertificate = 9,
    Error = 10,
    TwicHotlisted = 11,
    KeyNotVerified = 12,
    Disabled = 13,
  }

  /// <summary>
  /// The numbering differs from CertificateResult, so converting by integer value between these
  /// enums gives wrong results.
  /// </summary>
  public enum ChuidResult
  {
    NotChecked = 0,
    InProgress = 1,
    Verified = 2,
    NotVerified = 3,
    Invalid = 4,
    InvalidAgency = 5,
    Expired = 6,
    Error = 7,
  }

  public enum FacialImageResult
  {
    NotChecked = 0,
    InProgress = 1,
    Success = 2,
    Fail = 3,
    Disabled = 4,
  }
  
  /// <summary>
  /// Fingerprint verification result.
  /// </summary>
  public enum FingerprintResult
  {
    NotChecked = 0,
    InProgress = 1,
    Valid = 2,
    Invalid = 3,
    Disabled = 4,          
    Error = 5,
    Timeout = 6,
  }

  /// <summary>
  /// PIN verification status.
  /// </summary>
  public enum PinResult
  {
    NotChecked = 0,
    InProgress = 1,
    Valid = 2,
    Invalid = 3,          
    Disabled = 4,
    Locked = 5,
    Error = 6,
  }

  /// <summary>
  /// Smartcard applet type.
  /// </summary>
  public enum SmartcardApplet
  {
    /// <summary>
    /// Applet not yet determined.
    /// </summary>
    Unspecified,
    /// <summary>
    /// Unspecified takes zero, so the applet values that follow are 1, 2 and 3.
    /// </summary>
    PIV,
    TWIC,
    CHUID,
  }
}
