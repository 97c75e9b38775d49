/*
 * Exposes one direct-deposit account of an employee as a flat row of strings, decimals and a date
 * that a grid can bind to. Each instance holds the employee and a zero-based index into its
 * CDirectDepositAccount collection. Every property reads or writes that one entry directly, so
 * edits land on the employee at once. Getters fall back to empty, zero or null when the employee
 * or its account collection is missing; setters make no such check. Enum values are mapped to and
 * from the fixed strings the grid shows.
 */
using System;
using Sage.Zenvato.Payroll.Properties;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
	#region EmployeeMaintenanceDirectDepositInfoModel class

	//These properties are used for the grid binding to the model
	internal class EmployeeMaintenanceDirectDepositInfoModel
	{
		/// <summary>
		/// Zero-based position of the account in CDirectDepositAccount; it also drives the
		/// one-based AccountOrder.
		/// </summary>
		private int m_index;

		private Employee m_employee;

		/// <summary>
		/// The index is stored without a range check, so every property that touches the account
		/// relies on it being within the collection.
		/// </summary>
		public EmployeeMaintenanceDirectDepositInfoModel(Employee employee, int index)
		{
			m_index = index;
			m_employee = employee;
		}

		public string AccountOrder
		{
			get
			{
				// Shown one-based: index 0 reads "1".
				return (this.m_index + 1).ToString();
			}
		}

		public string Type
		{
			get
			{
				if (IsEmployeeValid)
				{
					return m_employee.CDirectDepositAccount[m_index].AccountType.ToString();
				}

				return string.Empty;
			}

			set
			{
				// Only the exact strings "Checking" and "Savings" are accepted, and any other text
				// leaves the account type unchanged. They match the enum names the getter returns,
				// so a value that was read can be written back.
				switch (value)
				{
					case "Checking" :
						this.m_employee.CDirectDepositAccount[m_index].AccountType = 
							EmployeeDirectDepositAccount.AccountTypeType.Checking;
						break;

					case "Savings" :
						this.m_employee.CDirectDepositAccount[m_index].AccountType = 
							EmployeeDirectDepositAccount.AccountTypeType.Savings;
						break;
				}
			}
		}

		public string RoutingNumber
		{
			get
			{
				if (IsEmployeeValid)
					return m_employee.CDirectDepositAccount[m_index].RoutingNumber;
				return string.Empty;
			}

			set
			{
				m_employee.CDirectDepositAccount[m_index].RoutingNumber = value;
			}
		}

		public string BankAccountNumber
		{
			get
			{
				if (IsEmployeeValid)
				{
					return m_employee.CDirectDepositAccount[m_index].AccountNumber;
				}

				return string.Empty;
			}

			set
			{
				m_employee.CDirectDepositAccount[m_index].AccountNumber = value;
			}
		}

		public string AllocationMethod
		{
			get
			{
				if (IsEmployeeValid)
				{
					switch (m_employee.CDirectDepositAccount[m_index].AllocationMethod)
					{
						// Remember, the "Fixed Amount" radio button is the second one, which means that
						// the type is "Amount" not "FixedAmount" as it appears in the UI.
						case EmployeeDirectDepositAccount.AllocationMethodType.Amount : 
							return "Amount";

						case EmployeeDirectDepositAccount.AllocationMethodType.Percentage : 
							return "Percent";

						case EmployeeDirectDepositAccount.AllocationMethodType.Remainder : 
							return "Remainder";
					}
				}

				// Also reached when the stored method matches none of the three cases.
				return string.Empty;
			}

			set
			{
				// Uses the same strings as the getter; anything else, including an empty string,
				// is ignored and the stored method stays as it was.
				switch (value)
				{
					case "Amount" :
						m_employee.CDirectDepositAccount[m_index].AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Amount;
						break;

					case "Percent" :
						m_employee.CDirectDepositAccount[m_index].AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Percentage;
						break;

					case "Remainder" :
						m_employee.CDirectDepositAccount[m_index].AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Remainder;
						break;
				}
			}
		}

		/// <summary>
		/// Percent and FixedAmount share the single AmountPercentToDistribute field, and the
		/// allocation method decides which column shows it. For example, an Amount account storing
		/// 50 shows FixedAmount 50 and Percent 0. A Percentage or Remainder account shows its
		/// stored value under Percent and 0 under FixedAmount.
		/// </summary>
		public decimal Percent
		{
			get
			{
				if (this.IsEmployeeValid)
				{
					if (m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Amount)
						return 0.0m;

					if (m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute == 0.0m)
						return 0.0m;

					return m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute; 
				}

				return 0.0m;
			}

			set
			{
				// Writes are dropped for Amount accounts so that a percent edit cannot overwrite
				// the stored fixed amount; Remainder accounts still accept it.
				if (m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Amount)
					return;

				m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute = value;
			}
		}

		public decimal FixedAmount
		{
			get
			{
				if (this.IsEmployeeValid)
				{
					if (m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Percentage ||
						m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Remainder)
						return 0.0m;

					if (m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute == 0.0m)
						return 0.0m;

					return m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute; 
				}

				return 0.0m; 
			}

			set
			{
				// Ignores writes unless the method is Amount, so a fixed-amount edit cannot
				// overwrite a stored percentage.
				if (m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Percentage ||
					m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Remainder)
					return;

				m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute = value;
			}
		}

		public string PreStatusNote
		{
			get
			{
				if (IsEmployeeValid)
				{
					// Maps the status to display text, with NotSent shown as "Not Sent". There is
					// no setter, so the grid can only display this value.
					switch (m_employee.CDirectDepositAccount[m_index].PreNoteStatus)
					{
						case EmployeeDirectDepositAccount.PreNoteStatusType.Approved:
							return "Approved";

						case EmployeeDirectDepositAccount.PreNoteStatusType.NotSent:
							return "Not Sent";

						case EmployeeDirectDepositAccount.PreNoteStatusType.Pending:
							return "Pending";

						case EmployeeDirectDepositAccount.PreNoteStatusType.Rejected:
							return "Rejected";
					}
				}
				return string.Empty;
			}
		}

		public DateTime? StatusDate
		{
			get
			{
				if (IsEmployeeValid)
					return m_employee.CDirectDepositAccount[m_index].PreNoteStatusDate;

				return null;
			}
		}
		

		protected bool IsEmployeeValid
		{
			get
			{
				// Guards the getters only; the index itself is not checked against the size of the
				// collection.
				return (m_employee != null && m_employee.CDirectDepositAccount != null);
			}
		}
	}
	#endregion
}
