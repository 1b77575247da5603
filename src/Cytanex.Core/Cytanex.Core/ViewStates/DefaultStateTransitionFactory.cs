using System.Collections.Generic;
using ObmeMex.Initialization;
using ObmeMex.Ui.Logic.ViewStates;
using ViewStateMachine;

namespace ObmeMex.ViewStates
{
    public class DefaultStateTransitionFactory : IStateTransitionFactory
    {
        public IDictionary<StateTransition, ViewState> Create()
        {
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
                      };
        }
    }
}
