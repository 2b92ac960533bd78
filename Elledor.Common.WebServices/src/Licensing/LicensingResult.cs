namespace Elledor.Common.WebServices.Licensing
{
	/// <summary>
	/// Defines the possible results of a License request.
	/// </summary>
	public enum LicensingResult
	{
		/// <summary>
		/// Unknown error occurred.
		/// </summary>
		Unknown,
		/// <summary>
		/// The license is valid and current.
		/// </summary>
		ValidLicense,
		/// <summary>
		/// The license has expired.
		/// </summary>
		ExpiredLicense,
		/// <summary>
		/// The license was invalid.
		/// </summary>
		InvalidLicense,
		/// <summary>
		/// An error occurred while performing licensing.
		/// </summary>
		LicenseError,
		/// <summary>
		/// The user canceled or closed the license entry box.
		/// </summary>
		UserCanceled,
		/// <summary>
		/// The Licensing Server was contacted but failed to return valid response data.
		/// </summary>
		ServerFailed,
		/// <summary>
		/// An error occurred while trying to contact the Licensing Server.
		/// </summary>
		ServerError,
		/// <summary>
		/// Another error occurred, but did not result in any of the previous problems.
		/// </summary>
		OtherError,
	}
}
