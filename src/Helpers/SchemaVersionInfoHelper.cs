using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Helpers
{
	/// <summary>
	/// Shows a modal warning when the database schema version differs from the version this build
	/// expects, and tells the caller whether they differed.
	/// </summary>
	public static class SchemaVersionInfoHelper
	{
		/// <summary>
		/// Функция выводит сообщение-предупреждение о несовпадении версии схемы БД с версией БД, на которой работает данная версия приложения.
		/// </summary>
		/// <param name="schemaVersion">Версия схемы БД, с которой работает клиентское приложение.</param>
		/// <param name="crudVersion">Версия схемы БД, на которую работает данная версия приложения.</param>
		/// <returns>True - если версии не совпадают, False - если совпадают.</returns>
		public static bool ShowWarnIfSchemaVersionDidntMatch(IDialogPresenter dialogPresenter, Version schemaVersion, Version crudVersion)
		{
		    if (dialogPresenter == null)
		    {
		        throw new ArgumentNullException("dialogPresenter");
		    }

			if (schemaVersion == null)
			{
				throw new ArgumentNullException("schemaVersion");
			}

			if (crudVersion == null)
			{
				throw new ArgumentNullException("crudVersion");
			}

			// Если версии равны, то всё хорошо.
			if (schemaVersion == crudVersion)
			{
				// System.Version compares every component, and an unset build number counts as -1.
				// So 1.2 and 1.2.0 are not equal, and 1.2 sorts below 1.2.0.
				return false;
			}

			// Если версия схемы ниже версии CRUD, то это катастрофа.
			if (schemaVersion < crudVersion)
			{
                dialogPresenter.ShowWarnMessage("Версия схемы БД не соответствует необходимому минимуму, чего быть не должно - необходимо связаться с разработчиками для решения этой проблемы.", "Предупреждение");
				return true;
			}

			// Версия схемы выше версии CRUD. Хотя на этой версии программа и может работать, но возможны проблемы.
            dialogPresenter.ShowWarnMessage("Версия схемы БД выше, чем может понять данная версия мобильного приложения. Это говорит о том, что необходимо обновить мобильное приложение до более свежей версии. Если этого не сделать, то могут быть проблемы с работоспособностью приложения.", "Предупреждение");
			// This is reached only when the schema is newer. It still returns true, so the result
			// alone does not show which warning appeared.
			return true;
		}
	}
}
