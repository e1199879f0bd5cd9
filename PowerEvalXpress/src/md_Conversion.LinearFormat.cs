/*
 * Splits a register value into a 5-bit exponent and 11-bit mantissa, returning mantissa times two
 * to the exponent.
 */
using System;

using Microsoft.VisualBasic;
namespace Power_EvalXpress
{
	
	public partial class md_Conversion
	{
		
		public static float Men_Exp_Val(int reg_val, ref int exp, ref int men)
		{
			float c = 0;
			int e, f;
			// Padding to 16 digits fixes bit positions, so Right 11 and Left 5 take the low and
			// high fields.
			string h = System.Convert.ToString(reg_val, 2).PadLeft(16, '0');
			e = System.Convert.ToInt32(Strings.Right(h, 11), 2);
			f = System.Convert.ToInt32(Strings.Left(h, 5), 2);
			exp = (int) Math.Round(Compliment("G", f, 5));
			men = (int) Math.Round(Compliment("G", e, 11));
			c = (float) (men * Math.Pow(2, exp));
			return c;
		}
	}
	
}
