using System;
using System.Collections.Generic;

namespace ObmeMex.Domain.Settings
{
    /// <summary>
    /// Создаёт настройки из хранилища. Шаблоны штрих-кодов поставщиков (заполняются при получении справочников)
    /// живут только в памяти и общие для всех созданных объектов настроек. Версия программы настройкам не нужна.
    /// </summary>
    public class SettingsFactory : ISettingsFactory
    {
        private readonly ISettingsRepository _repository;
        private readonly string _currentDir;
        private readonly ScreenResolution _screenResolution;
        private readonly List<SupplierBarcodeTemplate> _supplierBarcodeTemplates = new List<SupplierBarcodeTemplate>();

        public SettingsFactory(ISettingsRepository repository, Version version, string currentDir, ScreenResolution screenResolution)
        {
            if (repository == null) throw new ArgumentNullException("repository");
            if (currentDir == null) throw new ArgumentNullException("currentDir");
            _repository = repository;
            _currentDir = currentDir;
            _screenResolution = screenResolution;
        }

        public SettingsObject Create()
        {
            return new SettingsObject(_repository, _currentDir, _screenResolution, _supplierBarcodeTemplates);
        }
    }
}
