/*
 * Checks that the maintenance models map each grid row onto its own employee fields, both when
 * reading and when writing. Each test builds a fresh employee, wraps it in models by row index,
 * compares the visible cells as an object array, edits through the models and then inspects the
 * employee directly. Edits that don't fit a row, such as a figure outside the account's allocation
 * method, an unknown account type or an unknown filing status, are expected to be dropped or
 * stored as 9999. Missing data is expected to read as blank cells.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.BusinessLogic.Maintenance;
using Xunit;
using Row = Sage.Zenvato.Payroll.BusinessLogic.Maintenance.EmployeeMaintenanceWithholdingInfoModel.RowName;
using W4Row = Sage.Zenvato.Payroll.BusinessLogic.Maintenance.EmployeeMaintenanceWithholdingInfoModel.W4RowName;

namespace Tests
{
	public class PayrollModelTests
	{
		/// <summary>
		/// The three accounts cover the Amount, Percentage and Remainder methods. The third sets
		/// nothing else, so its type, routing and account cells keep their defaults.
		/// </summary>
		private static Employee EmployeeWithAccounts()
		{
			return new Employee
			{
				CDirectDepositAccount = new List<EmployeeDirectDepositAccount>
				{
					new EmployeeDirectDepositAccount { AccountType = EmployeeDirectDepositAccount.AccountTypeType.Savings, RoutingNumber = "021000021", AccountNumber = "111", AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Amount, AmountPercentToDistribute = 150m, PreNoteStatus = EmployeeDirectDepositAccount.PreNoteStatusType.Approved, PreNoteStatusDate = new DateTime(2026, 1, 5) },
					new EmployeeDirectDepositAccount { AccountType = EmployeeDirectDepositAccount.AccountTypeType.Checking, RoutingNumber = "011000015", AccountNumber = "222", AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Percentage, AmountPercentToDistribute = 25m, PreNoteStatus = EmployeeDirectDepositAccount.PreNoteStatusType.NotSent },
					new EmployeeDirectDepositAccount { AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Remainder, PreNoteStatus = EmployeeDirectDepositAccount.PreNoteStatusType.Rejected }
				}
			};
		}

		/// <summary>
		/// Both helpers build the same model type; only the enum the index comes from differs, and
		/// that decides which property set the test reads.
		/// </summary>
		private static EmployeeMaintenanceWithholdingInfoModel Withholding(Employee employee, Row row)
		{
			return new EmployeeMaintenanceWithholdingInfoModel(employee, (int) row);
		}

		private static EmployeeMaintenanceWithholdingInfoModel W4(Employee employee, W4Row row)
		{
			return new EmployeeMaintenanceWithholdingInfoModel(employee, (int) row);
		}

		[Fact]
		public void DirectDepositRowsShowAndEditTheirOwnAccount()
		{
			Employee employee = EmployeeWithAccounts();
			EmployeeMaintenanceDirectDepositInfoModel first = new EmployeeMaintenanceDirectDepositInfoModel(employee, 0);
			EmployeeMaintenanceDirectDepositInfoModel second = new EmployeeMaintenanceDirectDepositInfoModel(employee, 1);
			EmployeeMaintenanceDirectDepositInfoModel third = new EmployeeMaintenanceDirectDepositInfoModel(employee, 2);

			// An Amount account is expected to show 0 as Percent and its figure as Fixed Amount,
			// and AccountOrder is the list index plus one, as text.
			Assert.Equal(new object[] { "1", "Savings", "021000021", "111", "Amount", 0m, 150m, "Approved", new DateTime(2026, 1, 5) },
				new object[] { first.AccountOrder, first.Type, first.RoutingNumber, first.BankAccountNumber, first.AllocationMethod, first.Percent, first.FixedAmount, first.PreStatusNote, first.StatusDate });
			// The Percentage method is expected to read as "Percent", and NotSent as "Not Sent"
			// with a space.
			Assert.Equal(new object[] { "2", "Checking", "Percent", 25m, 0m, "Not Sent", null },
				new object[] { second.AccountOrder, second.Type, second.AllocationMethod, second.Percent, second.FixedAmount, second.PreStatusNote, second.StatusDate });
			Assert.Equal(new object[] { "3", "Remainder", 0m, "Rejected" }, new object[] { third.AccountOrder, third.AllocationMethod, third.FixedAmount, third.PreStatusNote });

			// Every edit goes through the second and third models, so the first account must come
			// out unchanged.
			second.Type = "Savings";
			second.RoutingNumber = "999";
			second.BankAccountNumber = "333";
			second.Percent = 40m;
			third.AllocationMethod = "Amount";
			third.FixedAmount = 12.5m;

			EmployeeDirectDepositAccount edited = employee.CDirectDepositAccount[1];
			Assert.Equal(EmployeeDirectDepositAccount.AccountTypeType.Savings, edited.AccountType);
			Assert.Equal("999", edited.RoutingNumber);
			Assert.Equal("333", edited.AccountNumber);
			Assert.Equal(40m, edited.AmountPercentToDistribute);
			Assert.Equal(EmployeeDirectDepositAccount.AllocationMethodType.Amount, employee.CDirectDepositAccount[2].AllocationMethod);
			Assert.Equal(12.5m, employee.CDirectDepositAccount[2].AmountPercentToDistribute);
			// Row 0 keeping its routing number shows that each model writes only to its own
			// account.
			Assert.Equal("021000021", employee.CDirectDepositAccount[0].RoutingNumber);
		}

		[Fact]
		public void DirectDepositDropsAFigureEditOutsideItsMethod()
		{
			Employee employee = EmployeeWithAccounts();

			// Each figure lands in the column that doesn't match the account's method (150 Amount,
			// 25 Percentage, Remainder), and the type name isn't one of the enum's names.
			new EmployeeMaintenanceDirectDepositInfoModel(employee, 0).Percent = 99m;
			new EmployeeMaintenanceDirectDepositInfoModel(employee, 1).FixedAmount = 99m;
			new EmployeeMaintenanceDirectDepositInfoModel(employee, 2).FixedAmount = 99m;
			new EmployeeMaintenanceDirectDepositInfoModel(employee, 1).Type = "Money Market";

			Assert.Equal(150m, employee.CDirectDepositAccount[0].AmountPercentToDistribute);
			Assert.Equal(25m, employee.CDirectDepositAccount[1].AmountPercentToDistribute);
			// A Remainder account accepts neither figure, so its amount stays at the default 0.
			Assert.Equal(0m, employee.CDirectDepositAccount[2].AmountPercentToDistribute);
			Assert.Equal(EmployeeDirectDepositAccount.AccountTypeType.Checking, employee.CDirectDepositAccount[1].AccountType);
		}

		[Fact]
		public void DirectDepositGettersAreEmptyWithoutAnEmployeeOrAccounts()
		{
			// Both a null employee and one whose account list is null are expected to read as
			// empty strings, zeros and a null date, while the order still reads "1".
			foreach (Employee employee in new[] { null, new Employee() })
			{
				EmployeeMaintenanceDirectDepositInfoModel row = new EmployeeMaintenanceDirectDepositInfoModel(employee, 0);

				Assert.Equal(new object[] { "1", "", "", "", "", 0m, 0m, "", null },
					new object[] { row.AccountOrder, row.Type, row.RoutingNumber, row.BankAccountNumber, row.AllocationMethod, row.Percent, row.FixedAmount, row.PreStatusNote, row.StatusDate });
			}
		}

		[Fact]
		public void WithholdingRowsReadAndWriteTheirOwnColumns()
		{
			// DEPFSAStatus 2 is "Head of Household", the third name in
			// TaxInfoDefaults.FilingStatusArray.
			Employee employee = new Employee { SpecialAllow3 = 2, ExtraSpecial3 = 15m, Extra403b = 6m, Uses403b = true, ExtraMEDFSA = 900m, DEPFSAStatus = 2 };

			Assert.Equal("Special 3", Withholding(employee, Row.Special3).PayrollFieldName);
			Assert.Equal("Medical FSA", Withholding(employee, Row.MedicalFSA).PayrollFieldName);
			// Count is one past the last row, and its name is expected to read as empty instead of
			// failing.
			Assert.Equal("", Withholding(employee, Row.Count).PayrollFieldName);

			EmployeeMaintenanceWithholdingInfoModel special = Withholding(employee, Row.Special3);
			// The special row reads its filing status as an empty string, while cells that don't
			// belong to it read as null.
			Assert.Equal(new object[] { "", (ushort) 2, 15m, null, null, null }, new object[] { special.FilingStatus, special.Allowance, special.AdditionalWithholding, special.Percentage, special.CatchUp, special.FSAAmount });
			EmployeeMaintenanceWithholdingInfoModel plan = Withholding(employee, Row.b403);
			Assert.Equal(new object[] { null, null, 6m, true, null }, new object[] { plan.Allowance, plan.AdditionalWithholding, plan.Percentage, plan.CatchUp, plan.FSAAmount });
			EmployeeMaintenanceWithholdingInfoModel dependentCare = Withholding(employee, Row.DependentCareFSA);
			// The dependent care row shows an FSA amount of 0 because ExtraDEPFSA was never set,
			// and it has no Percentage cell.
			Assert.Equal(new object[] { "Head of Household", null, 0m }, new object[] { dependentCare.FilingStatus, dependentCare.Percentage, dependentCare.FSAAmount });
			Assert.Equal(900m, Withholding(employee, Row.MedicalFSA).FSAAmount);

			special.Allowance = 4;
			special.AdditionalWithholding = 7.5m;
			plan.Percentage = 8m;
			plan.CatchUp = false;
			dependentCare.FilingStatus = "Married";
			dependentCare.FSAAmount = 1200m;

			// The casts matter: Assert.Equal on object arrays compares boxed values, and a boxed
			// int 4 doesn't equal a boxed ushort 4. StateDependents later stays an int for the
			// same reason.
			Assert.Equal(new object[] { (ushort) 4, 7.5m, 8m, false, (ushort) 1, 1200m, 900m },
				new object[] { employee.SpecialAllow3, employee.ExtraSpecial3, employee.Extra403b, employee.Uses403b, employee.DEPFSAStatus, employee.ExtraDEPFSA, employee.ExtraMEDFSA });
		}

		[Fact]
		public void W4RowsReadAndWriteTheirOwnColumns()
		{
			// LocalFilingStatus 2 should read as Head of Household, and FedfilingStatus 1 as
			// Married.
			Employee employee = new Employee { FedfilingStatus = 1, FedAllowances = 3, FedDependentAmt = 2000m, ExtraFIT = 20m, FedDeductionAmt = 500m, FedOtherIncomeAmt = 75m,
				StateFilingstatus = 0, StateAllowances = 1, StateDependents = 2, ExtraSIT = 5m, TaxState = "TX", LocalFilingStatus = 2, LocalDependents = 1, TaxLocality = "Travis, Austin ISD" };
			EmployeeMaintenanceWithholdingInfoModel federal = W4(employee, W4Row.Federal);
			EmployeeMaintenanceWithholdingInfoModel state = W4(employee, W4Row.State);
			EmployeeMaintenanceWithholdingInfoModel local = W4(employee, W4Row.Local);

			// The federal row has no state or locality, so it reads as an empty string and not
			// null.
			Assert.Equal(new object[] { "Federal", "Married", (ushort) 3, 2000m, 20m, "", 500m, 75m },
				new object[] { federal.W4PayrollFieldName, federal.W4FilingStatus, federal.W4Allowance, federal.Dependents, federal.W4AdditionalWithholding, federal.State_Locality, federal.Deductions, federal.OtherIncome });
			// The int StateDependents 2 comes back as the decimal 2m, and Deductions and Other
			// Income read null on the state row.
			Assert.Equal(new object[] { "State", "Single", (ushort) 1, 2m, 5m, "TX", null, null },
				new object[] { state.W4PayrollFieldName, state.W4FilingStatus, state.W4Allowance, state.Dependents, state.W4AdditionalWithholding, state.State_Locality, state.Deductions, state.OtherIncome });
			Assert.Equal(new object[] { "Local", "Head of Household", 1m, "Travis, Austin ISD" }, new object[] { local.W4PayrollFieldName, local.W4FilingStatus, local.Dependents, local.State_Locality });

			federal.W4FilingStatus = "Single";
			federal.Deductions = 600m;
			federal.OtherIncome = 80m;
			state.W4Allowance = 2;
			// 3.7 is expected to be stored as 3, and the null State_Locality as an empty TaxState.
			state.Dependents = 3.7m;
			state.Deductions = 1m;
			state.State_Locality = null;
			local.W4AdditionalWithholding = 4m;
			local.State_Locality = "Harris";

			// Single is position 0 in the filing status array, so FedfilingStatus becomes 0.
			Assert.Equal(new object[] { (ushort) 0, 600m, 80m, (ushort) 2, 3, "", 4m, "Harris" },
				new object[] { employee.FedfilingStatus, employee.FedDeductionAmt, employee.FedOtherIncomeAmt, employee.StateAllowances, employee.StateDependents, employee.TaxState, employee.ExtraLIT, employee.TaxLocality });
		}

		[Fact]
		public void AnUnknownFilingStatusIsStoredAs9999AndReadsBlank()
		{
			Employee employee = new Employee { DEPFSAStatus = 1, FedfilingStatus = 1 };
			EmployeeMaintenanceWithholdingInfoModel dependentCare = Withholding(employee, Row.DependentCareFSA);
			EmployeeMaintenanceWithholdingInfoModel federal = W4(employee, W4Row.Federal);

			// Neither "Widowed" nor null is in TaxInfoDefaults.FilingStatusArray, so both are
			// expected to store 9999, which then reads back as blank.
			dependentCare.FilingStatus = "Widowed";
			federal.W4FilingStatus = null;

			Assert.Equal(9999, employee.DEPFSAStatus);
			Assert.Equal(9999, employee.FedfilingStatus);
			Assert.Equal("", dependentCare.FilingStatus);
			Assert.Equal("", federal.W4FilingStatus);
		}

		[Fact]
		public void StateAndLocalDependentsMapZeroToNull()
		{
			// Zero dependents read as null on the state and local rows but as 0m on the federal
			// row, and writing null stores 0.
			Employee employee = new Employee { StateDependents = 2, LocalDependents = 0 };
			EmployeeMaintenanceWithholdingInfoModel state = W4(employee, W4Row.State);

			Assert.Null(W4(employee, W4Row.Local).Dependents);
			Assert.Equal(0m, W4(employee, W4Row.Federal).Dependents);

			state.Dependents = null;

			Assert.Equal(0, employee.StateDependents);
			Assert.Null(state.Dependents);
		}
	}
}
