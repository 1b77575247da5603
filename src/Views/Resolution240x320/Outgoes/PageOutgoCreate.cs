using ObmeMex.Ui.Logic.Views.Outgoes;

namespace ObmeMex.Views.Resolution240x320.Outgoes
{
    /// <summary>
    /// Страница создания расходной накладной: та же, что и страница создания приходной накладной.
    /// </summary>
    public class PageOutgoCreate : ObmeMex.Views.Resolution240x320.Incomes.PageIncomeCreate, IPageOutgoCreateView
    {
        public PageOutgoCreate()
        {
            Name = "PageOutgoCreate";
        }
    }
}
