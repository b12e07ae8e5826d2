using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace ConfigFP
{
	[global::Microsoft.VisualBasic.CompilerServices.StandardModule]
	internal sealed class mdUtil
	{
		public const short PM_SIZE_PIC24FJ192GA106 = 134;

		public const short PM_SIZE_PIC24FJ128GA006 = 88;

		public const short EM_SIZE = 0;

		public const short CM_SIZE = 2;

		public const int PAGE_SIZE_INST = 512;

		public const int PAGE_SIZE_BYTES = 1536;

		public const long MEMORIA_PIC_SIZE = 131072L;

		public const int DEVICE_ID_SIZE_BYTES = 8;

		public const short COMMAND_NACK = 0;

		public const short COMMAND_ACK = 1;

		public const short COMMAND_READ_PM = 2;

		public const short COMMAND_WRITE_PM = 3;

		public const short COMMAND_READ_EE = 4;

		public const short COMMAND_WRITE_EE = 5;

		public const short COMMAND_READ_CM = 6;

		public const short COMMAND_WRITE_CM = 7;

		public const short COMMAND_RESET = 8;

		public const short COMMAND_READ_ID = 9;

		public const string PIC24FJ192GA106 = " 10 10 00 00";

		public const string PIC24FJ128GA006 = " 07 04 00 00";

		public static string DEVICE_ID;

		public static short PM_SIZE;

		public const int PM_SIZE_MAX = 200;

		public const short LONG_TIMEOUT = 9;

		public const short SHORT_TIMEOUT = 2;

		public static string Trama_Hex(string sData)
		{
			string text = "";
			long num = Strings.Len(sData);
			if (num > 250L)
			{
				num = 250L;
			}
			long num2 = 1L;
			checked
			{
				long num3;
				for (long i = num2; i <= num; i += num3)
				{
					int num4 = Strings.Asc(Strings.Mid(sData, (int)i, 1));
					text = text + " " + Strings.Right("00" + Conversion.Hex(num4), 2);
					num3 = 1L;
				}
				return text;
			}
		}

		public static string Str_Direccion(int Fila)
		{
			checked
			{
				string text = Strings.Right("000000" + Conversion.Hex(Fila * 512 * 2), 6);
				string text2 = Conversions.ToString(Strings.Chr((int)mdUtil.Hex_to_Dec(Strings.Mid(text, 5, 2))));
				text2 += Conversions.ToString(Strings.Chr((int)mdUtil.Hex_to_Dec(Strings.Mid(text, 3, 2))));
				return text2 + Conversions.ToString(Strings.Chr((int)mdUtil.Hex_to_Dec(Strings.Mid(text, 1, 2))));
			}
		}

		public static long Hex_to_Dec(string hex)
		{
			long result;
			try
			{
				result = Convert.ToInt64(hex, 16);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = 0L;
				ProjectData.ClearProjectError();
			}
			return result;
		}
	}
}
