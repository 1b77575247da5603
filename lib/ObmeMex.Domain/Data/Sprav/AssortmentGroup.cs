namespace ObmeMex.Domain.Data.Sprav
{
    /// <summary>
    /// Группа товаров справочника (дерево: ParentId - ключ родителя, null у корневых).
    /// </summary>
    public class AssortmentGroup
    {
        public Key Key { get; set; }

        public string Name { get; set; }

        public Key ParentId { get; set; }

        /// <summary>Число дочерних групп.</summary>
        public long ChildCount { get; set; }
    }
}
