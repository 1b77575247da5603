/*
 * Scan event data: the constructor wraps the scanned text in a ScanData, and both classes expose
 * it read-only.
 */
using System;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Результат сканирования.
    /// </summary>
    public class ScanArgs : EventArgs
    {
        public ScanArgs(string text)
        {
            ScanData = new ScanData(text);
        }

        public ScanData ScanData { get; private set; }
    }

    /// <summary>
    /// Считанные сканером данные.
    /// </summary>
    public class ScanData
    {
        public ScanData(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
