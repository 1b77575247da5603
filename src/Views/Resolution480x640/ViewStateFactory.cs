/*
 * Maps each ViewState value to a freshly built presenter for the 480x640 layout, wrapping a new
 * view instance it picks for that state. Create(ViewState) first asks the injected settings
 * factory for the current settings. For the item-list and income-discrepancy states, a show-mode
 * value from those settings decides which view class is built. The presenter and view are new on
 * every call, so nothing is shared or cached between calls. A second Create overload builds the
 * main form, also new on each call.
 */
using System;

using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;

using ObmeMex.Initialization;
using ObmeMex.Presenters;
using ObmeMex.Domain.Settings;

using ObmeMex.Presenters.CheckPrices;
using ObmeMex.Views.Resolution480x640.CheckPrices;
using ObmeMex.Presenters.Incomes;
using ObmeMex.Views.Resolution480x640.Incomes;
using ObmeMex.Presenters.Inventories;
using ObmeMex.Presenters.Orders;
using ObmeMex.Presenters.Outgoes;
using ObmeMex.Presenters.QBuster;
using ObmeMex.Presenters.Settings;
using ObmeMex.Views.Resolution480x640.Inventories;
using ObmeMex.Views.Resolution480x640.Orders;
using ObmeMex.Views.Resolution480x640.Outgoes;
using ObmeMex.Views.Resolution480x640.QBuster;
using ObmeMex.Views.Resolution480x640.Settings;
using ObmeMex.Presenters.TrustedAcceptance;
using ObmeMex.Views.Resolution480x640.TrustedAcceptance;

namespace ObmeMex.Views.Resolution480x640
{
    /// <summary>
    /// Stateless apart from the settings factory, so the same instance can be called repeatedly;
    /// each call yields independent presenter and view objects.
    /// </summary>
    public class ViewStateFactory : IViewStateFactory
    {
        #region IViewStateFactory Members

        /// <summary>
        /// Consulted on every Create(ViewState) call rather than once at construction, so a change
        /// to the show-mode settings affects the next page that is created.
        /// </summary>
        readonly ISettingsFactory _settingsFactory;

        public ViewStateFactory(ISettingsFactory settingsFactory)
        {
            // Rejecting null here means Create(ViewState) can call _settingsFactory without a
            // check of its own.
            if (settingsFactory == null)
            {
                throw new ArgumentNullException("settingsFactory");
            }
            _settingsFactory = settingsFactory;
        }

        /// <summary>
        /// Returns a presenter built around a new view for the requested state. States with no
        /// branch throw ArgumentException whose message is the literal "ViewState", not the
        /// parameter name. Callers should treat that exception as "this state has no page in this
        /// resolution".
        /// </summary>
        public Presenter Create(ViewState viewState)
        {
            // Settings are read before the switch, so the settings factory runs for every state.
            // That includes states that never use the result and states that end in an exception.
            var settings = _settingsFactory.Create();
            switch (viewState)
            {
                case ViewState.PageStart:
                    return new PageStartPresenter(new PageStart());
                case ViewState.PageDivisions:
                    return new PageDivisionsPresenter(new PageDivisions());
                case ViewState.PageSettingsCategories:
                    return new PageSettingsCategoriesPresenter(new PageSettingsCategories());
                case ViewState.PageSettingsDocCategories:
					return new PageSettingsDocCategoriesPresenter(new PageSettingsDocCategories());
                case ViewState.PageSettingsCommon:
					return new PageSettingsCommonPresenter(new PageSettingsCommon());
				case ViewState.PageSettingsTemplates:
					return new PageSettingsTemplatesPresenter(new PageSettingsTemplates());
                // PageSettingsDownload is a named enum value, but this factory treats it like an
                // unknown state and throws the same ArgumentException as the default branch.
                case ViewState.PageSettingsDownload:
                    throw new ArgumentException("ViewState");
				case ViewState.PageSettingsRestrictions:
					return new PageSettingsRestrictionsPresenter(new PageSettingsRestrictions());
                case ViewState.PageSettingsScanners:
					return new PageSettingsScannersPresenter(new PageSettingsScanners());
                case ViewState.PageSettingsInventory:
					return new PageSettingsInventoryPresenter(new PageSettingsInventory2());
                case ViewState.PageSettingsIncome:
					return new PageSettingsIncomePresenter(new PageSettingsIncome2());
                case ViewState.PageSettingsCheckPrices:
					return new PageSettingsCheckPricesPresenter(new PageSettingsCheckPrices());
                case ViewState.PageSettingsOutgo:
					return new PageSettingsOutgoPresenter(new PageSettingsOutgo2());
                case ViewState.PageSettingsPayCheck:
					return new PageSettingsPayCheckPresenter(new PageSettingsPayCheck());
                case ViewState.PageSprav:
                    return new PageSpravPresenter(new PageSprav());
                case ViewState.PageChooseMode:
                    return new PageChooseModePresenter(new PageChooseMode());
	            case ViewState.PageCheckPricesList:
					return new PageCheckPricesListPresenter(new PageCheckPricesList());
				case ViewState.PageCheckPricesInput:
					return new PageCheckPricesInputPresenter(new PageCheckPricesInput());
				case ViewState.PageIncomeList:
					return new PageIncomeListPresenter(new PageIncomeList());
				case ViewState.PageIncomeReceiveDate:
					return new PageIncomeReceiveDatePresenter(new PageIncomeReceiveDate());
				case ViewState.PageIncomeReceiveSelect:
					return new PageIncomeReceiveSelectPresenter(new PageIncomeReceiveSelect());
				case ViewState.PageIncomeInfo:
					return new PageIncomeInfoPresenter(new PageIncomeInfo());
				// The edit presenter reuses the PageIncomeInfo view class that the read-only info
				// state uses; only the presenter differs between the two states.
				case ViewState.PageIncomeInfoEdit:
					return new PageIncomeInfoEditPresenter(new PageIncomeInfo());
				case ViewState.PageIncomeCreate:
					return new PageIncomeCreatePresenter(new PageIncomeCreate());
				case ViewState.PageIncomeItemList:
                    // Both named modes are handled explicitly, and any other value falls back to
                    // the WListView variant. For example, an unrecognised mode value builds
                    // PageIncomeItemListWListView.
                    switch (settings.IncomeItemsShowMode)
                    {
                        case IncomeItemsShowMode.WListView:
                            return new PageIncomeItemListPresenter(new PageIncomeItemListWListView());
                        case IncomeItemsShowMode.ListViewStyle:
                            return new PageIncomeItemListPresenter(new PageIncomeItemList());
                        default:
					        return new PageIncomeItemListPresenter(new PageIncomeItemListWListView());
                    }
                case ViewState.PageIncomeItemDiscrepancy:
                    // Unlike the income item list above, the fallback here is the ListViewStyle
                    // view. An unrecognised mode therefore builds PageIncomeItemDiscrepancy, not
                    // the WListView variant, even though both states read the same
                    // IncomeItemsShowMode setting.
                    switch (settings.IncomeItemsShowMode)
                    {
                        case IncomeItemsShowMode.WListView:
                            return new PageIncomeItemDiscrepancyPresenter(new PageIncomeItemDiscrepancyWListView());
                        case IncomeItemsShowMode.ListViewStyle:
                            return new PageIncomeItemDiscrepancyPresenter(new PageIncomeItemDiscrepancy());
                        default:
                            return new PageIncomeItemDiscrepancyPresenter(new PageIncomeItemDiscrepancy());
                    }
				case ViewState.PagePersistentIncomeItem:
					return new PagePersistentIncomeItemPresenter(new PagePersistentIncomeItem());
				case ViewState.PageIncomeTransmit:
					return new PageIncomeTransmitPresenter(new PageIncomeTransmit());
				case ViewState.PageIncomeSummary:
					return new PageIncomeSummaryPresenter(new PageIncomeSummary());
				case ViewState.PageOutgoList:
					return new PageOutgoListPresenter(new PageOutgoList());
				case ViewState.PageOutgoReceiveDate:
					return new PageOutgoReceiveDatePresenter(new PageOutgoReceiveDate());
				case ViewState.PageOutgoReceiveSelect:
					return new PageOutgoReceiveSelectPresenter(new PageOutgoReceiveSelect());
				case ViewState.PageOutgoCreate:
					return new PageOutgoCreatePresenter(new PageOutgoCreate());
				case ViewState.PageOutgoItemList:
                    // The fallback for an unrecognised OutgoItemsShowMode is the ListViewStyle
                    // view PageOutgoItemList. That differs from the income, inventory and order
                    // item lists, whose fallback is their WListView view.
                    switch (settings.OutgoItemsShowMode)
                    {
                        case OutgoItemsShowMode.WListView:
                            return new PageOutgoItemListPresenter(new PageOutgoItemListWListView());
                        case OutgoItemsShowMode.ListViewStyle:
                            return new PageOutgoItemListPresenter(new PageOutgoItemList());
                        default:
					        return new PageOutgoItemListPresenter(new PageOutgoItemList());
                    }
				case ViewState.PageOutgoInfo:
					return new PageOutgoInfoPresenter(new PageOutgoInfo());
				case ViewState.PageOutgoTransmit:
					return new PageOutgoTransmitPresenter(new PageOutgoTransmit());
				// As with income, the outgo edit state wraps the same PageOutgoInfo view class as
				// the info state, with a different presenter.
				case ViewState.PageOutgoInfoEdit:
					return new PageOutgoInfoEditPresenter(new PageOutgoInfo());
				case ViewState.PagePersistentOutgoItem:
					return new PagePersistentOutgoItemPresenter(new PagePersistentOutgoItem());
	            case ViewState.PageInventoryList:
					return new PageInventoryListPresenter(new PageInventoryList());
				case ViewState.PageInventoryInfo:
					return new PageInventoryInfoPresenter(new PageInventoryInfo());
				// The inventory edit state also reuses the PageInventoryInfo view and swaps only
				// the presenter.
				case ViewState.PageInventoryInfoEdit:
					return new PageInventoryInfoEditPresenter(new PageInventoryInfo());
				case ViewState.PageInventoryCreate:
					return new PageInventoryCreatePresenter(new PageInventoryCreate());
				case ViewState.PageInventoryGroup:
					return new PageInventoryGroupPresenter(new PageInventoryGroup());
				case ViewState.PageInventoryItemList:
					// Handled like the income item list. WListView and any unrecognised value both
					// build PageInventoryItemListWListView, and only ListViewStyle builds
					// PageInventoryItemList.
					switch (settings.InventoryItemsShowMode)
					{
						case InventoryItemsShowMode.WListView:
							return new PageInventoryItemListPresenter(new PageInventoryItemListWListView());
						case InventoryItemsShowMode.ListViewStyle:
							return new PageInventoryItemListPresenter(new PageInventoryItemList());
						default:
							return new PageInventoryItemListPresenter(new PageInventoryItemListWListView());
					}
				case ViewState.PagePersistentInventoryItem:
					return new PagePersistentInventoryItemPresenter(new PagePersistentInventoryItem());
				case ViewState.PageInventoryReceiveDate:
					return new PageInventoryReceiveDatePresenter(new PageInventoryReceiveDate());
				case ViewState.PagePayCheck:
					return new PagePayCheckPresenter(new PagePayCheck());
				case ViewState.PagePayCheckItem:
					return new PagePayCheckItemPresenter(new PagePayCheckItem());
				case ViewState.PagePayCheckItemAdd:
					return new PagePayCheckItemAddPresenter(new PagePayCheckItemAdd());
				case ViewState.PagePayCheckPrint:
					return new PagePayCheckPrintPresenter(new PagePayCheckPrint());
				case ViewState.PageOrderInfo:
					return new PageOrderInfoPresenter(new PageOrderInfo());
				case ViewState.PageOrderItemList:
					// The fallback for an unrecognised OrderItemsShowMode is
					// PageOrderItemListWListView, the same as for the WListView value.
					switch (settings.OrderItemsShowMode)
					{
						case OrderItemsShowMode.WListView:
							return new PageOrderItemListPresenter(new PageOrderItemListWListView());
						case OrderItemsShowMode.ListViewStyle:
							return new PageOrderItemListPresenter(new PageOrderItemList());
						default:
							return new PageOrderItemListPresenter(new PageOrderItemListWListView());
					}
				case ViewState.PageOrderList:
					return new PageOrderListPresenter(new PageOrderList());
				case ViewState.PageOrderReceiveDate:
					return new PageOrderReceiveDatePresenter(new PageOrderReceiveDate());
				case ViewState.PageOrderReceiveSelect:
					return new PageOrderReceiveSelectPresenter(new PageOrderReceiveSelect());
				case ViewState.PageOrderTransmit:
					return new PageOrderTransmitPresenter(new PageOrderTransmit());
	            case ViewState.PagePersistentOrderItem:
					return new PagePersistentOrderItemPresenter(new PagePersistentOrderItem());
                case ViewState.PageSettingsOrder:
                    return new PageSettingsOrderPresenter(new PageSettingsOrder());
	            case ViewState.PageDbFiles:
		            return new PageDbFilesPresenter(new PageDbFiles());
	            case ViewState.PageCheckMobilePricesList:
                    return new PageCheckMobilePricesListPresenter(new PageCheckMobilePricesList());
	            case ViewState.PageCheckMobilePricesInput:
                    return new PageCheckMobilePricesInputPresenter(new PageCheckMobilePricesInput());
	            case ViewState.PageTrustedAcceptance:
		            return new PageTrustedAcceptancePresenter(new PageTrustedAcceptance());
                // This catches every enum value without a case above, including numeric values
                // cast to ViewState that match no named member.
                default:
                    throw new ArgumentException("ViewState");
            }
        }

        /// <summary>
        /// A separate overload with no parameters that ignores the settings factory. It returns a
        /// new MainForm on each call, so callers that need a single main form must keep the
        /// instance themselves.
        /// </summary>
        public IMainForm Create()
        {
            return new MainForm();
        }

        #endregion
    }
}
