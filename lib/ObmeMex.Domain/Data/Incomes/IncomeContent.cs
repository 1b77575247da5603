namespace ObmeMex.Domain.Data.Incomes
{
    /// <summary>Что можно делать с содержимым накладной.</summary>
    public class IncomeContent
    {
        private readonly Income _income;

        public IncomeContent(Income income)
        {
            _income = income;
        }

        /// <summary>Можно ли добавлять в накладную товары, которых нет в её строках.</summary>
        public bool CanAddAssortments()
        {
            return _income.CanAddAssortments;
        }
    }

    /// <summary>Сведения поставщика о строке накладной.</summary>
    public class IncomeItemContent
    {
        private readonly IncomeItem _item;

        public IncomeItemContent(IncomeItem item)
        {
            _item = item;
        }

        public string veDateBirth()
        {
            return _item == null ? null : _item.veDateBirth;
        }

        public string dPost()
        {
            return _item == null ? null : _item.dPost;
        }
    }
}
