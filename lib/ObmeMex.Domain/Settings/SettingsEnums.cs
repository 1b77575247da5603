namespace ObmeMex.Domain.Settings
{
    /// <summary>Вид списка товаров прихода: список (ListView) или таблица (DataGrid).</summary>
    public enum IncomeItemsShowMode
    {
        ListView = 0,
        WListView = ListView,
        DataGrid = 1,
        ListViewStyle = DataGrid
    }

    /// <summary>Вид списка товаров инвентаризации.</summary>
    public enum InventoryItemsShowMode
    {
        ListView = 0,
        WListView = ListView,
        DataGrid = 1,
        ListViewStyle = DataGrid
    }

    /// <summary>Вид списка товаров расхода.</summary>
    public enum OutgoItemsShowMode
    {
        ListView = 0,
        WListView = ListView,
        Select = ListView,
        DataGrid = 1,
        ListViewStyle = DataGrid,
        Grid = DataGrid
    }

    /// <summary>Вид списка товаров заказа.</summary>
    public enum OrderItemsShowMode
    {
        ListView = 0,
        WListView = ListView,
        DataGrid = 1,
        ListViewStyle = DataGrid
    }

    /// <summary>Вид списка товаров заказа на странице настроек (те же значения, что у OrderItemsShowMode).</summary>
    public enum OrderItemShowMode
    {
        List = OrderItemsShowMode.ListView,
        Table = OrderItemsShowMode.DataGrid
    }

    /// <summary>Режим количества по умолчанию для расхода (значения совпадают с SettingsObject.DefaultQtyMode).</summary>
    public enum OutgoDefaultQtyMode
    {
        Replace = SettingsObject.DefaultQtyMode.Replace,
        IncreaseByBarcodeMultiplier = SettingsObject.DefaultQtyMode.Addition,
        IncreaseByBarcodeMultiplierFast = SettingsObject.DefaultQtyMode.FastAddition,
        DecreaseByBarcodeMultiplierOnce = SettingsObject.DefaultQtyMode.Substruction,
        DecreaseByBarcodeMultiplier = SettingsObject.DefaultQtyMode.ContinuousSubstruction
    }

    /// <summary>Ввод количества в чеке QBuster.</summary>
    public enum PayCheckQtyMode
    {
        Auto = 0,
        Manual = 1
    }

    /// <summary>Разрешение действия.</summary>
    public enum PermissionModes
    {
        Denied = 0,
        Allowed = 1
    }
}
