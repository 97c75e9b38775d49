namespace Sage.Zenvato.BusinessLogic
{
	public static class TaxInfoDefaults
	{
		/// <summary>
		/// Filing status names; the position is the filing status number an employee stores.
		/// </summary>
		public static readonly string[] FilingStatusArray = { "Single", "Married", "Head of Household" };
	}
}
