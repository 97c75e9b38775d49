/*
 * Backs two employee tax grids with one row class. Each instance holds an employee and a row
 * index, and each column property switches on that index to pick the matching employee field. The
 * properties named W4..., plus Dependents, State_Locality, Deductions and OtherIncome, read the
 * index as W4RowName (federal, state, local). The rest read it as RowName (special, retirement and
 * FSA rows). Both enums start at 0, so index 0 is Special1 to one grid and Federal to the other.
 * For a row a column does not apply to, the getter returns null or an empty string and the setter
 * does nothing, which leaves the cell blank.
 */
using System;
using Sage.Zenvato.Payroll.Properties;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
	#region EmployeeMaintenanceWithholdingInfoModel class



	#region <<< The Model >>>

	/// <summary>
	/// This object is the Model behind the Withholding Tax data tab of the Employee Maintenance View.  This is
	/// the object that is bound to the data source stuff.
	/// </summary>
	internal class EmployeeMaintenanceWithholdingInfoModel
	{
		#region Row Enumeration

		/// <summary>
		/// This enum identifies the rows of the withholding grid.
		/// </summary>
		public enum RowName
		{
			/// <summary>
			/// These values are the row indexes passed to the constructor, so reordering or
			/// renumbering them changes which employee field each grid row edits.
			/// </summary>
			Special1			= 0,
			Special2			= 1,
			Special3			= 2,
			Special4			= 3,
			Special5			= 4,
			k401				= 5,
			b403				= 6,
			k408				= 7,
			b457				= 8,
			IRA					= 9,
			Roth401k			= 10,
			Roth403b			= 11,
			RothIRA				= 12,
			SIMPLE				= 13,
			AdoptionFSA			= 14,
			DependentCareFSA	= 15,
			MedicalFSA			= 16,
			/// <summary>
			/// Count is the number of real rows, not a row itself: an index of 17 falls to every
			/// switch's default and yields blank cells.
			/// </summary>
			Count				= 17
		}

		/// <summary>
		/// Rows of the W-4 grid; their numbers 0 to 2 overlap the first three RowName values.
		/// </summary>
		public enum W4RowName
		{
			Federal = 0,
			State = 1,
			Local = 2,
			Count = 3
		}

		#endregion

		/// <summary>
		/// No range check is made; an index outside the enum a property uses falls to its default
		/// case, giving a blank cell and ignoring edits.
		/// </summary>
		public EmployeeMaintenanceWithholdingInfoModel( Employee employee, int index )
		{
			m_index = index;
			
			m_employee = employee;
		}

		#region <<< Properties >>>

		public string PayrollFieldName
		{
			get
			{
				// Labels come from resources, one per row; Count and any out-of-range index get an
				// empty label.
				switch ((RowName)m_index)
				{
					case RowName.Special1:
				        return Resources.EmployeeMaintenanceView_Special1Name;

					case RowName.Special2:
						return Resources.EmployeeMaintenanceView_Special2Name;

					case RowName.Special3:
						return Resources.EmployeeMaintenanceView_Special3Name;

					case RowName.Special4:
						return Resources.EmployeeMaintenanceView_Special4Name;

					case RowName.Special5:
						return Resources.EmployeeMaintenanceView_Special5Name;

					case RowName.k401:
						return Resources.EmployeeMaintenanceView_401kName;

					case RowName.b403:
						return Resources.EmployeeMaintenanceView_403bName;

					case RowName.k408:
						return Resources.EmployeeMaintenanceView_408kName;

					case RowName.b457:
						return Resources.EmployeeMaintenanceView_457bName;

					case RowName.IRA:
						return Resources.EmployeeMaintenanceView_IRAName;

					case RowName.Roth401k:
						return Resources.EmployeeMaintenanceView_Roth401kName;

					case RowName.Roth403b:
						return Resources.EmployeeMaintenanceView_Roth403bName;

					case RowName.RothIRA:
						return Resources.EmployeeMaintenanceView_RothIRAName;

					case RowName.SIMPLE:
						return Resources.EmployeeMaintenanceView_SimpleName;

					case RowName.AdoptionFSA:
						return Resources.EmployeeMaintenanceView_AdoptionFSAName;

					case RowName.DependentCareFSA:
						return Resources.EmployeeMaintenanceView_DependentCareFSAName;

					case RowName.MedicalFSA:
						return Resources.EmployeeMaintenanceView_MedicalFSAName;

					default:
						return String.Empty;
				}
			}
		}

		// Employee's filing status for a specific payroll field.

		public string FilingStatus
		{
			get
			{
                string[] filingStatusArray = TaxInfoDefaults.FilingStatusArray;
                // 9999 serves as the marker for no filing status. It is kept unless the row is
                // DependentCareFSA, which is the only row here with a filing status. For example,
                // a DEPFSAStatus of 1 reads FilingStatusArray[1].
                uint statusPos = 9999;
				if ( m_index == (int) RowName.DependentCareFSA )
				{
					statusPos = m_employee.DEPFSAStatus;
				}

				if ( statusPos != 9999 )
				{
					return filingStatusArray[ statusPos ];
				}
				else
				{
					// Do not allow selection of a filing status on rows that do not
					// support such an attribute.
					return String.Empty;
				}
			}

			set
			{
				// The display text is turned back into its position in FilingStatusArray by an
				// Equals match, so it must equal an entry exactly. Unmatched text, including an
				// empty string, becomes 9999.
				int statusPos = new System.Collections.ArrayList( TaxInfoDefaults.FilingStatusArray ).IndexOf( value );
				if ( statusPos == -1 )
				{
					statusPos = 9999;
				}

				if ( m_index == (int) RowName.DependentCareFSA )
				{
					// 9999 fits in a ushort, so the marker survives the cast and reads back as an
					// empty string.
					m_employee.DEPFSAStatus = (ushort) statusPos;
				}
			}
		}

		// "Allowance" grid column.

		public Nullable<ushort> Allowance
		{
			get
			{
				// Only the five special rows carry an allowance; all other rows return null so the
				// cell stays empty.
				switch ((RowName)m_index)
				{
					case RowName.Special1:
				        return m_employee.SpecialAllow1;

					case RowName.Special2:
						return m_employee.SpecialAllow2;

					case RowName.Special3:
						return m_employee.SpecialAllow3;

					case RowName.Special4:
						return m_employee.SpecialAllow4;

					case RowName.Special5:
						return m_employee.SpecialAllow5;

					default:
						return null;
				}
			}
			set
			{
				// Each cast expects a value, because casting a null Nullable throws
				// InvalidOperationException; the same holds in the other setters that cast value.
				switch ((RowName)m_index)
				{
					case RowName.Special1:
				        m_employee.SpecialAllow1 = (ushort) value;
						break;

					case RowName.Special2:
 						m_employee.SpecialAllow2 = (ushort) value;
						break;

					case RowName.Special3:
						m_employee.SpecialAllow3 = (ushort) value;
						break;

					case RowName.Special4:
 						m_employee.SpecialAllow4 = (ushort) value;
						break;

					case RowName.Special5:
 						m_employee.SpecialAllow5 = (ushort) value;
						break;

					default:
						break;
				}
			}
		}

		// "Additional Withholding" grid column.

		public Nullable<decimal> AdditionalWithholding
		{
			get
			{
				switch ((RowName)m_index)
				{
					case RowName.Special1:
				        return m_employee.ExtraSpecial1;

					case RowName.Special2:
						return m_employee.ExtraSpecial2;

					case RowName.Special3:
						return m_employee.ExtraSpecial3;

					case RowName.Special4:
						return m_employee.ExtraSpecial4;

					case RowName.Special5:
						return m_employee.ExtraSpecial5;

					default:
						return null;
				}
			}
			set
			{
				switch ((RowName)m_index)
				{
					case RowName.Special1:
				        m_employee.ExtraSpecial1 = (decimal) value;
						break;

					case RowName.Special2:
						m_employee.ExtraSpecial2 = (decimal) value;
						break;

					case RowName.Special3:
						m_employee.ExtraSpecial3 = (decimal) value;
						break;

					case RowName.Special4:
						m_employee.ExtraSpecial4 = (decimal) value;
						break;

					case RowName.Special5:
						m_employee.ExtraSpecial5 = (decimal) value;
						break;

					default:
						break;
				}
			}
		}

		// "Percentage" grid column.

		public Nullable<decimal> Percentage
		{
			get
			{
				// Percentage and CatchUp cover the nine retirement rows from 401k through SIMPLE;
				// the special and FSA rows return null.
				switch ((RowName)m_index)
				{
					case RowName.k401:
				        return m_employee.Extra401k;

					case RowName.b403:
						return m_employee.Extra403b;

					case RowName.k408:
						return m_employee.Extra408k;

					case RowName.b457:
						return m_employee.Extra457b;

					case RowName.IRA:
						return m_employee.ExtraIRA;

					case RowName.Roth401k:
						return m_employee.ExtraR401k;

					case RowName.Roth403b:
						return m_employee.ExtraR403b;

					case RowName.RothIRA:
						return m_employee.ExtraRIRA;

					case RowName.SIMPLE:
						return m_employee.ExtraSimple;

					default:
						return null;
				}
			}
			set
			{
				switch ((RowName)m_index)
				{
					case RowName.k401:
				        m_employee.Extra401k = (decimal) value;
						break;

					case RowName.b403:
						m_employee.Extra403b = (decimal) value;
						break;

					case RowName.k408:
						m_employee.Extra408k = (decimal) value;
						break;

					case RowName.b457:
						m_employee.Extra457b = (decimal) value;
						break;

					case RowName.IRA:
						m_employee.ExtraIRA = (decimal) value;
						break;

					case RowName.Roth401k:
						m_employee.ExtraR401k = (decimal) value;
						break;

					case RowName.Roth403b:
						m_employee.ExtraR403b = (decimal) value;
						break;

					case RowName.RothIRA:
						m_employee.ExtraRIRA = (decimal) value;
						break;

					case RowName.SIMPLE:
						m_employee.ExtraSimple = (decimal) value;
						break;

					default:
						break;
				}
			}
		}

		// "Catch Up" grid column.

		public Nullable<bool> CatchUp
		{
			get
			{
				// Each retirement row maps to the employee's Uses... flag for that plan.
				switch ((RowName)m_index)
				{
					case RowName.k401:
				        return m_employee.Uses401k;

					case RowName.b403:
						return m_employee.Uses403b;

					case RowName.k408:
						return m_employee.Uses408k;

					case RowName.b457:
						return m_employee.Uses457b;

					case RowName.IRA:
						return m_employee.UsesIRA;

					case RowName.Roth401k:
						return m_employee.UsesR401k;

					case RowName.Roth403b:
						return m_employee.UsesR403b;

					case RowName.RothIRA:
						return m_employee.UsesRIRA;

					case RowName.SIMPLE:
						return m_employee.UsesSimple;

					default:
						return null;
				}
			}
			set
			{
				switch ((RowName)m_index)
				{
					case RowName.k401:
				        m_employee.Uses401k = (bool) value;
						break;

					case RowName.b403:
						m_employee.Uses403b = (bool) value;
						break;

					case RowName.k408:
						m_employee.Uses408k = (bool) value;
						break;

					case RowName.b457:
						m_employee.Uses457b = (bool) value;
						break;

					case RowName.IRA:
						m_employee.UsesIRA = (bool) value;
						break;

					case RowName.Roth401k:
						m_employee.UsesR401k = (bool) value;
						break;

					case RowName.Roth403b:
						m_employee.UsesR403b = (bool) value;
						break;

					case RowName.RothIRA:
						m_employee.UsesRIRA = (bool) value;
						break;

					case RowName.SIMPLE:
						m_employee.UsesSimple = (bool) value;
						break;

					default:
						break;
				}
			}
		}

		// "FSA Amount" grid column.

		public Nullable<decimal> FSAAmount
		{
			get
			{
				// Only the three FSA rows have an amount; DependentCareFSA is also the one row
				// with a filing status.
				switch ((RowName)m_index)
				{
					case RowName.AdoptionFSA:
				        return m_employee.ExtraADOPTFSA;

					case RowName.DependentCareFSA:
						return m_employee.ExtraDEPFSA;

					case RowName.MedicalFSA:
						return m_employee.ExtraMEDFSA;

					default:
						return null;
				}
			}
			set
			{
				switch ((RowName)m_index)
				{
					case RowName.AdoptionFSA:
				        m_employee.ExtraADOPTFSA = (decimal) value;
						break;

					case RowName.DependentCareFSA:
						m_employee.ExtraDEPFSA = (decimal) value;
						break;

					case RowName.MedicalFSA:
						m_employee.ExtraMEDFSA = (decimal) value;
						break;

					default:
						break;
				}
			}
		}

		public string W4PayrollFieldName
		{
			get
			{
				switch ( (W4RowName) m_index ) 
				{
					case W4RowName.Federal:
                        return Resources.EmployeeMaintenanceView_FederalName;

					case W4RowName.State:
						return Resources.EmployeeMaintenanceView_StateName;

					case W4RowName.Local:
						return Resources.EmployeeMaintenanceView_LocalName;

					default:
						return String.Empty;
				}
			}
		}

		public string W4FilingStatus
		{
			get
			{
                string[] filingStatusArray = TaxInfoDefaults.FilingStatusArray;
                // Uses the same 9999 marker as FilingStatus. If the index is not Federal, State or
                // Local, the marker remains and an empty string is returned; otherwise the stored
                // position indexes FilingStatusArray.
                uint statusPos = 9999;
				string stringStatus = String.Empty;

				switch ( (W4RowName) m_index ) 
				{
					case W4RowName.Federal:
						statusPos = m_employee.FedfilingStatus;
						break;

					case W4RowName.State:
						statusPos = m_employee.StateFilingstatus;
						break;

					case W4RowName.Local:						
						statusPos = m_employee.LocalFilingStatus;
						break;

					default:
						break;
				}

				if ( statusPos != 9999 )
				{
					stringStatus = filingStatusArray[ statusPos ];
				}

				return stringStatus;
			}

			set
			{
				// Looks up the text's position as FilingStatus does. The position, or 9999 when
				// the text is not found, is stored for whichever of the three rows is current, and
				// any other index changes nothing.
				int intValue = new System.Collections.ArrayList( TaxInfoDefaults.FilingStatusArray ).IndexOf( value );
				if ( intValue == -1 )
				{
					intValue = 9999;
				}

				switch ( (W4RowName) m_index ) 
				{
					case W4RowName.Federal:
						m_employee.FedfilingStatus = (ushort) intValue;
						break;

					case W4RowName.State:
						m_employee.StateFilingstatus = (ushort) intValue;
						break;

					case W4RowName.Local:						
						m_employee.LocalFilingStatus = (ushort) intValue;
						break;
				}
			}
		}

		// "Allowance" grid column.

		public Nullable<ushort> W4Allowance
		{
			get
			{
				// Federal, state and local allowances each come from their own employee field.
				switch ( (W4RowName) m_index ) 
				{
					case W4RowName.Federal:
				        return m_employee.FedAllowances;

					case W4RowName.State:
						return m_employee.StateAllowances;

					case W4RowName.Local:
						return m_employee.LocalAllowances;

					default:
						return null;
				}
			}
			set
			{
				switch ( (W4RowName) m_index ) 
				{
					case W4RowName.Federal:
				        m_employee.FedAllowances = (ushort) value;
						break;

					case W4RowName.State:
						m_employee.StateAllowances = (ushort) value;
						break;

					case W4RowName.Local:
						m_employee.LocalAllowances = (ushort) value;
						break;

					default:
						break;
				}
			}
		}

		// "Dependents" grid column.

		public Nullable<decimal> Dependents
		{
			get
			{
				// Starts as null so the state and local rows show a blank when their stored count
				// is 0; the federal row returns its amount as is, even when it is zero.
				Nullable<decimal> dependents = null;

				switch ( (W4RowName) m_index ) 
				{
					case W4RowName.Federal:
				        return m_employee.FedDependentAmt;

					case W4RowName.State:
						if ( m_employee.StateDependents != 0 )
						{
							dependents = m_employee.StateDependents;
						}
						break;

					case W4RowName.Local:
						if ( m_employee.LocalDependents != 0 )
						{
							dependents = m_employee.LocalDependents;
						}
						break;

					default:
						break;
				}

				return dependents;
			}
			set
			{
				switch ( (W4RowName) m_index ) 
				{
					case W4RowName.Federal:
				        // The federal row holds a decimal amount, while the state and local rows
				        // hold whole counts.
				        m_employee.FedDependentAmt = (decimal) value;
						break;

					case W4RowName.State:
						// A cleared (null) cell is stored as 0, which the getter shows as blank
						// again. A non-null value goes through an explicit decimal-to-int
						// conversion that truncates toward zero, so 2.7 is stored as 2.
						if ( value != null )
						{
							m_employee.StateDependents = (int) value;
						}
						else
						{
							m_employee.StateDependents = 0;
						}
						break;

					case W4RowName.Local:
						if ( value != null )
						{
							m_employee.LocalDependents = (int) value;
						}
						else
						{
							m_employee.LocalDependents = 0;
						}
						break;

					default:
						break;
				}
			}
		}

		// "Additional Withholding" grid column.

		public Nullable<decimal> W4AdditionalWithholding
		{
			get
			{
				// ExtraFIT, ExtraSIT and ExtraLIT back the federal, state and local rows; any
				// other index falls out of the switch and returns null.
				switch ( (W4RowName) m_index ) 
				{
					case W4RowName.Federal:
				        return m_employee.ExtraFIT;

					case W4RowName.State:
						return m_employee.ExtraSIT;

					case W4RowName.Local:
						return m_employee.ExtraLIT;
				}

				return null;
			}
			set
			{
				switch ( (W4RowName) m_index ) 
				{
					case W4RowName.Federal:
				        m_employee.ExtraFIT = (decimal) value;
						break;

					case W4RowName.State:
						m_employee.ExtraSIT = (decimal) value;
						break;

					case W4RowName.Local:
						m_employee.ExtraLIT = (decimal) value;
						break;

					default:
						break;
				}
			}
		}

		// The short names of the state and local names.  (i.e. "TX" and "Travis, Austin ISD")

		public string State_Locality
		{
			get
			{
				// The federal row has no state or locality, so it shows empty.
				switch ( (W4RowName) m_index ) 
				{
					case W4RowName.State:
						return m_employee.TaxState;

					case W4RowName.Local:						
						return m_employee.TaxLocality;

					default:
						return String.Empty;
				}
			}
			set
			{
				switch ( (W4RowName) m_index ) 
				{
					case W4RowName.State:
						// Null is stored as an empty string, so the employee's tax state and
						// locality are never set to null here.
						m_employee.TaxState = ( value == null ) ? String.Empty : value;
						break;

					case W4RowName.Local:						
						m_employee.TaxLocality = ( value == null ) ? String.Empty : value;
						break;
				}
			}
		}

		public Nullable<decimal> Deductions
		{
			get
			{
				// Deductions and OtherIncome exist only on the federal row; the state and local
				// rows show a blank and ignore edits.
				if ( m_index == (int) W4RowName.Federal )
				{
					return m_employee.FedDeductionAmt;
				}

				return null;
			}
			set
			{
				if ( m_index == (int) W4RowName.Federal )
				{
					m_employee.FedDeductionAmt = (decimal) value;
				}
			}

		}

		public Nullable<decimal> OtherIncome
		{
			get
			{
				if ( m_index == (int) W4RowName.Federal )
				{
					return m_employee.FedOtherIncomeAmt;
				}

				return null;
			}
			set
			{
				if ( m_index == (int) W4RowName.Federal )
				{
					m_employee.FedOtherIncomeAmt= (decimal) value;
				}
			}

		}
						
	
		#endregion

		#region <<< Attributes >>>

		/// <summary>
		/// Row number in whichever enum the bound grid uses; it is fixed at construction.
		/// </summary>
		private int					m_index;
		/// <summary>
		/// The employee being edited; every setter writes straight into it, and it must not be null
		/// because no property checks it.
		/// </summary>
		private Employee			m_employee;

		#endregion
	}
	#endregion

	#endregion
}
