namespace ObmeMex.Domain.Abstract
{
    /// <summary>
    /// Менеджер лицензий: какие функции разрешены.
    /// </summary>
    public interface ILicenseManager
    {
        IServerDateChecker GetServerDateChecker();

        bool HasLicense(LicensedFunctions licensedFunctions);
    }
}
