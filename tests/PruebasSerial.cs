/*
 * xUnit tests that drive frmPrincipal the way a user would, by filling in controls and calling
 * PerformClick, then check txtLog and the shared static mdSerial. Every test that opens the port
 * closes it again, because mdSerial is shared between tests.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Xunit;

namespace ConfigFP
{
	// Needs the loopback at /tmp/ttyFP and a display: run through stubs/linea.sh under xvfb-run.
	public class PruebasSerial
	{
		/// <summary>
		/// The form is shown and the message loop pumped because PerformClick only raises Click on
		/// a button that can be selected, which means it must be visible.
		/// </summary>
		private static frmPrincipal Mostrar(string sPuerto)
		{
			frmPrincipal frm = new frmPrincipal();
			frm.Show();
			Application.DoEvents();
			frm.txtPuerto.Text = sPuerto;
			return frm;
		}

		[Fact]
		public void AbrirEnviarRecibirCerrar()
		{
			frmPrincipal frm = Mostrar("/tmp/ttyFP");
			frm.cmbParidad.SelectedIndex = 1;
			frm.btnAbrir.PerformClick();
			Assert.Contains("Puerto /tmp/ttyFP abierto", frm.txtLog.Text);
			frm.txtTrama.Text = "02 41 F1 03";
			frm.txtBytes.Text = "4";
			frm.btnEnviar.PerformClick();
			// The loopback echoes the four bytes, and Trama_Hex prints a space before each byte,
			// so the log reads "RX: 02 41 F1 03".
			Assert.Contains("RX: 02 41 F1 03", frm.txtLog.Text);
			frm.btnCerrar.PerformClick();
			Assert.False(mdSerial.Puerto.IsOpen);
			frm.Close();
		}

		[Fact]
		public void PuertoQueNoExisteNoSeAbreNiEnvia()
		{
			frmPrincipal frm = Mostrar("/tmp/noexiste");
			frm.btnAbrir.PerformClick();
			Assert.Contains("No se pudo abrir el puerto /tmp/noexiste", frm.txtLog.Text);
			frm.txtTrama.Text = "02 03";
			frm.btnEnviar.PerformClick();
			Assert.Contains("El puerto no está abierto", frm.txtLog.Text);
			frm.Close();
		}

		[Fact]
		public void RecibirSinDatosDevuelveNuloTrasElTimeout()
		{
			mdSerial.sCom = "/tmp/ttyFP";
			Assert.True(mdSerial.Puerto_Abrir(9600, mdSerial.NONE));
			Stopwatch reloj = Stopwatch.StartNew();
			// With nothing to read, a request for one byte with a timeout of 1 returns "\0", and
			// only after at least one second.
			Assert.Equal("\0", mdSerial.Puerto_Recibir(1, 1));
			Assert.True(reloj.ElapsedMilliseconds >= 1000);
			mdSerial.Puerto_Cerrar();
		}
	}
}
