/*
 * Builds one sample employee with three deposit accounts and filled tax fields, then wraps each
 * account, withholding row and W4 row in its own maintenance model. Each model gets only the
 * employee and a row index. It prints the three grids, sets a few cells through the models and
 * reprints the rows it touched. The printers read every value through the models, never from the
 * employee directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.BusinessLogic.Maintenance;

namespace Sage.Zenvato.Payroll.Example
{
	/// <summary>
	/// Binds an employee to the three Employee Maintenance grids the way the view does, one model per
	/// row, prints them, then edits a few cells through the models.
	/// </summary>
	internal static class Program
	{
		private static void Main()
		{
			// The three accounts use one allocation method each, so the grid shows how Amount,
			// Percentage and Remainder rows fill the Percent and Fixed Amount columns.
			// LocalFilingStatus 9999 means no status, and StateFilingstatus 0 is the first name in
			// TaxInfoDefaults.FilingStatusArray.
			Employee employee = new Employee
			{
				CDirectDepositAccount = new List<EmployeeDirectDepositAccount>
				{
					new EmployeeDirectDepositAccount { AccountType = EmployeeDirectDepositAccount.AccountTypeType.Savings, RoutingNumber = "021000021", AccountNumber = "1234567", AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Amount, AmountPercentToDistribute = 150m, PreNoteStatus = EmployeeDirectDepositAccount.PreNoteStatusType.Approved, PreNoteStatusDate = new DateTime(2026, 1, 5) },
					new EmployeeDirectDepositAccount { AccountType = EmployeeDirectDepositAccount.AccountTypeType.Checking, RoutingNumber = "011000015", AccountNumber = "7654321", AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Percentage, AmountPercentToDistribute = 25m, PreNoteStatus = EmployeeDirectDepositAccount.PreNoteStatusType.Pending },
					new EmployeeDirectDepositAccount { AccountType = EmployeeDirectDepositAccount.AccountTypeType.Checking, RoutingNumber = "011000015", AccountNumber = "5550001", AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Remainder, PreNoteStatus = EmployeeDirectDepositAccount.PreNoteStatusType.NotSent }
				},
				SpecialAllow1 = 2, ExtraSpecial1 = 10m, Uses401k = true, Extra401k = 6m, ExtraDEPFSA = 2500m, DEPFSAStatus = 1,
				FedfilingStatus = 1, FedDependentAmt = 2000m, FedDeductionAmt = 500m, ExtraFIT = 20m,
				StateFilingstatus = 0, StateAllowances = 1, StateDependents = 2, TaxState = "TX", LocalFilingStatus = 9999, TaxLocality = "Travis, Austin ISD"
			};

			// The account value itself is unused; the index overload of Select supplies the list
			// position, which is all a model gets besides the employee.
			var deposits = employee.CDirectDepositAccount.Select((account, index) => new EmployeeMaintenanceDirectDepositInfoModel(employee, index)).ToList();
			// Withholding and W4 rows share one model type. The index is counted against RowName
			// here and W4RowName on the next line, with Count as the exclusive end, and each
			// printer reads only the properties of its own grid.
			var withholdings = Enumerable.Range(0, (int) EmployeeMaintenanceWithholdingInfoModel.RowName.Count).Select(index => new EmployeeMaintenanceWithholdingInfoModel(employee, index)).ToList();
			var w4s = Enumerable.Range(0, (int) EmployeeMaintenanceWithholdingInfoModel.W4RowName.Count).Select(index => new EmployeeMaintenanceWithholdingInfoModel(employee, index)).ToList();

			PrintDeposits(deposits);
			PrintWithholdings(withholdings);
			PrintW4s(w4s);

			Console.WriteLine("Edits: deposit 2 Percent = 40, deposit 1 Percent = 99 (dropped: an Amount account), Federal W4 filing status = Head of Household");
			deposits[1].Percent = 40m;
			// The first account uses the Amount method, so the tests expect this Percent write to
			// leave its 150 unchanged.
			deposits[0].Percent = 99m;
			// The name is stored as its position in TaxInfoDefaults.FilingStatusArray, which is 2
			// here.
			w4s[0].W4FilingStatus = "Head of Household";
			// Only the rows just edited are printed again.
			PrintDeposits(deposits.Take(2));
			PrintW4s(w4s.Take(1));
		}

		private static void PrintDeposits(IEnumerable<EmployeeMaintenanceDirectDepositInfoModel> rows)
		{
			Console.WriteLine("Direct deposit");
			PrintRow("Order", "Type", "Routing", "Account", "Method", "Percent", "Fixed Amount", "Prenote", "Status Date");
			foreach (var row in rows)
			{
				// An account with no prenote date prints a blank status date: the ?. call yields
				// null, and PrintRow turns null into an empty cell.
				PrintRow(row.AccountOrder, row.Type, row.RoutingNumber, row.BankAccountNumber, row.AllocationMethod, row.Percent, row.FixedAmount, row.PreStatusNote, row.StatusDate?.ToString("yyyy-MM-dd"));
			}
			Console.WriteLine();
		}

		private static void PrintWithholdings(IEnumerable<EmployeeMaintenanceWithholdingInfoModel> rows)
		{
			Console.WriteLine("Withholding");
			PrintRow("Field", "Filing Status", "Allowance", "Additional", "Percentage", "Catch Up", "FSA Amount");
			foreach (var row in rows)
			{
				PrintRow(row.PayrollFieldName, row.FilingStatus, row.Allowance, row.AdditionalWithholding, row.Percentage, row.CatchUp, row.FSAAmount);
			}
			Console.WriteLine();
		}

		private static void PrintW4s(IEnumerable<EmployeeMaintenanceWithholdingInfoModel> rows)
		{
			Console.WriteLine("W4");
			PrintRow("Field", "Filing Status", "Allowance", "Dependents", "Additional", "State/Locality", "Deductions", "Other Income");
			foreach (var row in rows)
			{
				PrintRow(row.W4PayrollFieldName, row.W4FilingStatus, row.W4Allowance, row.Dependents, row.W4AdditionalWithholding, row.State_Locality, row.Deductions, row.OtherIncome);
			}
			Console.WriteLine();
		}

		private static void PrintRow(params object[] cells)
		{
			// PadRight pads each cell to 18 characters but never cuts it, so a longer value pushes
			// the later columns to the right.
			Console.WriteLine(string.Join(" | ", cells.Select(cell => (cell ?? string.Empty).ToString().PadRight(18))));
		}
	}
}
