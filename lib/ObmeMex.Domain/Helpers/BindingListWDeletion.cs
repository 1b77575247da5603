using System.ComponentModel;

namespace ObmeMex.Domain.Helpers
{
    /// <summary>
    /// Список для привязки, из которого можно удалять строки, но нельзя добавлять новые.
    /// </summary>
    public class BindingListWDeletion<T> : BindingList<T>
    {
        public BindingListWDeletion()
        {
            AllowNew = false;
            AllowRemove = true;
        }
    }
}
