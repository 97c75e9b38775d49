using System;

namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// One direct deposit account of an employee, as the direct deposit grid shows it.
	/// </summary>
	public class EmployeeDirectDepositAccount
	{
		public enum AccountTypeType
		{
			Checking,
			Savings
		}

		public enum AllocationMethodType
		{
			Amount,
			Percentage,
			Remainder
		}

		public enum PreNoteStatusType
		{
			Approved,
			NotSent,
			Pending,
			Rejected
		}

		public AccountTypeType AccountType { get; set; }

		public string RoutingNumber { get; set; }

		public string AccountNumber { get; set; }

		public AllocationMethodType AllocationMethod { get; set; }

		/// <summary>
		/// A fixed amount or a percentage, depending on AllocationMethod.
		/// </summary>
		public decimal AmountPercentToDistribute { get; set; }

		public PreNoteStatusType PreNoteStatus { get; set; }

		public DateTime? PreNoteStatusDate { get; set; }
	}
}
