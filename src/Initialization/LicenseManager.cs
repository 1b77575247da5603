/*
 * Answers licence queries from a bit mask of licensed functions and an optional expiry date. When
 * a date is set, the date-aware server date checker is chosen, and every query fails once that
 * date has passed.
 */
using System;
using ObmeMex.Ambient;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;

namespace ObmeMex.Initialization
{
    public class ObmeMexLicenseManager : ILicenseManager
    {
        private readonly int _lic;
        private readonly DateTime? _tillDate;

        public ObmeMexLicenseManager(int lic, DateTime? tillDate)
        {
            _lic = lic;
            _tillDate = tillDate;
        }

        public IServerDateChecker GetServerDateChecker()
        {
            return _tillDate != null ? (IServerDateChecker)new DateAwareServerDateChecker() : new DateIgnoreServerDateChecker();
        }

        public bool HasLicense(LicensedFunctions licensedFunctions)
        {
            if (_tillDate != null)
            {
                DateTime now = TimeProvider.Current.Now;
                // The time of day is dropped, so a licence that expires today still holds until
                // the day ends.
                DateTime todayDate = new DateTime(now.Year, now.Month, now.Day);
                if (_tillDate.Value < todayDate)
                {
                    return false;
                }
            }
            // The result is true when any bit of the requested flags is set in the mask.
            return (_lic & (int)licensedFunctions) != 0;
        }
    }
}
