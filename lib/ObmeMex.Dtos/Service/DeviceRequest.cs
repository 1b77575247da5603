using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObmeMex.Dtos.Service
{
    /// <summary>
    /// Запрос ТСД к службе: кто спрашивает (терминал, подразделение) и что (вид данных и отбор).
    /// </summary>
    [DataContract(Namespace = DeviceServiceBinding.Namespace)]
    public class DeviceRequest
    {
        public const string Divisions = "divisions";
        public const string Sprav = "sprav";
        public const string Income = "income";
        public const string Outgo = "outgo";
        public const string Inventory = "inventory";
        public const string Order = "order";
        public const string Update = "update";
        public const string BadLabels = "badLabels";
        public const string PayCheck = "payCheck";

        /// <summary>Вид данных (константы этого класса).</summary>
        [DataMember]
        public string Kind { get; set; }

        [DataMember]
        public string DeviceId { get; set; }

        /// <summary>Код (ExtCode) текущего подразделения; null - не выбрано.</summary>
        [DataMember]
        public string DivisionCode { get; set; }

        /// <summary>Дата документов.</summary>
        [DataMember]
        public DateTime? Date { get; set; }

        /// <summary>Дата уже имеющихся данных: отдаются только более новые.</summary>
        [DataMember]
        public DateTime? Since { get; set; }

        /// <summary>Выбранные документы (коды заголовков); null - все.</summary>
        [DataMember]
        public List<long> Ids { get; set; }

        /// <summary>Версия программы ТСД (обновление).</summary>
        [DataMember]
        public string Version { get; set; }

        /// <summary>Что сделать с документом ("Save", "SaveAccept"...).</summary>
        [DataMember]
        public string Action { get; set; }

        [DataMember]
        public string Barcode { get; set; }

        /// <summary>Дополнительные параметры документа.</summary>
        [DataMember]
        public Dictionary<string, string> Params { get; set; }
    }
}
