/*
 * Implements ILicenseManager by denying every licensed function and handing out a
 * DateIgnoreServerDateChecker as the server date checker.
 */
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;

namespace ObmeMex.Initialization
{
	public class RestrictLicenseManager : ILicenseManager
	{
		#region Implementation of ILicenseManager
		public IServerDateChecker GetServerDateChecker()
		{
			return new DateIgnoreServerDateChecker();
		}

		public bool HasLicense(LicensedFunctions licensedFunctions)
		{
			return false;
		}
		#endregion
	}
}
