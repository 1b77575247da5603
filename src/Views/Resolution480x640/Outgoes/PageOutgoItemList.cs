namespace ObmeMex.Views.Resolution480x640.Outgoes
{
    /// <summary>
    /// Страница строк расходной накладной в виде таблицы. Страница та же, что и для 240x320, с колонками по ширине экрана.
    /// </summary>
    public sealed class PageOutgoItemList : ObmeMex.Views.Resolution240x320.Outgoes.PageOutgoItemList
    {
        public PageOutgoItemList()
        {
            // The base constructor runs first, so these widths replace the inherited column widths
            // for the wider screen.
            AssortmentExtCodeColumn.Width = 60;
            QtyNeedColumn.Width = 60;
            QtyFactColumn.Width = 60;
            AssortmentNameColumn.Width = 200;
        }
    }
}
