/*
 * Implements ILicenseManager by granting Shipment, Inventory and MerchandiseAnaliz, denying
 * Replacement and any other value, and handing out a DateIgnoreServerDateChecker.
 */
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;

namespace ObmeMex.Initialization
{
	public class RunMobile2010LicenseManager : ILicenseManager
	{
		#region Implementation of ILicenseManager
		public IServerDateChecker GetServerDateChecker()
		{
			return new DateIgnoreServerDateChecker();
		}

		public bool HasLicense(LicensedFunctions licensedFunctions)
		{
			switch (licensedFunctions)
			{
				case LicensedFunctions.Shipment:
				case LicensedFunctions.Inventory:
				case LicensedFunctions.MerchandiseAnaliz:
					return true;
				case LicensedFunctions.Replacement:
					return false;
			}
			// Any value not listed in the switch reaches this line and is denied.
			return false;
		}
		#endregion
	}
}
