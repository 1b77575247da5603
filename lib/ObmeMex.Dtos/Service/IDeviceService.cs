using System.Collections.Generic;
using System.ServiceModel;
using ObmeMex.Dtos.Incomes;
using ObmeMex.Dtos.Orders;
using ObmeMex.Dtos.Outgoes;

namespace ObmeMex.Dtos.Service
{
    /// <summary>
    /// Служба обмена ТСД с учётной системой (BasicHttpBinding, см. <see cref="DeviceServiceBinding"/>).
    /// Файлы идут частями: BeginDownload - GetPart... - EndTransfer; BeginUpload - PutPart... - EndUpload
    /// (EndTransfer бросает начатую передачу).
    /// </summary>
    [ServiceContract(Namespace = DeviceServiceBinding.Namespace)]
    public interface IDeviceService
    {
        /// <summary>Готовит файл запроса (вид, дата, список, "с даты", версия); TransferId null - отдавать нечего.</summary>
        [OperationContract]
        DownloadInfo BeginDownload(DeviceRequest request);

        /// <summary>Часть подготовленного файла: до count байт с offset.</summary>
        [OperationContract]
        byte[] GetPart(string transferId, long offset, int count);

        /// <summary>Начинает приём документа вида request.Kind; возвращает номер передачи.</summary>
        [OperationContract]
        string BeginUpload(DeviceRequest request);

        [OperationContract]
        void PutPart(string transferId, byte[] data);

        /// <summary>Документ передан целиком: сервер сохраняет его и отвечает.</summary>
        [OperationContract]
        DocumentResultDto EndUpload(string transferId);

        /// <summary>Передача окончена или брошена: сервер её забывает.</summary>
        [OperationContract]
        void EndTransfer(string transferId);

        [OperationContract]
        List<IncomeDto> GetIncomeHeaders(DeviceRequest request);

        [OperationContract]
        List<OutgoDto> GetOutgoHeaders(DeviceRequest request);

        [OperationContract]
        List<OrderDto> GetOrderHeaders(DeviceRequest request);

        /// <summary>Доверительная приёмка: провести приход с штрих-кодом request.Barcode.</summary>
        [OperationContract]
        DocumentResultDto AcceptDocumentByBarcode(DeviceRequest request);
    }
}
