/*
 * Holds the settings that the terminal and the service must share: the contract namespace, the
 * largest file part per message, the endpoint address and the HTTP binding. Both sides build these
 * from here, so they stay in step.
 */
using System;
using System.ServiceModel;
using System.Xml;

namespace ObmeMex.Dtos.Service
{
    /// <summary>Привязка и адрес службы обмена, одинаковые у ТСД и у службы.</summary>
    public static class DeviceServiceBinding
    {
        /// <summary>
        /// Data contracts such as DeviceRequest use this namespace too, so changing it breaks
        /// messages between sides that do not share the new value.
        /// </summary>
        public const string Namespace = "http://obmemex/device-service";

        /// <summary>Наибольшая часть файла в одном сообщении.</summary>
        public const int PartSize = 32 * 1024;

        public static Uri Address(string host, int port)
        {
            return new Uri(string.Format("http://{0}:{1}/DeviceService", host, port));
        }

        /// <summary>
        /// transmitTimeout sets both SendTimeout and ReceiveTimeout. The 16 MB message and buffer
        /// limits sit far above one 32 KB file part.
        /// </summary>
        public static BasicHttpBinding Create(TimeSpan openTimeout, TimeSpan closeTimeout, TimeSpan transmitTimeout)
        {
            return new BasicHttpBinding
                       {
                           OpenTimeout = openTimeout,
                           CloseTimeout = closeTimeout,
                           SendTimeout = transmitTimeout,
                           ReceiveTimeout = transmitTimeout,
                           MaxReceivedMessageSize = 16 * 1024 * 1024,
                           MaxBufferSize = 16 * 1024 * 1024,
                           ReaderQuotas = XmlDictionaryReaderQuotas.Max
                       };
        }
    }
}
