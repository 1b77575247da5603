// Stand-in for RunMobileInformator, the maker's licence validator, which can't be had. It holds no key and checks
// nothing: it refuses every licence, so the program runs in its unlicensed mode (RestrictLicenseManager). It still
// gives the device information that Program writes to deviceid.dat for a licence request.
using System;
using System.IO;
using System.Text;
using ObmeMex.Domain.Abstract;

namespace ObmeMex.Initialization
{
    public class RunMobileInformator
    {
        /// <summary>Why the last licence checked was refused.</summary>
        public string ValidityCheckMessage { get; private set; }

        /// <summary>Every licence is refused: the maker's validator is not part of this build.</summary>
        public bool IsLicenseValid(byte[] licence)
        {
            ValidityCheckMessage = "Средство проверки лицензий изготовителя отсутствует в этой сборке; лицензия не может быть проверена.";
            return false;
        }

        /// <summary>Creates the licence manager of a valid licence; no licence is valid here.</summary>
        public ILicenseManager Create(byte[] licence)
        {
            throw new InvalidOperationException("Лицензия не прошла проверку корректности.");
        }

        /// <summary>The device information for a licence request: this machine's id, name and system.</summary>
        public string GetLicenseInfo()
        {
            var text = new StringBuilder();
            text.AppendFormat("DeviceId={0}\r\n", ReadMachineId());
            text.AppendFormat("MachineName={0}\r\n", Environment.MachineName);
            text.AppendFormat("OSVersion={0}\r\n", Environment.OSVersion);
            return text.ToString();
        }

        private static string ReadMachineId()
        {
            foreach (var path in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                if (File.Exists(path))
                    return File.ReadAllText(path).Trim();
            }
            return string.Empty;
        }
    }
}
