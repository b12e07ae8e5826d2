/*
 * Holds memory sizes, command codes and device ID strings for PIC24FJ parts, plus formatting
 * helpers. Trama_Hex renders a string as spaced hex bytes, Str_Direccion turns a row number into a
 * three-character address, and Hex_to_Dec parses hex without throwing.
 */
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

		/// <summary>
		/// Written in the same spaced two-digit form that Trama_Hex produces, so a reply rendered
		/// by it can be compared as a string.
		/// </summary>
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
			long largo = Strings.Len(sData);
			// Only the first 250 characters are rendered. Right keeps the last two hex digits of
			// each code, so "A" followed by a line feed gives " 41 0A".
			if (largo > 250L)
			{
				largo = 250L;
			}
			checked
			{
				for (long i = 1L; i <= largo; i++)
				{
					int codigo = Strings.Asc(Strings.Mid(sData, (int)i, 1));
					text = text + " " + Strings.Right("00" + Conversion.Hex(codigo), 2);
				}
				return text;
			}
		}

		public static string Str_Direccion(int Fila)
		{
			checked
			{
				// Fila times 1024 is padded to six hex digits and emitted as three characters, low
				// byte first. For example, Fila 3 gives 3072, which is "000C00", producing
				// characters 0x00, 0x0C, 0x00.
				string text = Strings.Right("000000" + Conversion.Hex(Fila * mdUtil.PAGE_SIZE_INST * 2), 6);
				string direccion = Conversions.ToString(Strings.Chr((int)mdUtil.Hex_to_Dec(Strings.Mid(text, 5, 2))));
				direccion += Conversions.ToString(Strings.Chr((int)mdUtil.Hex_to_Dec(Strings.Mid(text, 3, 2))));
				return direccion + Conversions.ToString(Strings.Chr((int)mdUtil.Hex_to_Dec(Strings.Mid(text, 1, 2))));
			}
		}

		public static long Hex_to_Dec(string hex)
		{
			long result;
			try
			{
				// Invalid or empty input returns 0 instead of throwing, so a result of 0 can't be
				// told apart from a parsed "00".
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
