/*
 * Edits the price-ticket settings: the barcode prefix, the maximum ticket age, the warning age and
 * two manual-input flags. Activate snapshots the current Settings as strings in the same format
 * shown in the view, so HaveSettingsChanged can compare text to decide whether leaving needs
 * confirmation. Save runs ValidateView, then writes each value to the settings repository, numbers
 * in normalized form. It navigates with the Save command unless validation failed; a repository
 * error is shown and logged, but navigation still happens.
 */
using System;
using System.Globalization;
using ObmeMex.Domain.Settings;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Presenters.Settings
{
	public class PageSettingsCheckPricesPresenter : Presenter
	{
		#region Fields
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(PageSettingsCheckPricesPresenter));

		private readonly IPageSettingsCheckPricesView _currentView;

		/// <summary>
		/// Snapshots taken in Activate; they are compared as text with the view fields, so they
		/// must use the exact formatting the view receives.
		/// </summary>
		private string _priceTicketPrefix;
		private string _priceTicketMaxDays;
		private string _priceTicketWarnDays;
		#endregion

		#region Constructors...
		public PageSettingsCheckPricesPresenter(IPageSettingsCheckPricesView currentView)
			: base(currentView)
		{
			_currentView = currentView;

			BindViewEvents();
		}
		#endregion

		#region IPresenter implementaion...
		public override ViewState ViewState { get { return ViewState.PageSettingsCheckPrices; } }
		#endregion

		#region Base Presenter implementation...
		public override string PageTitle { get { return "Настройки ценников"; } }

		public override void Activate(ViewState viewState)
		{
			// The prefix is zero-padded to at least two digits, so 7 is shown as "07"; a null
			// setting becomes an empty string.
			_priceTicketPrefix = Settings.PriceTicketPrefix == null ? string.Empty : string.Format("{0:00}", Settings.PriceTicketPrefix.Value);
			_priceTicketMaxDays = Settings.PriceTicketMaxDays == null ? string.Empty : Convert.ToString(Settings.PriceTicketMaxDays.Value);
			_priceTicketWarnDays = Settings.PriceTicketWarnDays == null ? string.Empty : Convert.ToString(Settings.PriceTicketWarnDays.Value);

			_currentView.PriceTicketPrefix = _priceTicketPrefix;
			_currentView.PriceTicketMaxDays = _priceTicketMaxDays;
			_currentView.PriceTicketWarnDays = _priceTicketWarnDays;
			_currentView.AllowManualInputBarcode = Settings.AllowCheckPricesManualInputBarcode;
			_currentView.AllowManualInputExtCode = Settings.AllowCheckPricesManualInputExtCode;
		}

		private void BindViewEvents()
		{
			_currentView.SaveEvent += (s, e) =>
				{
					var repository = Container.ResolveSettingsRepository();

					try
					{
						// Invalid input leaves the page as it is; ValidateView has already told
						// the user what is wrong.
						if (ValidateView())
						{
							// Values are stored normalized, so "07" is saved as "5"-style plain
							// digits like "7"; text that converts to no number is saved as null.
							repository.SetSetting(SettingName.PriceTicketPrefix, GetIntValueAsString(_currentView.PriceTicketPrefix));
							repository.SetSetting(SettingName.PriceTicketMaxDays, GetIntValueAsString(_currentView.PriceTicketMaxDays));
							repository.SetSetting(SettingName.PriceTicketWarnDays, GetIntValueAsString(_currentView.PriceTicketWarnDays));
							// Invariant culture keeps the flags as "True"/"False" regardless of
							// device locale.
							repository.SetSetting(SettingName.AllowCheckPricesManualInputBarcode, _currentView.AllowManualInputBarcode.ToString(CultureInfo.InvariantCulture));
							repository.SetSetting(SettingName.AllowCheckPricesManualInputExtCode, _currentView.AllowManualInputExtCode.ToString(CultureInfo.InvariantCulture));
						}
						else
						{
							return;
						}
					}
					catch (Exception ex)
					{
						DialogPresenter.ShowErrorMessage("Ошибка сохранения настроек.");
						Log.Error("Ошибка сохранения настроек.", ex);
					}

					// Reached after a successful save and also after a repository error, when some
					// settings may already have been written.
					MoveNext(Ui.Logic.ViewStates.Command.Save);
				};

			_currentView.BackEvent += (s, e) =>
				{
					// Leaves at once when nothing differs from the snapshot; otherwise only after
					// the user confirms discarding the changes.
					if (!HaveSettingsChanged || DialogPresenter.ShowQuestion("Выйти без сохранения настроек?", "Вопрос"))
					{
						MoveNext(Ui.Logic.ViewStates.Command.Back);
					}
				};
		}

		public override void Deactivate(ViewState viewState)
		{

		}
		#endregion

		#region Methods...
		/// <summary>
		/// The conversion's success flag is ignored; the result is null whenever no number came
		/// back. Save calls it only after ValidateView has accepted the same texts.
		/// </summary>
		private string GetIntValueAsString(string val)
		{
			int? number;
			DataConversion.TryConvert(val, out number);
			return number == null ? null : Convert.ToString(number.Value);
		}

		/// <summary>
		/// Each field must convert, and a number present must not be negative; an empty field
		/// passes as null. The first failing check shows its message and stops.
		/// </summary>
		private bool ValidateView()
		{
			int? priceTicketPrefix;

			if (!DataConversion.TryConvert(_currentView.PriceTicketPrefix, out priceTicketPrefix))
			{
				DialogPresenter.ShowInfoMessage("Префикс ШК для распознавания ценника должен либо отсутствовать (тогда распознавания не будет), либо быть целым положительным числом не более двузначного.", "Ошибка");
				return false;
			}

			if (priceTicketPrefix != null && priceTicketPrefix < 0)
			{
				DialogPresenter.ShowInfoMessage("Префикс ШК для распознавания ценника должен либо отсутствовать (тогда распознавания не будет), либо быть целым положительным числом не более двузначного.", "Ошибка");
				return false;
			}

			int? maxPriceTicketDays;

			if (!DataConversion.TryConvert(_currentView.PriceTicketMaxDays, out maxPriceTicketDays))
			{
				DialogPresenter.ShowInfoMessage("Максимальное количество дней годности ценника должно быть либо целым положительным числом, либо отсутстовать (в этом случае контролироваться годность ценника не будет).", "Ошибка");
				return false;
			}

			if (maxPriceTicketDays != null && maxPriceTicketDays < 0)
			{
				DialogPresenter.ShowInfoMessage("Максимальное количество дней годности ценника должно быть либо целым положительным числом, либо отсутстовать (в этом случае контролироваться годность ценника не будет).", "Ошибка");
				return false;
			}

			int? warnPriceTicketDays;

			if (!DataConversion.TryConvert(_currentView.PriceTicketWarnDays, out warnPriceTicketDays))
			{
				DialogPresenter.ShowInfoMessage("Количество дней для предупреждения должно быть либо целым положительным числом, либо отсутстовать (в этом случае предупреждений не будет).", "Ошибка");
				return false;
			}

			if (warnPriceTicketDays != null && warnPriceTicketDays < 0)
			{
				DialogPresenter.ShowInfoMessage("Количество дней для предупреждения должно быть либо целым положительным числом, либо отсутстовать (в этом случае предупреждений не будет).", "Ошибка");
				return false;
			}

			// Checked only when both day limits are given: max 10 with warn 10 is rejected, max 10
			// with warn 3 passes.
			if (maxPriceTicketDays != null && warnPriceTicketDays != null)
				if (maxPriceTicketDays <= warnPriceTicketDays)
				{
					DialogPresenter.ShowInfoMessage("Количество дней для предупреждения должно быть меньше количества дней годности ценника, иначе эта настройка теряет практическую ценность.", "Ошибка");
					return false;
				}

			return true;
		}
		#endregion

		#region Properties...
		/// <summary>
		/// Text fields are compared with the Activate snapshots, and the flags directly with the
		/// current Settings values.
		/// </summary>
		private bool HaveSettingsChanged
		{
			get
			{
				return (
					   _currentView.PriceTicketPrefix != _priceTicketPrefix ||
					   _currentView.PriceTicketMaxDays != _priceTicketMaxDays ||
					   _currentView.PriceTicketWarnDays != _priceTicketWarnDays ||
					   _currentView.AllowManualInputBarcode != Settings.AllowCheckPricesManualInputBarcode ||
					   _currentView.AllowManualInputExtCode != Settings.AllowCheckPricesManualInputExtCode
					   );
			}
		}
		#endregion
	}
}
