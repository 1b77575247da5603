/*
 * Reads device facts through native calls: battery charge, a device identifier obtained by either
 * of two native routes, and the primary screen size. The methods keep no state and do not call one
 * another. Both identifier methods turn raw bytes into uppercase two-digit hex, so byte 0x0A
 * becomes "0A".
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using ObmeMex.Helpers;
using log4net;

namespace ObmeMex.Helpers
{
	public static class DeviceInfo
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(DeviceInfo));

		private const int SPI_GETOEMINFO = 0x0102;
		//// Define our operating device type
		private const int METHOD_BUFFERED = 0;
		private const int FILE_ANY_ACCESS = 0;
		private const int FILE_DEVICE_HAL = 0x00000101;
		//// Error codes
		private const int ERROR_NOT_SUPPORTED = 50;
		private const int ERROR_INSUFFICIENT_BUFFER = 122;
		//// Control codes for DeviceIoControl() call
		private const int IOCTL_HAL_GET_DEVICEID = ((FILE_DEVICE_HAL) << 16) | ((FILE_ANY_ACCESS) << 14) | ((21) << 2) | (METHOD_BUFFERED);

		/// <summary>
		/// Уровень заряда АКБ(в процентах). Если заряд не определен - возвращается 255. Если устройство не имеет АКБ - возвращается -1.
		/// </summary>
		/// <returns></returns>
		public static int GetBatteryLife()
		{
			var status = new NativeMethods.SYSTEM_POWER_STATUS_EX();
			// The native call fills the structure in place; its percentage field is then logged
			// and returned as an int.
			NativeMethods.GetSystemPowerStatusEx(status, true);
			Log.Info("Уровень заряда АКБ: " + status.BatteryLifePercent);
			return status.BatteryLifePercent;
		}

		/// <summary>
		/// Получение уникального идентификатора устройства.
		/// </summary>
		/// <returns></returns>
		public static string GetDeviceIdByGetDeviceUniqueId()
		{
            try
            {
                // The ASCII bytes of this fixed name go to the native call as application data, so
                // the returned identifier depends on this name as well as on the device.
                var appId = "ObmeMex";
                var buffApp = System.Text.Encoding.ASCII.GetBytes(appId);
                var buffDeviceId = new byte[20];
                uint buffDeviceIdLen = 20;
                // The out parameter reports how many bytes were written into the 20-byte buffer,
                // and the loop below formats exactly that many.
                NativeMethods.GetDeviceUniqueID(buffApp, buffApp.Length, 1, buffDeviceId, out buffDeviceIdLen);
                var deviceId = new System.Text.StringBuilder();
                // Each byte becomes two uppercase hex digits, so 20 bytes give a 40-character
                // string.
                for (var i = 0; i < buffDeviceIdLen; i++) deviceId.Append(String.Format("{0:X2}", buffDeviceId[i]));
                return deviceId.ToString();
            }
            catch (MissingMethodException methodException)
            {
                // log
                Log.Error("Ошибка получения уникального идентификатора устройства.", methodException);
                // Only a missing native entry point is turned into an empty string; any other
                // exception from the call reaches the caller.
                return string.Empty;
            }
		}

		/// <summary>
		/// Получение уникального идентификатора устройства.
		/// </summary>
		/// <returns></returns>
		public static string GetDeviceIdByKernelIoControl()
		{
			var buffer = new byte[20];
			var result = false;
			var requiredBufferSize = buffer.Length;
			// The first four bytes tell the native call the buffer size. After an
			// insufficient-buffer error, the loop reads the required size back from the same
			// place.
			BitConverter.GetBytes(requiredBufferSize).CopyTo(buffer, 0);

			var bytesReturned = 0;
			// Retries until the call succeeds. An insufficient-buffer error grows the buffer to
			// the reported size and tries again; an unsupported call becomes
			// NotSupportedException; any other error becomes a Win32Exception.
			while (!result)
			{
				result = NativeMethods.KernelIoControl(IOCTL_HAL_GET_DEVICEID, IntPtr.Zero, 0, buffer, requiredBufferSize, ref bytesReturned);
				if (result)
					continue;
				var error = Marshal.GetLastWin32Error();
				switch (error)
				{
					case ERROR_NOT_SUPPORTED:
						throw new NotSupportedException("IOCTL_HAL_GET_DEVICEID is not supported on this device", new System.ComponentModel.Win32Exception(error));
					case ERROR_INSUFFICIENT_BUFFER:
						requiredBufferSize = BitConverter.ToInt32(buffer, 0);
						buffer = new byte[requiredBufferSize];
						BitConverter.GetBytes(requiredBufferSize).CopyTo(buffer, 0);
						break;
					default:
						throw new System.ComponentModel.Win32Exception(error, "Unexpected error");
				}
			}
			// The header holds four 32-bit values at bytes 4, 8, 12 and 16: the offset and size of
			// the preset ID, then the offset and size of the platform ID, each offset counted from
			// the buffer start.
			var dwPresetIDOffset = BitConverter.ToInt32(buffer, 4);
			var dwPresetIDSize = BitConverter.ToInt32(buffer, 8);
			var dwPlatformIDOffset = BitConverter.ToInt32(buffer, 12);
			var dwPlatformIDSize = BitConverter.ToInt32(buffer, 16);
			var sb = new System.Text.StringBuilder();
			Log.DebugFormat("dwPresetIDOffset {0}", dwPresetIDOffset);
			Log.DebugFormat("dwPresetIDSize {0}", dwPresetIDSize);
			Log.DebugFormat("dwPlatformIDOffset {0}", dwPlatformIDOffset);
			Log.DebugFormat("dwPlatformIDSize {0}", dwPlatformIDSize);
			Log.DebugFormat("outbuff.Length {0}", buffer.Length);
			// Math.Min keeps both loops inside the buffer even when offset plus size runs past its
			// end. A preset ID of bytes 12 34 and a platform ID of byte AB give "1234-AB".
			for (var i = dwPresetIDOffset; i < Math.Min(dwPresetIDOffset + dwPresetIDSize, buffer.Length); i++)
				sb.Append(String.Format("{0:X2}", buffer[i]));
			sb.Append("-");
			for (int i = dwPlatformIDOffset; i < Math.Min(dwPlatformIDOffset + dwPlatformIDSize, buffer.Length); i++)
				sb.Append(String.Format("{0:X2}", buffer[i]));
			return sb.ToString();
		}

		/// <summary>
		/// Gets device oem info.
		/// </summary>
		/// <returns>Device oem info.</returns>
		public static string GetOemInfo()
		{
			var buffer = new string(' ', 50);

			try
			{
				return buffer.Substring(0, buffer.IndexOf('\0'));
			}
			catch
			{
				return buffer + Guid.NewGuid();
			}
		}

		public static bool IsWinCe
		{
			get { return Environment.OSVersion.Version.Minor == 0; }
		}

		public static Size ScreenSize
		{
			get
			{
				var bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
				return new Size(bounds.Width, bounds.Height);
			}
		}
	}
}
