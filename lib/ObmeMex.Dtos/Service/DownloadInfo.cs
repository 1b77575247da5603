using System.Runtime.Serialization;

namespace ObmeMex.Dtos.Service
{
    /// <summary>Подготовленный к получению файл.</summary>
    [DataContract(Namespace = DeviceServiceBinding.Namespace)]
    public class DownloadInfo
    {
        /// <summary>Номер передачи; null - отдавать нечего.</summary>
        [DataMember]
        public string TransferId { get; set; }

        /// <summary>Размер файла, байт.</summary>
        [DataMember]
        public long Length { get; set; }
    }
}
