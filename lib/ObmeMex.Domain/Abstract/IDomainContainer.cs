/*
 * Gives callers the program folder and a Resolve method for each domain service, from settings to
 * the exchange source.
 */
using ObmeMex.Domain.Settings;

namespace ObmeMex.Domain.Abstract
{
    /// <summary>
    /// Контейнер служб предметной области.
    /// </summary>
    public interface IDomainContainer
    {
        /// <summary>Папка программы.</summary>
        string CurrentDir { get; }

        ISettingsRepository ResolveSettingsRepository();

        ISettingsFactory ResolveSettingsFactory();

        IState ResolveState();

        ILicenseManager ResolveLicenseManager();

        IBeeper ResolveBeeper();

        IExternalDataSource ResolveExternalDataSource();

        IServerDateChecker ResolveServerDateChecker();

        /// <summary>
        /// Returns an IOutgoHeaderService.
        /// </summary>
        IOutgoHeaderService ResolveOutgoHeaderFactory();
    }
}
