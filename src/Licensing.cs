using System;
using System.Globalization;
using System.IO;
using ObmeMex.Helpers;

namespace ObmeMex
{
	/// <summary>
	/// Статический класс для лицензирования приложения.
	/// </summary>
	public static class Licensing
	{
		/// <summary>
		/// Имя файла лицензии.
		/// </summary>
		private const string LicenceFileName = "licence.lic";

		/// <summary>
		/// Имя файла для данного устройства.
		/// </summary>
		private const string DevFileName = "deviceid.dat";

		/// <summary>
		/// Проверка лицензии.
		/// </summary>
		/// <param name="licenseDirectoryPath">Папка с файлом лицензии.</param>
		/// <param name="errorMessage">Описание ошибки.</param>
		/// <returns>Результат проверки.</returns>
		public static bool CheckLicense(string licenseDirectoryPath, out string errorMessage)
		{
			// Stays empty on success and is set on every false return.
			errorMessage = string.Empty;
			// Created up front so the device file can be written here later.
			if (!Directory.Exists(licenseDirectoryPath))
				Directory.CreateDirectory(licenseDirectoryPath);

			var mainFilePath = Path.Combine(licenseDirectoryPath, LicenceFileName);
			string deviceId;
			try
			{
				deviceId = DeviceInfo.GetDeviceIdByGetDeviceUniqueId();
			}
			catch (MissingMethodException)
			{
				// Fallback used only when GetDeviceUniqueId throws MissingMethodException; any
				// other exception propagates to the caller.
				deviceId = DeviceInfo.GetDeviceIdByKernelIoControl();
			}
			// Without an id, no device file is written and no licence check is possible.
			if (string.IsNullOrEmpty(deviceId))
			{
				errorMessage = "Не удалось получить идентификатор устройства. Возможно, данное устройство не поддерживается.";
				return false;
			}

			string mainFileId;
			if (File.Exists(mainFilePath))
			{
				using (var sr = new StreamReader(mainFilePath))
					mainFileId = sr.ReadToEnd();
				// The licence file must hold exactly the device id and nothing else. The whole
				// file is compared ordinally, so a trailing newline or extra whitespace counts as
				// a mismatch.
				if (mainFileId == deviceId)
					return true;

				// StreamWriter overwrites any existing device file, so it always holds the current
				// id.
				CreateDeviceIdFile(licenseDirectoryPath, deviceId);
				errorMessage =
					string.Format(
                        CultureInfo.CurrentCulture, "Файл лицензии {0} найден в рабочей директории {1}, но не соответствует данному устройству. Создан файл {2}. Создайте заявку в системе Help Desk (http://support.vendor.example) с описанием требования на получение лицензии и приложите к ней этот файл (копию файла отправьте по адресу info@vendor.example).",
						LicenceFileName,
						licenseDirectoryPath,
						DevFileName);
				return false;
			}
			//если не нашли файл,
			//то создадим файл с данными для лицензирования
			CreateDeviceIdFile(licenseDirectoryPath, deviceId);
			errorMessage =
				string.Format(
				    CultureInfo.CurrentCulture, "Файл лицензии {0} не найден в рабочей директории {1}. Создан файл {2}. Создайте заявку в системе Help Desk (http://support.vendor.example) с описанием требования на получение лицензии и приложите к ней этот файл (копию файла отправьте по адресу info@vendor.example).",
					LicenceFileName,
					licenseDirectoryPath,
					DevFileName);
			return false;
		}

		/// <summary>
		/// Создать файл с идентификатором устройства.
		/// </summary>
		/// <param name="directoryPath">Директория запуска приложения.</param>
		/// <param name="deviceId">Идентификатор устройства.</param>
		private static void CreateDeviceIdFile(string directoryPath, string deviceId)
		{
			using (var sw = new StreamWriter(Path.Combine(directoryPath, DevFileName)))
				sw.Write(deviceId);
		}
	}
}
