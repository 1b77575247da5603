using System;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Лицензируемые функции (битовые флаги лицензии).
    /// </summary>
    [Flags]
    public enum LicensedFunctions
    {
        /// <summary>Приход с электронной ТТН.</summary>
        PrihodSElektronnoiTTN = 1,
        /// <summary>Инвентаризация.</summary>
        Inventory = 2,
        /// <summary>Формирование переноса ценников (проверка цен, пополнение).</summary>
        FormirovaniePerenosaTsennikov = 4,
        BadpriceTransmit = FormirovaniePerenosaTsennikov,
        /// <summary>Счёт на оплату, чеки покупателям (расход).</summary>
        SchetNaOplatuCHekiPokupatelam = 8,
        Shipment = SchetNaOplatuCHekiPokupatelam,
        /// <summary>Передача кассовых операций Stand-Alone и ЧеRu (QBuster).</summary>
        PeredachaKassovyhOperacijiStand_Alone_i_CheRu = 16,
        TransmitPayChecks = PeredachaKassovyhOperacijiStand_Alone_i_CheRu,
        /// <summary>Заказы.</summary>
        Orders = 32,
        MobileOrder = Orders,
        /// <summary>Передача данных на сервер.</summary>
        TransmitToServer = 64,
        TransmitData = TransmitToServer,
        /// <summary>Контроль переданной суммы.</summary>
        ControlTransmittedSum = 128,
        /// <summary>Анализ товара.</summary>
        MerchandiseAnaliz = 256,
        /// <summary>Замена.</summary>
        Replacement = 512,
        /// <summary>Печать по Bluetooth.</summary>
        BluetoothPrinting = 1024
    }
}
