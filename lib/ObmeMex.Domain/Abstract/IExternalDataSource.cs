using System;
using System.Collections.Generic;
using ObmeMex.Domain.Helpers;
using ObmeMex.Dtos.Incomes;
using ObmeMex.Dtos.Orders;
using ObmeMex.Dtos.Outgoes;

namespace ObmeMex.Domain.Abstract
{
    /// <summary>
    /// Обмен с сервером (учётной системой): получение файлов баз данных и отправка документов.
    /// Сбой обмена - исключение; отмена (Cancel) - OperationCanceledException.
    /// </summary>
    public interface IExternalDataSource
    {
        /// <summary>Сообщение о ходе обмена.</summary>
        event EventHandler<MessageEventArgs> Message;

        /// <summary>Ход передачи.</summary>
        event EventHandler<ProgressEventArgs> Progress;

        /// <summary>Прерывает текущий обмен.</summary>
        void Cancel();

        /// <summary>Получает обновление программы новее текущей версии; ложь, если его нет.</summary>
        bool GetUpdate(string updateZipFullFileName, Version currentVersion);

        bool GetDivisionsDb(string targetFullFileName);

        /// <summary>Справочники подразделения; lastSpravDateTime - дата уже имеющихся (null - нет).</summary>
        bool GetSpravDb(string targetFullFileName, DateTime? lastSpravDateTime);

        bool GetIncomeDbAll(string targetFullFileName, DateTime date);

        IEnumerable<IncomeDto> GetIncomeHeaders(DateTime date);

        bool GetIncomeDbByList(string targetFullFileName, DateTime date, IEnumerable<IncomeDto> incomes);

        bool GetInventoryDbAll(string targetFullFileName, DateTime date);

        bool GetOrderDbAll(string targetFullFileName, DateTime date);

        IEnumerable<OrderDto> GetOrderHeaders(DateTime date);

        bool GetOrderDbByList(string targetFullFileName, DateTime date, IEnumerable<OrderDto> orders);

        bool GetOutgoDbAll(string targetFullFileName, DateTime date);

        IEnumerable<OutgoDto> GetOutgoHeaders(DateTime date);

        bool GetOutgoDbByList(string targetFullFileName, DateTime date, IEnumerable<OutgoDto> outgoes);

        /// <summary>Отправляет приход; action - "Save" или "SaveAccept".</summary>
        DocumentSaveResult SendIncome(DataSerializer data, string action);

        DocumentSaveResult SendOutgo(DataSerializer data, string action);

        DocumentSaveResult SendOrder(DataSerializer data, string action);

        DocumentSaveResult SendInventory(DataSerializer data);

        DocumentSaveResult SendBadLabels(DataSerializer data);

        DocumentSaveResult SendPayCheck(DataSerializer data, params KeyValuePair<string, string>[] parameters);

        /// <summary>Доверительная приёмка: принять документ по его штрих-коду.</summary>
        DocumentSaveResult SendAndAcceptDocumentByBarcode(string barcode);
    }
}
