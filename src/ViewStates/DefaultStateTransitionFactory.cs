/*
 * Builds the navigation table for the view screens. Each entry maps a pair of the current view
 * state and a command to the view state that is shown next. Create puts every pair into a single
 * dictionary through one collection initializer and returns it to the caller. The class keeps no
 * fields, so calls share nothing and each call gets its own dictionary. The rows are grouped by
 * screen area with marker comments. Row order does not affect lookups, because a dictionary finds
 * entries by key and not by position.
 */
using System.Collections.Generic;
using ObmeMex.Initialization;
using ObmeMex.Ui.Logic.ViewStates;
using static ObmeMex.ViewStates.ViewStateMachine;

namespace ObmeMex.ViewStates
{
    /// <summary>
    /// The class holds no state of its own. Every instance builds an equal table, so a caller can
    /// create one instance and reuse it, or create one per use, and get the same result either way.
    /// </summary>
    public class DefaultStateTransitionFactory : IStateTransitionFactory
    {
        /// <summary>
        /// Each call allocates a new mutable dictionary, so a caller that adds or removes rows
        /// changes only its own copy. If a (state, command) pair is not listed, the dictionary has
        /// no entry for it: TryGetValue returns false and the indexer throws KeyNotFoundException.
        /// Example of a logon path: Startup with Start gives LogonForm, LogonForm with Next gives
        /// WelcomeForm, and WelcomeForm with Next gives MainMenu. Cancel then leads back one step
        /// at a time: MainMenu goes to WelcomeForm, WelcomeForm goes to LogonForm, and LogonForm
        /// goes to Startup.
        /// </summary>
        public IDictionary<StateTransition, ViewState> Create()
        {
            // The collection initializer calls Add once for each row, in the order written. If two
            // rows have StateTransition keys that compare equal, Create throws ArgumentException
            // at the second row instead of keeping either target. To change where a pair leads,
            // edit its existing row rather than adding another. Keys are matched by
            // StateTransition's own equality and hash code. Many child screens map two commands,
            // such as Cancel and OK, to the same parent, so both lead to the same menu. A row may
            // point a state back at itself: PageOutgoTransmit with Refresh stays on
            // PageOutgoTransmit.
            return new Dictionary<StateTransition, ViewState>
                       {
                          {new StateTransition(ViewState.Startup, Command.Start),  ViewState.LogonForm}, // start of session
                          {new StateTransition(ViewState.Startup, Command.OpenAdministration),  ViewState.AdministrationMenu},

                          // administration
                          {new StateTransition(ViewState.AdministrationMenu, Command.Cancel), ViewState.Startup},
                          {new StateTransition(ViewState.AdministrationMenu, Command.UpdateStaticData),  ViewState.UpdateForm},
                          {new StateTransition(ViewState.AdministrationMenu, Command.ShowDateTimeForm), ViewState.SetDateTime},
                          {new StateTransition(ViewState.AdministrationMenu, Command.EnterSetup), ViewState.SetupMenu},
                          {new StateTransition(ViewState.AdministrationMenu, Command.ChangePassword),  ViewState.ChangeLogonUserPasswordForm},
                          {new StateTransition(ViewState.AdministrationMenu, Command.ShowAbout),  ViewState.AboutForm},

                          {new StateTransition(ViewState.UpdateForm, Command.Cancel), ViewState.AdministrationMenu},
                          {new StateTransition(ViewState.UpdateForm, Command.OK), ViewState.AdministrationMenu},
                          {new StateTransition(ViewState.SetDateTime, Command.Cancel), ViewState.AdministrationMenu},
                          {new StateTransition(ViewState.SetDateTime, Command.OK), ViewState.AdministrationMenu},
                          {new StateTransition(ViewState.UpdateHelpForm, Command.Cancel), ViewState.AdministrationMenu},
                          {new StateTransition(ViewState.UpdateHelpForm, Command.OK), ViewState.AdministrationMenu},
                          {new StateTransition(ViewState.ChangeLogonUserPasswordForm, Command.Cancel), ViewState.AdministrationMenu},
                          {new StateTransition(ViewState.ChangeLogonUserPasswordForm, Command.OK), ViewState.AdministrationMenu},
                          {new StateTransition(ViewState.AboutForm, Command.Cancel), ViewState.AdministrationMenu},
                          {new StateTransition(ViewState.AboutForm, Command.OK), ViewState.AdministrationMenu},

                          // This is for the setup
                          {new StateTransition(ViewState.SetupMenu, Command.SelectPayGroup), ViewState.SetupSelectPayGroup},
                          {new StateTransition(ViewState.SetupMenu, Command.SelectVehicle), ViewState.SetupSelectVehicle},
                          {new StateTransition(ViewState.SetupMenu, Command.SelectDepot), ViewState.SetupSelectDepot},
                          {new StateTransition(ViewState.SetupMenu, Command.SelectPrinter), ViewState.SetupSelectPrinter},
                          {new StateTransition(ViewState.SetupMenu, Command.DatabaseUpdates), ViewState.SetupDatabaseUpdates},
                          {new StateTransition(ViewState.SetupMenu, Command.SelectScale), ViewState.SetupSelectScale},
                          {new StateTransition(ViewState.SetupMenu, Command.Cancel), ViewState.AdministrationMenu},
                          {new StateTransition(ViewState.SetupSelectPayGroup, Command.Cancel), ViewState.SetupMenu},
                          {new StateTransition(ViewState.SetupSelectPayGroup, Command.OK), ViewState.SetupMenu},
                          {new StateTransition(ViewState.SetupSelectVehicle, Command.Cancel), ViewState.SetupMenu},
                          {new StateTransition(ViewState.SetupSelectVehicle, Command.OK), ViewState.SetupMenu},
                          {new StateTransition(ViewState.SetupSelectDepot, Command.Cancel), ViewState.SetupMenu},
                          {new StateTransition(ViewState.SetupSelectDepot, Command.OK), ViewState.SetupMenu},
                          {new StateTransition(ViewState.SetupSelectPrinter, Command.Cancel), ViewState.SetupMenu},
                          {new StateTransition(ViewState.SetupSelectPrinter, Command.OK), ViewState.SetupMenu},
                          {new StateTransition(ViewState.SetupDatabaseUpdates, Command.Cancel), ViewState.SetupMenu},
                          {new StateTransition(ViewState.SetupDatabaseUpdates, Command.OK), ViewState.SetupMenu},

                          // logon
                          {new StateTransition(ViewState.LogonForm, Command.Cancel), ViewState.Startup},
                          {new StateTransition(ViewState.LogonForm, Command.Next), ViewState.WelcomeForm},
                          {new StateTransition(ViewState.WelcomeForm, Command.Cancel), ViewState.LogonForm},
                          {new StateTransition(ViewState.WelcomeForm, Command.Next), ViewState.MainMenu},

                          // main menu
                          {new StateTransition(ViewState.MainMenu, Command.Cancel), ViewState.WelcomeForm},
                          {new StateTransition(ViewState.MainMenu, Command.EnterTrailerMovement), ViewState.TrailerMovementSelectionType},
                          {new StateTransition(ViewState.MainMenu, Command.AddPalletMovement), ViewState.TrailerMovementPalletSSP},
                          {new StateTransition(ViewState.MainMenu, Command.EnterConfiguration), ViewState.Configuration},
                          {new StateTransition(ViewState.MainMenu, Command.EnterDispatching), ViewState.Dispatching},
                          {new StateTransition(ViewState.MainMenu, Command.EnterWeighingAndCollecting), ViewState.WeighingAndCollecting},
                          {new StateTransition(ViewState.MainMenu, Command.EnterBunkeringSupply), ViewState.BunkeringSupply},
                          {new StateTransition(ViewState.MainMenu, Command.EnterClosedLoop), ViewState.ClosedLoop},
                          {new StateTransition(ViewState.MainMenu, Command.ShowTripHistory), ViewState.TripHistory},

                          // start trailer movements

                          {new StateTransition(ViewState.TrailerMovementSelectionType, Command.Cancel), ViewState.MainMenu},
                          {new StateTransition(ViewState.TrailerMovementSelectionType, Command.Next), ViewState.TrailerMovementTrailer},
                          {new StateTransition(ViewState.TrailerMovementTrailer, Command.Cancel), ViewState.TrailerMovementSelectionType},
                          {new StateTransition(ViewState.TrailerMovementPalletSSP, Command.Cancel), ViewState.MainMenu},
                          {new StateTransition(ViewState.TrailerMovementPalletSSP, Command.Next), ViewState.TrailerMovementPalletConfirm},
                          {new StateTransition(ViewState.TrailerMovementPalletConfirm, Command.Cancel), ViewState.TrailerMovementPalletSSP},

                          // end trailer movements

                          // start configuration

                          {new StateTransition(ViewState.Configuration, Command.Cancel), ViewState.MainMenu},
                          {new StateTransition(ViewState.Configuration, Command.AddConsignmentNote), ViewState.ConfigurationConsignmentNote},
                          {new StateTransition(ViewState.Configuration, Command.CheckOut), ViewState.ConfigurationCheckOut},
                          {new StateTransition(ViewState.Configuration, Command.Next), ViewState.ConfigurationStop},
                          {new StateTransition(ViewState.Configuration, Command.ShowSummary), ViewState.ConfigurationSummary},
                          {new StateTransition(ViewState.ConfigurationConsignmentNote, Command.Cancel), ViewState.Configuration},
                          {new StateTransition(ViewState.ConfigurationConsignmentNote, Command.Accept), ViewState.Configuration},
                          {new StateTransition(ViewState.ConfigurationConsignmentNote, Command.Next), ViewState.ConfigurationConsignmentNoteConfirm},
                          {new StateTransition(ViewState.ConfigurationConsignmentNoteConfirm, Command.Cancel), ViewState.ConfigurationConsignmentNote},
                          {new StateTransition(ViewState.ConfigurationConsignmentNoteConfirm, Command.Next), ViewState.Configuration},
                          {new StateTransition(ViewState.ConfigurationCheckOut, Command.Cancel), ViewState.Configuration},
                          {new StateTransition(ViewState.ConfigurationCheckOut, Command.CheckOut), ViewState.Configuration},
                          {new StateTransition(ViewState.ConfigurationStop, Command.Cancel), ViewState.Configuration},
                          {new StateTransition(ViewState.ConfigurationStop, Command.Accept), ViewState.ConfigurationSourceDepot},
                          {new StateTransition(ViewState.ConfigurationStop, Command.AddOrderedLines), ViewState.ConfigurationOrderedLines},
                          {new StateTransition(ViewState.ConfigurationStop, Command.Next), ViewState.ConfigurationStopSelection},
                          {new StateTransition(ViewState.ConfigurationStop, Command.ShowStopDetails), ViewState.ConfigurationStopDetails},
                          {new StateTransition(ViewState.ConfigurationStopDetails, Command.Cancel), ViewState.ConfigurationStop},
                          {new StateTransition(ViewState.ConfigurationOrderedLines, Command.Cancel), ViewState.ConfigurationStop},
                          {new StateTransition(ViewState.ConfigurationOrderedLines, Command.OK), ViewState.ConfigurationStop},
                          {new StateTransition(ViewState.ConfigurationSourceDepot, Command.Cancel), ViewState.ConfigurationStop},
                          {new StateTransition(ViewState.ConfigurationSourceDepot, Command.Next), ViewState.ConfigurationStopSelection},
                          {new StateTransition(ViewState.ConfigurationSourceDepot, Command.AddConsignmentDate), ViewState.ConfigurationConsignmentDate},
                          {new StateTransition(ViewState.ConfigurationConsignmentDate, Command.Cancel), ViewState.ConfigurationSourceDepot},
                          {new StateTransition(ViewState.ConfigurationConsignmentDate, Command.Next), ViewState.ConfigurationStopSelection},
                          {new StateTransition(ViewState.ConfigurationStopSelection, Command.SelectStop), ViewState.ConfigurationStop},
                          {new StateTransition(ViewState.ConfigurationStopSelection, Command.SelectSourceDepot), ViewState.ConfigurationSourceDepot},
                          {new StateTransition(ViewState.ConfigurationSummary, Command.Cancel), ViewState.Configuration},
                          {new StateTransition(ViewState.ConfigurationSummary, Command.Next), ViewState.Configuration},

                          // end configuration

                          // start dispatching

                          {new StateTransition(ViewState.Dispatching, Command.Cancel), ViewState.MainMenu},
                          {new StateTransition(ViewState.Dispatching, Command.AddConsignmentNote), ViewState.DispatchingConsignmentNote},
                          {new StateTransition(ViewState.Dispatching, Command.CheckOut), ViewState.DispatchingCheckOut},
                          {new StateTransition(ViewState.Dispatching, Command.Next), ViewState.DispatchingOrderSelection},
                          {new StateTransition(ViewState.Dispatching, Command.ShowSummary), ViewState.DispatchingSummary},
                          {new StateTransition(ViewState.DispatchingOrderSelection, Command.Cancel), ViewState.Dispatching},
                          {new StateTransition(ViewState.DispatchingOrderSelection, Command.Accept), ViewState.DispatchingOrder},
                          {new StateTransition(ViewState.DispatchingOrderSelection, Command.ShowOrderDetailItems), ViewState.DispatchingOrderSelectionDetailItems},
                          {new StateTransition(ViewState.DispatchingOrderSelection, Command.Next), ViewState.DispatchingOrderSelectionSourceDepot},
                          {new StateTransition(ViewState.DispatchingCheckOut, Command.Cancel), ViewState.Dispatching},
                          {new StateTransition(ViewState.DispatchingCheckOut, Command.CheckOut), ViewState.Dispatching},
                          {new StateTransition(ViewState.DispatchingOrderSelectionDetailItems, Command.Cancel), ViewState.DispatchingOrderSelection},
                          {new StateTransition(ViewState.DispatchingOrderSelectionDetailItems, Command.OK), ViewState.DispatchingOrderSelection},
                          {new StateTransition(ViewState.DispatchingOrder, Command.Cancel), ViewState.DispatchingOrderSelection},
                          {new StateTransition(ViewState.DispatchingOrder, Command.Next), ViewState.DispatchingOrderSelectionSourceDepot},
                          {new StateTransition(ViewState.DispatchingConsignmentNote, Command.Cancel), ViewState.Dispatching},
                          {new StateTransition(ViewState.DispatchingConsignmentNote, Command.Accept), ViewState.Dispatching},
                          {new StateTransition(ViewState.DispatchingConsignmentNote, Command.Next), ViewState.DispatchingConsignmentNoteConfirm},
                          {new StateTransition(ViewState.DispatchingConsignmentNoteConfirm, Command.Cancel), ViewState.DispatchingConsignmentNote},
                          {new StateTransition(ViewState.DispatchingConsignmentNoteConfirm, Command.Next), ViewState.Dispatching},
                          {new StateTransition(ViewState.DispatchingOrderSelectionSourceDepot, Command.UseOrdersToDispatch), ViewState.DispatchingOrderSelection},
                          {new StateTransition(ViewState.DispatchingOrderSelectionSourceDepot, Command.CreateOrdersToDispatch), ViewState.DispatchingOrder},
                          {new StateTransition(ViewState.DispatchingSummary, Command.Cancel), ViewState.Dispatching},
                          {new StateTransition(ViewState.DispatchingSummary, Command.Next), ViewState.Dispatching},

                          // end dispatching

                          // start transitions for weighing and collecting

                          {new StateTransition(ViewState.WeighingAndCollecting, Command.Next), ViewState.WeighingAndCollectingStop},
                          {new StateTransition(ViewState.WeighingAndCollecting, Command.Cancel), ViewState.MainMenu},
                          {new StateTransition(ViewState.WeighingAndCollecting, Command.CheckOut), ViewState.WeighingAndCollectingTrip},
                          {new StateTransition(ViewState.WeighingAndCollecting, Command.AddConsignmentNote), ViewState.WeighingAndCollectingConsignmentNote},
                          {new StateTransition(ViewState.WeighingAndCollectingConsignmentNote, Command.Cancel), ViewState.WeighingAndCollecting},
                          {new StateTransition(ViewState.WeighingAndCollectingConsignmentNote, Command.Accept), ViewState.WeighingAndCollecting},
                          {new StateTransition(ViewState.WeighingAndCollectingTrip, Command.AddStop), ViewState.WeighingAndCollectingStop},
                          {new StateTransition(ViewState.WeighingAndCollectingTrip, Command.CaptureOrderable), ViewState.WeighingAndCollectingOrderable},
                          {new StateTransition(ViewState.WeighingAndCollectingTrip, Command.Cancel), ViewState.WeighingAndCollecting},
                          {new StateTransition(ViewState.WeighingAndCollectingStop, Command.Cancel), ViewState.WeighingAndCollecting},
                          {new StateTransition(ViewState.WeighingAndCollectingStop, Command.CaptureSSP), ViewState.WeighingAndCollectingSSP},
                          {new StateTransition(ViewState.WeighingAndCollectingStop, Command.Accept), ViewState.WeighingAndCollectingSourceDepot},
                          {new StateTransition(ViewState.WeighingAndCollectingStop, Command.CaptureWeight), ViewState.WeighingAndCollectingWeight},
                          {new StateTransition(ViewState.WeighingAndCollectingStop, Command.CaptureOrderable), ViewState.WeighingAndCollectingOrderable},
                          {new StateTransition(ViewState.WeighingAndCollectingWeight, Command.Cancel), ViewState.WeighingAndCollectingStop},
                          {new StateTransition(ViewState.WeighingAndCollectingWeight, Command.OK), ViewState.WeighingAndCollectingStop},
                          {new StateTransition(ViewState.WeighingAndCollectingOrderable, Command.CompleteTrip), ViewState.WeighingAndCollectingTrip},
                          {new StateTransition(ViewState.WeighingAndCollectingOrderable, Command.Done), ViewState.WeighingAndCollectingStop},
                          {new StateTransition(ViewState.WeighingAndCollectingOrderable, Command.Next), ViewState.WeighingAndCollectingStop},
                          {new StateTransition(ViewState.WeighingAndCollectingSourceDepot, Command.Cancel), ViewState.WeighingAndCollectingStop},
                          {new StateTransition(ViewState.WeighingAndCollectingSourceDepot, Command.Next), ViewState.WeighingAndCollectingSSP},
                          {new StateTransition(ViewState.WeighingAndCollectingSSP, Command.Previous), ViewState.WeighingAndCollectingSourceDepot},
                          {new StateTransition(ViewState.WeighingAndCollectingSSP, Command.Done), ViewState.WeighingAndCollectingStop},

                          // end weighing and collecting

                          // start Show Bunkering Supply

                          {new StateTransition(ViewState.BunkeringSupply, Command.Cancel), ViewState.MainMenu},
                          {new StateTransition(ViewState.BunkeringSupply, Command.AddLine), ViewState.BunkeringSupplyLine},
                          {new StateTransition(ViewState.BunkeringSupply, Command.Next), ViewState.BunkeringSupplyDropoff},
                          {new StateTransition(ViewState.BunkeringSupply, Command.ShowSummary), ViewState.BunkeringSupplySummary},
                          {new StateTransition(ViewState.BunkeringSupplyLine, Command.Cancel), ViewState.BunkeringSupply},
                          {new StateTransition(ViewState.BunkeringSupplyLine, Command.OK), ViewState.BunkeringSupply},
                          {new StateTransition(ViewState.BunkeringSupplyDropoff, Command.Cancel), ViewState.BunkeringSupply},
                          {new StateTransition(ViewState.BunkeringSupplySummary, Command.Cancel), ViewState.BunkeringSupply},

                          // stop Show Bunkering Supply

                          {new StateTransition(ViewState.SetupSelectScale, Command.Cancel), ViewState.SetupMenu},
                          {new StateTransition(ViewState.SetupSelectScale, Command.OK), ViewState.SetupMenu},

                          // start closed loop

                          {new StateTransition(ViewState.ClosedLoop, Command.Cancel), ViewState.MainMenu},
                          {new StateTransition(ViewState.ClosedLoop, Command.AddConsignmentNote), ViewState.ClosedLoopConsignmentNote},
                          {new StateTransition(ViewState.ClosedLoop, Command.Next), ViewState.ClosedLoopStop},
                          {new StateTransition(ViewState.ClosedLoop, Command.ShowSummary), ViewState.ClosedLoopSummary},
                          {new StateTransition(ViewState.ClosedLoopConsignmentNote, Command.Cancel), ViewState.ClosedLoop},
                          {new StateTransition(ViewState.ClosedLoopConsignmentNote, Command.Accept), ViewState.ClosedLoop},
                          {new StateTransition(ViewState.ClosedLoopConsignmentNote, Command.Next), ViewState.ClosedLoopConsignmentNoteConfirm},
                          {new StateTransition(ViewState.ClosedLoopConsignmentNoteConfirm, Command.Cancel), ViewState.ClosedLoopConsignmentNote},
                          {new StateTransition(ViewState.ClosedLoopConsignmentNoteConfirm, Command.Next), ViewState.ClosedLoop},
                          {new StateTransition(ViewState.ClosedLoopStop, Command.Cancel), ViewState.ClosedLoop},
                          {new StateTransition(ViewState.ClosedLoopStop, Command.Accept), ViewState.ClosedLoopSourceDepot},
                          {new StateTransition(ViewState.ClosedLoopStop, Command.Next), ViewState.ClosedLoopStopSelection},
                          {new StateTransition(ViewState.ClosedLoopSourceDepot, Command.Cancel), ViewState.ClosedLoopStop},
                          {new StateTransition(ViewState.ClosedLoopSourceDepot, Command.Next), ViewState.ClosedLoopStopSelection},
                          {new StateTransition(ViewState.ClosedLoopStopSelection, Command.ReturnToStop), ViewState.ClosedLoopStop},
                          {new StateTransition(ViewState.ClosedLoopStopSelection, Command.ReturnToSourceDepot), ViewState.ClosedLoopSourceDepot},
                          {new StateTransition(ViewState.ClosedLoopSummary, Command.Cancel), ViewState.ClosedLoop},
                          {new StateTransition(ViewState.ClosedLoopSummary, Command.Next), ViewState.ClosedLoop},

                          // end closed loop

                          {new StateTransition(ViewState.LogonForm, Command.ShowLogonHelp), ViewState.LogonHelpForm},
                          {new StateTransition(ViewState.LogonHelpForm, Command.Cancel), ViewState.LogonForm},
                          {new StateTransition(ViewState.TripHistory, Command.Cancel), ViewState.MainMenu},

                          // ObmeMex: start screens (the key is the presenter's own ViewState, which the machine looks up)
                          {new StateTransition(ViewState.PageStart, Command.ToIncomesList), ViewState.PageDivisions},
                          {new StateTransition(ViewState.PageStart, Command.ToSettings), ViewState.PageSettingsCategories},

                          {new StateTransition(ViewState.PageDivisions, Command.Next), ViewState.PageSprav},
                          {new StateTransition(ViewState.PageDivisions, Command.Menu), ViewState.PageDbFiles},
                          {new StateTransition(ViewState.PageDivisions, Command.PreviousView), ViewState.PageStart},

                          {new StateTransition(ViewState.DbFiles, Command.Back), ViewState.PageDivisions},

                          {new StateTransition(ViewState.PageSprav, Command.First), ViewState.PageChooseMode},
                          {new StateTransition(ViewState.PageSprav, Command.Back), ViewState.PageDivisions},

                          // ObmeMex: the mode menu leads to each mode's first screen
                          {new StateTransition(ViewState.PageChooseMode, Command.Nav_PageInventoryCreate), ViewState.PageInventoryList},
                          {new StateTransition(ViewState.PageChooseMode, Command.Nav_PageIncomeCreate), ViewState.PageIncomeList},
                          {new StateTransition(ViewState.PageChooseMode, Command.Nav_PageCheckPrices), ViewState.PageCheckPricesList},
                          {new StateTransition(ViewState.PageChooseMode, Command.Nav_PageOutgoCreate), ViewState.PageOutgoList},
                          {new StateTransition(ViewState.PageChooseMode, Command.Nav_PageQBusterActions), ViewState.PagePayCheck},
                          {new StateTransition(ViewState.PageChooseMode, Command.Nav_PageOrderCreate), ViewState.PageOrderList},
                          {new StateTransition(ViewState.PageChooseMode, Command.Nav_PageCheckMobilePrices), ViewState.PageCheckMobilePricesList},
                          {new StateTransition(ViewState.PageChooseMode, Command.Nav_TrustedAcceptance), ViewState.PageTrustedAcceptance},
                          {new StateTransition(ViewState.PageChooseMode, Command.NavBack), ViewState.PageSprav},

                          // ObmeMex: settings menu
                          {new StateTransition(ViewState.PageSettingsCategories, Command.SettingsCommon), ViewState.PageSettingsCommon},
                          {new StateTransition(ViewState.PageSettingsCategories, Command.SettingsTemplates), ViewState.PageSettingsTemplates},
                          {new StateTransition(ViewState.PageSettingsCategories, Command.SettingsWork), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.PageSettingsCategories, Command.SettingsRestrictions), ViewState.PageSettingsRestrictions},
                          {new StateTransition(ViewState.PageSettingsCategories, Command.SettingsScanners), ViewState.PageSettingsScanners},
                          {new StateTransition(ViewState.PageSettingsCategories, Command.Back), ViewState.PageStart},

                          {new StateTransition(ViewState.PageSettingsCommon, Command.Save), ViewState.PageSettingsCategories},
                          {new StateTransition(ViewState.PageSettingsCommon, Command.Back), ViewState.PageSettingsCategories},
                          {new StateTransition(ViewState.PageSettingsTemplates, Command.SettingsCanceled), ViewState.PageSettingsCategories},
                          {new StateTransition(ViewState.PageSettingsTemplates, Command.ToPreviousView), ViewState.PageSettingsCategories},
                          {new StateTransition(ViewState.PageSettingsRestrictions, Command.Back), ViewState.PageSettingsCategories},
                          {new StateTransition(ViewState.PageSettingsRestrictions, Command.BackToSettingCategories), ViewState.PageSettingsCategories},
                          {new StateTransition(ViewState.Settings, Command.GoBack), ViewState.PageSettingsCategories},
                          {new StateTransition(ViewState.Settings, Command.MoveBack), ViewState.PageSettingsCategories},

                          {new StateTransition(ViewState.LeftNavigation, Command.Inventarization), ViewState.PageSettingsInventory},
                          {new StateTransition(ViewState.LeftNavigation, Command.Income), ViewState.PageSettingsIncome},
                          {new StateTransition(ViewState.LeftNavigation, Command.PriceTicket), ViewState.PageSettingsCheckPrices},
                          {new StateTransition(ViewState.LeftNavigation, Command.Outgo), ViewState.PageSettingsOutgo},
                          {new StateTransition(ViewState.LeftNavigation, Command.PayCheck), ViewState.PageSettingsPayCheck},
                          {new StateTransition(ViewState.LeftNavigation, Command.Order), ViewState.PageSettingsOrder},
                          {new StateTransition(ViewState.LeftNavigation, Command.Back), ViewState.PageSettingsCategories},

                          {new StateTransition(ViewState.PageSettingsInventory, Command.System), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.PageSettingsInventory, Command.Cancel), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.PageSettingsIncome, Command.Ok), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.PageSettingsIncome, Command.Back), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.PageSettingsCheckPrices, Command.Save), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.PageSettingsCheckPrices, Command.Back), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.SettingsOutgo, Command.GoBack), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.SettingsOutgo, Command.GoBack2), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.PageSettingsPayCheck, Command.Back), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.PageSettingsPayCheck, Command.Cancel), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.PageContinueSettingsRetulenOrder, Command.MoveRoot), ViewState.PageSettingsDocCategories},
                          {new StateTransition(ViewState.PageContinueSettingsRetulenOrder, Command.MoveBack), ViewState.PageSettingsDocCategories},

                          // ObmeMex: incomes (merged from the area's rows)
                          // incomes (goods receipt)
                          {new StateTransition(ViewState.PageIncomeList, Command.Back), ViewState.PageChooseMode},
                          {new StateTransition(ViewState.PageIncomeList, Command.NewIncome), ViewState.PageIncomeCreate},
                          {new StateTransition(ViewState.PageIncomeList, Command.ReceiveIncomes), ViewState.PageIncomeReceiveDate},
                          {new StateTransition(ViewState.PageIncomeList, Command.TransmitIncome), ViewState.PageIncomeTransmit},
                          {new StateTransition(ViewState.PageIncomeList, Command.OpenSelectIncomeItem), ViewState.PageIncomeInfo},

                          {new StateTransition(ViewState.PageIncomeReceiveDate, Command.Back), ViewState.PageIncomeList},
                          {new StateTransition(ViewState.PageIncomeReceiveDate, Command.PageIncomesReceiveList), ViewState.PageIncomeReceiveSelect},
                          {new StateTransition(ViewState.PageIncomeReceiveDate, Command.IncomesReceiveIncomes), ViewState.PageIncomeList},

                          {new StateTransition(ViewState.PageIncomeReceiveSelect, Command.MoveBack), ViewState.PageIncomeReceiveDate},
                          {new StateTransition(ViewState.PageIncomeReceiveSelect, Command.ReceiveIncomes), ViewState.PageIncomeList},

                          {new StateTransition(ViewState.PageIncomeCreate, Command.NavBack), ViewState.PageIncomeList},
                          {new StateTransition(ViewState.PageIncomeCreate, Command.Nav_PageIncomeActions), ViewState.PageIncomeInfo},

                          {new StateTransition(ViewState.PageIncomeInfo, Command.Back), ViewState.PageIncomeList},
                          {new StateTransition(ViewState.PageIncomeInfo, Command.ChangeMainInfo), ViewState.PageIncomeInfoEdit},
                          {new StateTransition(ViewState.PageIncomeInfo, Command.ToIncomeInput), ViewState.PagePersistentIncomeItem},
                          {new StateTransition(ViewState.PageIncomeInfo, Command.ToIncomes), ViewState.PageIncomeItemList},
                          {new StateTransition(ViewState.PageIncomeInfo, Command.ToIncomeSummary), ViewState.PageIncomeSummary},

                          {new StateTransition(ViewState.PageIncomeInfoEdit, Command.Back), ViewState.PageIncomeInfo},
                          {new StateTransition(ViewState.PageIncomeInfoEdit, Command.ToInput), ViewState.PagePersistentIncomeItem},

                          {new StateTransition(ViewState.PageIncomeItemList, Command.BackRequested), ViewState.PageIncomeInfo},
                          {new StateTransition(ViewState.PageIncomeItemList, Command.DiscrepancyRequested), ViewState.PageIncomeItemDiscrepancy},
                          {new StateTransition(ViewState.PageIncomeItemList, Command.GotoGoodEnterRequested), ViewState.PagePersistentIncomeItem},

                          {new StateTransition(ViewState.PageIncomeItemDiscrepancy, Command.PreviousView), ViewState.PageIncomeItemList},
                          {new StateTransition(ViewState.PageIncomeItemDiscrepancy, Command.Next), ViewState.PagePersistentIncomeItem},

                          {new StateTransition(ViewState.PagePersistentIncomeItem, Command.None), ViewState.PageIncomeInfo},
                          {new StateTransition(ViewState.PagePersistentIncomeItem, Command.Back), ViewState.PageIncomeItemList},

                          {new StateTransition(ViewState.IncomeItemScanning, Command.ReturnToIncome), ViewState.PageIncomeInfo},
                          {new StateTransition(ViewState.IncomeItemScanning, Command.ReturnToIncomeItemContent), ViewState.PageIncomeItemList},

                          {new StateTransition(ViewState.PageIncomeSummary, Command.Back), ViewState.PageIncomeInfo},

                          {new StateTransition(ViewState.PageIncomeTransmit, Command.Back), ViewState.PageIncomeList},
                          {new StateTransition(ViewState.PageIncomeTransmit, Command.TransmittedIncomesSuccessfull), ViewState.PageIncomeList},

                          // trusted acceptance
                          {new StateTransition(ViewState.PageTrustedAcceptance, Command.Back), ViewState.PageChooseMode},

                          // ObmeMex: inventories (merged from the area's rows)
                          // inventories (stock-taking)
                          {new StateTransition(ViewState.PageInventoryList, Command.InventoryEdit), ViewState.PageInventoryInfo},
                          {new StateTransition(ViewState.PageInventoryList, Command.InventoryAdd), ViewState.PageInventoryCreate},
                          {new StateTransition(ViewState.PageInventoryList, Command.ReceiveInventories), ViewState.PageInventoryReceiveDate},
                          {new StateTransition(ViewState.PageInventoryList, Command.Back), ViewState.PageChooseMode},

                          {new StateTransition(ViewState.PageInventoryReceiveDate, Command.GoBack), ViewState.PageInventoryList},
                          {new StateTransition(ViewState.PageInventoryReceiveDate, Command.Inventory_InventoryList), ViewState.PageInventoryList},

                          {new StateTransition(ViewState.PageInventoryCreate, Command.Nav_PageInventoryActions), ViewState.PageInventoryGroup},
                          {new StateTransition(ViewState.PageInventoryCreate, Command.Nav_PageInventoryDivision), ViewState.PagePersistentInventoryItem},
                          {new StateTransition(ViewState.PageInventoryCreate, Command.NavBack), ViewState.PageInventoryList},

                          {new StateTransition(ViewState.PageInventoryGroup, Command.RESET), ViewState.PageInventoryList},
                          {new StateTransition(ViewState.PageInventoryGroup, Command.BACK_2), ViewState.PageInventoryInfo},
                          {new StateTransition(ViewState.PageInventoryGroup, Command.NAVIGATE_TO_ASSORTMENT_INPUT), ViewState.PagePersistentInventoryItem},

                          {new StateTransition(ViewState.PageInventoryInfo, Command.PageEditInventory), ViewState.PageInventoryInfoEdit},
                          {new StateTransition(ViewState.PageInventoryInfo, Command.PageListInventories), ViewState.PageInventoryItemList},
                          {new StateTransition(ViewState.PageInventoryInfo, Command.PageInventoryGroups), ViewState.PageInventoryGroup},
                          {new StateTransition(ViewState.PageInventoryInfo, Command.PageInventoryProduct), ViewState.PagePersistentInventoryItem},
                          {new StateTransition(ViewState.PageInventoryInfo, Command.PagePrevious), ViewState.PageInventoryList},

                          {new StateTransition(ViewState.PageInventoryInfoEdit, Command.MoveBack), ViewState.PageInventoryInfo},
                          {new StateTransition(ViewState.PageInventoryInfoEdit, Command.Execute), ViewState.PageInventoryInfo},

                          {new StateTransition(ViewState.PageInventoryItemList, Command.ShowPageEnterAmount), ViewState.PagePersistentInventoryItem},
                          {new StateTransition(ViewState.PageInventoryItemList, Command.Back), ViewState.PageInventoryInfo},

                          {new StateTransition(ViewState.PagePersistentInventoryItem, Command.BackFromPagePersistentInventoryItem), ViewState.PageInventoryInfo},
                          {new StateTransition(ViewState.PagePersistentInventoryItem, Command.BackFromPagePersistentInventoryRepeatItem), ViewState.PageInventoryItemList},

                          // PageInventoryItemPresenter: no factory creates it (orphan); its rows, for completeness
                          {new StateTransition(ViewState.InventoryItem, Command.InventoryItemSearchBack), ViewState.PageInventoryInfo},
                          {new StateTransition(ViewState.InventoryItem, Command.InventoryViewCommitBack), ViewState.PageInventoryItemList},

                          // ObmeMex: orders (merged from the area's rows)
                          // orders (заказы поставщикам). From-states are the presenters' own ViewState names
                          // (OrderList = PageOrderList, ReceiveOrderDate = PageOrderReceiveDate, ReceiveOrderList = PageOrderReceiveSelect,
                          //  ORDER_INFO = PageOrderInfo, PageOrdersTransmit = PageOrderTransmit, PagePersistentOrderItemView = PagePersistentOrderItem).
                          {new StateTransition(ViewState.OrderList, Command.AddOrderItem), ViewState.PageOrderInfo},
                          {new StateTransition(ViewState.OrderList, Command.Back), ViewState.PageChooseMode},
                          {new StateTransition(ViewState.OrderList, Command.ReceiveOrders), ViewState.PageOrderReceiveDate},
                          {new StateTransition(ViewState.OrderList, Command.SendOrders), ViewState.PageOrderTransmit},
                          {new StateTransition(ViewState.ReceiveOrderDate, Command.List), ViewState.PageOrderReceiveSelect},
                          {new StateTransition(ViewState.ReceiveOrderDate, Command.Back), ViewState.PageOrderList},
                          {new StateTransition(ViewState.ReceiveOrderDate, Command.Progress), ViewState.PageOrderList},
                          {new StateTransition(ViewState.ReceiveOrderList, Command.Back), ViewState.PageOrderReceiveDate},
                          {new StateTransition(ViewState.ReceiveOrderList, Command.List), ViewState.PageOrderList},
                          {new StateTransition(ViewState.ORDER_INFO, Command.NAVIGATE_TO_ASSORTMENT_INPUT), ViewState.PagePersistentOrderItem},
                          {new StateTransition(ViewState.ORDER_INFO, Command.NAVIGATE_TO_ASSORTMENT_LIST), ViewState.PageOrderItemList},
                          {new StateTransition(ViewState.ORDER_INFO, Command.BACK), ViewState.PageOrderList},
                          {new StateTransition(ViewState.PageOrderItemList, Command.Back), ViewState.PageOrderInfo},
                          {new StateTransition(ViewState.PageOrderItemList, Command.NAVIGATE_TO_ASSORTMENT_INPUT), ViewState.PagePersistentOrderItem},
                          {new StateTransition(ViewState.PagePersistentOrderItemView, Command.GoToSelectItemFromListView), ViewState.PageOrderInfo},
                          {new StateTransition(ViewState.PagePersistentOrderItemView, Command.GoToPersistentAddedItemListView), ViewState.PageOrderItemList},
                          {new StateTransition(ViewState.PageOrdersTransmit, Command.PageOrderList), ViewState.PageOrderList},
                          {new StateTransition(ViewState.PageOrdersTransmit, Command.PageOrderWaybillExpenseSelect), ViewState.PageOrderList},

                          // ObmeMex: outgoes (merged from the area's rows)
                          // outgoes (shipments); the entry row (PageChooseMode, Nav_PageOutgoCreate) -> PageOutgoList belongs to the mode menu
                          {new StateTransition(ViewState.PageOutgoList, Command.Forward), ViewState.PageOutgoInfo},
                          {new StateTransition(ViewState.PageOutgoList, Command.Create), ViewState.PageOutgoCreate},
                          {new StateTransition(ViewState.PageOutgoList, Command.Receive), ViewState.PageOutgoReceiveDate},
                          {new StateTransition(ViewState.PageOutgoList, Command.Transmit), ViewState.PageOutgoTransmit},
                          {new StateTransition(ViewState.PageOutgoList, Command.Back), ViewState.PageChooseMode},

                          {new StateTransition(ViewState.PageOutgoCreate, Command.NAVIGATE_TO_OUTGO_ASSORTMENT_INPUT), ViewState.PagePersistentOutgoItem},
                          {new StateTransition(ViewState.PageOutgoCreate, Command.BACK), ViewState.PageOutgoList},

                          {new StateTransition(ViewState.PageOutgoInfo, Command.EditOutgo), ViewState.PageOutgoInfoEdit},
                          {new StateTransition(ViewState.PageOutgoInfo, Command.AddOutgoItem), ViewState.PagePersistentOutgoItem},
                          {new StateTransition(ViewState.PageOutgoInfo, Command.Outgo), ViewState.PageOutgoItemList},
                          {new StateTransition(ViewState.PageOutgoInfo, Command.Back), ViewState.PageOutgoList},

                          {new StateTransition(ViewState.PageOutgoInfoEdit, Command.MoveBack), ViewState.PageOutgoInfo},
                          {new StateTransition(ViewState.PageOutgoInfoEdit, Command.MoveRoot), ViewState.PageOutgoInfo},

                          {new StateTransition(ViewState.PageOutgoItemList, Command.Goods_MoveToPageOutgoItemDetail), ViewState.PagePersistentOutgoItem},
                          {new StateTransition(ViewState.PageOutgoItemList, Command.GoBack), ViewState.PageOutgoInfo},

                          {new StateTransition(ViewState.PagePersistentOutgoItem, Command.MoveBackToPrevious), ViewState.PageOutgoItemList},
                          {new StateTransition(ViewState.PagePersistentOutgoItem, Command.MoveBack), ViewState.PageOutgoInfo},

                          {new StateTransition(ViewState.PageOutgoReceiveDate, Command.OutgoReceiveSelect), ViewState.PageOutgoReceiveSelect},
                          {new StateTransition(ViewState.PageOutgoReceiveDate, Command.OutgoReceive), ViewState.PageOutgoList},
                          {new StateTransition(ViewState.PageOutgoReceiveDate, Command.Back), ViewState.PageOutgoList},

                          {new StateTransition(ViewState.PageOutgoReceiveSelect, Command.OutgoReceiveSelect), ViewState.PageOutgoList},
                          {new StateTransition(ViewState.PageOutgoReceiveSelect, Command.Back), ViewState.PageOutgoReceiveDate},

                          {new StateTransition(ViewState.PageOutgoTransmit, Command.Refresh), ViewState.PageOutgoTransmit},
                          {new StateTransition(ViewState.PageOutgoTransmit, Command.Back), ViewState.PageOutgoList},

                          // ObmeMex: prices_paychecks (merged from the area's rows)
                          // price checks ("плохие ценники"), replenishment ("пополнение") and QBuster pay checks.
                          // From-states are the presenters' own ViewState names (aliases of the factory keys:
                          // CheckPriceList = PageCheckPricesList, CheckPricesInput = PageCheckPricesInput,
                          // CheckPricesList = PageCheckMobilePricesList, CreatePayCheck = PagePayCheck).
                          {new StateTransition(ViewState.CheckPriceList, Command.Back), ViewState.PageChooseMode},
                          {new StateTransition(ViewState.CheckPriceList, Command.CheckPriceSelect), ViewState.PageCheckPricesInput},
                          {new StateTransition(ViewState.CheckPricesInput, Command.Back), ViewState.PageCheckPricesList},
                          {new StateTransition(ViewState.CheckPricesList, Command.Back), ViewState.PageChooseMode},
                          {new StateTransition(ViewState.CheckPricesList, Command.Next), ViewState.PageCheckMobilePricesInput},
                          {new StateTransition(ViewState.PageCheckMobilePricesInput, Command.Back), ViewState.PageCheckMobilePricesList},
                          {new StateTransition(ViewState.CreatePayCheck, Command.Back), ViewState.PageChooseMode},
                          {new StateTransition(ViewState.CreatePayCheck, Command.EditPayCheckItem), ViewState.PagePayCheckItem},
                          {new StateTransition(ViewState.CreatePayCheck, Command.OpenPayCheckItemCreateMethodPage), ViewState.PagePayCheckItemAdd},
                          {new StateTransition(ViewState.CreatePayCheck, Command.TransmittedSuccessfully), ViewState.PagePayCheckPrint},
                          {new StateTransition(ViewState.PagePayCheckItem, Command.ShowPage), ViewState.PagePayCheck},
                          {new StateTransition(ViewState.PagePayCheckItem, Command.ShowAssortmentSearch), ViewState.PagePayCheck},
                          {new StateTransition(ViewState.PagePayCheckItemAdd, Command.Back), ViewState.PagePayCheck},
                          {new StateTransition(ViewState.PagePayCheckPrint, Command.Back), ViewState.PagePayCheck},
                          {new StateTransition(ViewState.PagePayCheckPrint, Command.Create), ViewState.PagePayCheck},
                      };
        }
    }
}
