/*
 * Drives one serial port held in static fields: Puerto_Abrir opens Puerto on the port named by
 * sCom, which must be set first. Puerto_Enviar clears stale data and writes a command, and
 * Puerto_Recibir polls for the reply until enough characters arrive or a timeout passes. Both
 * timing loops share the Tiempo fields and measure seconds with DateAndTime.Timer.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace ConfigFP
{
	[global::Microsoft.VisualBasic.CompilerServices.StandardModule]
	internal sealed class mdSerial
	{
		public delegate void SetLogCallback(string text);

		public static SerialPort Puerto;

		public static string sCom;

		public static System.Timers.Timer Timer_Serial;

		private static double Tiempo_Inicio;

		private static double Tiempo_Actual;

		public static string BufferIn;

		public static string BufferOut;

		public static bool bRXDone;

		public const byte ETX = 3;

		public const byte STX = 2;

		public const byte ENQ = 5;

		public const byte EOT = 4;

		public const byte ACK = 6;

		public const byte NAK = 21;

		public const byte ETB = 23;

		public const byte NONE = 0;

		public const byte EVEN = 1;

		/// <summary>
		/// Any parity code other than EVEN opens with no parity; if creating or opening the port
		/// fails, it beeps and returns false instead of throwing.
		/// </summary>
		public static bool Puerto_Abrir(int baud,int parity)
		{
			bool result;
			try
			{
				mdSerial.Puerto = new SerialPort(mdSerial.sCom);
				if (parity == mdSerial.EVEN)
				{
					mdSerial.Puerto.Parity = Parity.Even;
				}
				else
				{
					mdSerial.Puerto.Parity = Parity.None;
				}
				mdSerial.Puerto.ReadBufferSize = 4096;
				mdSerial.Puerto.WriteBufferSize = 4096;
				mdSerial.Puerto.BaudRate = baud;
				mdSerial.Puerto.Handshake = Handshake.None;
				mdSerial.Puerto.DataBits = 8;
				// Code page 1252 maps each character to one byte, so strings sent and read match
				// the raw bytes on the line.
				mdSerial.Puerto.Encoding = Encoding.GetEncoding(1252);
				mdSerial.Puerto.DtrEnable = true;
				mdSerial.Puerto.RtsEnable = true;
				mdSerial.BufferOut = "";
				mdSerial.Puerto.Open();
				result = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Interaction.Beep();
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		public static void Puerto_Cerrar()
		{
			try
			{
				mdSerial.Puerto.Close();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		public static void Puerto_Enviar(string sData)
		{
			UTF8Encoding uTF8Encoding = new UTF8Encoding();
			byte[] bytes = uTF8Encoding.GetBytes(sData);
			try
			{
				mdSerial.Tiempo_Inicio = DateAndTime.Timer;
				mdSerial.Tiempo_Actual = mdSerial.Tiempo_Inicio;
				// Waits half a second before every send while pumping UI events; Timer counts
				// seconds since midnight, so a reading below the start gets 86400 added to bridge
				// midnight.
				do
				{
					Application.DoEvents();
					mdSerial.Tiempo_Actual = DateAndTime.Timer;
					if (mdSerial.Tiempo_Actual < mdSerial.Tiempo_Inicio)
					{
						mdSerial.Tiempo_Actual += 86400.0;
					}
				}
				while (mdSerial.Tiempo_Actual < mdSerial.Tiempo_Inicio + 0.5);
				// Dropping BufferIn and both port buffers means the next read sees only the reply
				// to this command.
				mdSerial.BufferIn = "";
				mdSerial.Puerto.DiscardInBuffer();
				mdSerial.Puerto.DiscardOutBuffer();
				mdSerial.Puerto.Write(sData);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Interaction.Beep();
				ProjectData.ClearProjectError();
			}
		}

		private static void Puerto_Recepcion(object sender, SerialDataReceivedEventArgs e)
		{
			string text = mdSerial.Puerto.ReadExisting();
			mdSerial.BufferIn += text;
		}

		public static string Puerto_Recibir(object nDatos,object Timeout)
		{
			mdSerial.Tiempo_Inicio = DateAndTime.Timer;
			mdSerial.Tiempo_Actual = mdSerial.Tiempo_Inicio;
			string text = "";
			// Polls while fewer than nDatos characters are read and under Timeout seconds have
			// passed, without pumping UI events. For example, with Timeout 2 starting at 86399.5,
			// a reading of 0.3 becomes 86400.3, still under 86401.5, so polling continues.
			while (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectLess(Strings.Len(text), nDatos, false), Operators.CompareObjectLess(mdSerial.Tiempo_Actual, Operators.AddObject(mdSerial.Tiempo_Inicio, Timeout), false))))
			{
				mdSerial.Tiempo_Actual = DateAndTime.Timer;
				if (mdSerial.Tiempo_Actual < mdSerial.Tiempo_Inicio)
				{
					mdSerial.Tiempo_Actual += 86400.0;
				}
				// Under Mono, ReadExisting waits for data when none has come: only read what is there.
				if (mdSerial.Puerto.BytesToRead > 0)
				{
					text += mdSerial.Puerto.ReadExisting();
				}
			}
			if (Operators.CompareString(text, "", false) == 0)
			{
				// An empty reply is returned as a single NUL character, so callers never receive
				// an empty string.
				text = "\0";
			}
			return text;
		}
	}
}
