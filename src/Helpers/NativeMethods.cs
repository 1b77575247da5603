/*
 * P/Invoke declarations into the Windows CE system library coredll: device unique ID, system
 * parameters, kernel IO control, extended power status and the message beep. Also declares the
 * managed layout of the power status structure. Callers allocate and size every buffer themselves.
 */
using System;
using System.Runtime.InteropServices;

namespace ObmeMex.Helpers
{
    public static class NativeMethods
    {
        /// <summary>
        /// The caller allocates deviceIDOuput and passes its length. The out parameter receives a
        /// byte count from the native call.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "GetDeviceUniqueID")]
        public static extern int GetDeviceUniqueID
            ([In, Out] byte[] appdata,
             int cbApplictionData,
             int dwDeviceIDVersion,
             [In, Out] byte[] deviceIDOuput,
             out uint pcbDeviceIDOutput
            );


        [DllImport("coredll.dll", EntryPoint = "SystemParametersInfo")]
        public static extern int SystemParametersInfo(
            int uiAction,
            int uiParam,
            string pvParam, int fWinIni
            );

        /// <summary>
        /// Because of SetLastError, the native error code can be read with
        /// Marshal.GetLastWin32Error when this returns false.
        /// </summary>
        [DllImport("coredll", EntryPoint = "KernelIoControl", SetLastError = true)]
        public static extern bool KernelIoControl
            (
            int dwIoControlCode,
            IntPtr lpInBuf,
            int nInBufSize,
            byte[] lpOutBuf,
            int nOutBufSize,
            ref int lpBytesReturned
            );

        [DllImport("coredll", EntryPoint = "GetSystemPowerStatusEx")]
        public static extern uint GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX lpSystemPowerStatus, Boolean fUpdate);

        [DllImport("coredll", EntryPoint = "MessageBeep")]
        public static extern bool MessageBeep(uint uType);

        /// <summary>
        /// Sequential layout keeps the fields in declaration order. Their order and sizes,
        /// including the reserved bytes, must match the native structure field for field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SYSTEM_POWER_STATUS_EX
        {
            // ReSharper disable InconsistentNaming
            public Byte ACLineStatus;
            public Byte BatteryFlag;
            public Byte BatteryLifePercent;
            public Byte Reserved1;
            public UInt32 BatteryLifeTime;
            public UInt32 BatteryFullLifeTime;
            public Byte Reserved2;
            public Byte BackupBatteryFlag;
            public Byte BackupBatteryLifePercent;
            public Byte Reserved3;
            public UInt32 BackupBatteryLifeTime;
            public UInt32 BackupBatteryFullLifeTime;
            // ReSharper restore InconsistentNaming
        }

    }
}
