using System.IO;

namespace ObmeMex.Domain.Data.Sprav
{
    /// <summary>
    /// Подразделение (магазин, склад), с базами которого работает терминал.
    /// Равенство по Id: подразделение служит ключом словарей источников данных.
    /// </summary>
    public class Division
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string ExtCode { get; set; }

        /// <summary>
        /// Папка баз данных подразделения внутри папки баз данных терминала (по коду подразделения, как у списка файлов БД).
        /// </summary>
        public string GetDbDirectory(string databaseDirectoryPath)
        {
            return Path.Combine(databaseDirectoryPath, ExtCode);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Division;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
