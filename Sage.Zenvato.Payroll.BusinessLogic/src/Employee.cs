/*
 * Holds the employee values that the direct deposit, withholding and W4 grids read and write, as
 * plain settable properties with no checks. As the maintenance tests show, each grid row maps to a
 * fixed group of these: one list entry per account, one numbered special, plan or FSA field per
 * withholding row, and one federal, state or local field per W4 row.
 */
using System.Collections.Generic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
	/// <summary>
	/// The employee fields that the Employee Maintenance grids read and write. A filing status is a
	/// position in TaxInfoDefaults.FilingStatusArray, or 9999 for none.
	/// </summary>
	public class Employee
	{
		#region Direct deposit

		/// <summary>
		/// List position decides the deposit row: the tests expect position 0 to show as order "1",
		/// and a null list to read as blank cells.
		/// </summary>
		public List<EmployeeDirectDepositAccount> CDirectDepositAccount { get; set; }

		#endregion

		#region Filing status, allowances and dependents

		/// <summary>
		/// Filing status of the dependent care FSA row. The tests expect 2 to read as Head of
		/// Household, and an unknown name to be stored as 9999.
		/// </summary>
		public ushort DEPFSAStatus { get; set; }
		public ushort FedfilingStatus { get; set; }
		public ushort StateFilingstatus { get; set; }
		public ushort LocalFilingStatus { get; set; }

		public ushort SpecialAllow1 { get; set; }
		public ushort SpecialAllow2 { get; set; }
		public ushort SpecialAllow3 { get; set; }
		public ushort SpecialAllow4 { get; set; }
		public ushort SpecialAllow5 { get; set; }

		public ushort FedAllowances { get; set; }
		public ushort StateAllowances { get; set; }
		public ushort LocalAllowances { get; set; }

		/// <summary>
		/// These are whole numbers, while the W4 Dependents column is decimal. The tests expect 3.7
		/// to be stored as 3, and zero to read as null.
		/// </summary>
		public int StateDependents { get; set; }
		public int LocalDependents { get; set; }

		public string TaxState { get; set; }
		public string TaxLocality { get; set; }

		#endregion

		#region Retirement plans

		/// <summary>
		/// Each flag shows as a plan row's Catch Up cell, and the Extra value of the same plan
		/// shows as that row's Percentage.
		/// </summary>
		public bool Uses401k { get; set; }
		public bool Uses403b { get; set; }
		public bool Uses408k { get; set; }
		public bool Uses457b { get; set; }
		public bool UsesIRA { get; set; }
		public bool UsesR401k { get; set; }
		public bool UsesR403b { get; set; }
		public bool UsesRIRA { get; set; }
		public bool UsesSimple { get; set; }

		public decimal Extra401k { get; set; }
		public decimal Extra403b { get; set; }
		public decimal Extra408k { get; set; }
		public decimal Extra457b { get; set; }
		public decimal ExtraIRA { get; set; }
		public decimal ExtraR401k { get; set; }
		public decimal ExtraR403b { get; set; }
		public decimal ExtraRIRA { get; set; }
		public decimal ExtraSimple { get; set; }

		#endregion

		#region Additional withholding and amounts

		public decimal ExtraSpecial1 { get; set; }
		public decimal ExtraSpecial2 { get; set; }
		public decimal ExtraSpecial3 { get; set; }
		public decimal ExtraSpecial4 { get; set; }
		public decimal ExtraSpecial5 { get; set; }

		public decimal ExtraADOPTFSA { get; set; }
		public decimal ExtraDEPFSA { get; set; }
		public decimal ExtraMEDFSA { get; set; }

		public decimal ExtraFIT { get; set; }
		public decimal ExtraSIT { get; set; }
		public decimal ExtraLIT { get; set; }

		/// <summary>
		/// Only the federal W4 row uses these; the state row reads null Deductions and Other
		/// Income.
		/// </summary>
		public decimal FedDependentAmt { get; set; }
		public decimal FedDeductionAmt { get; set; }
		public decimal FedOtherIncomeAmt { get; set; }

		#endregion
	}
}
