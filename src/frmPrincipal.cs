/*
 * A WinForms tool that takes serial port settings, opens and closes the port through the static
 * mdSerial, sends a frame typed as space-separated hex bytes and logs what went out and what came
 * back, and encrypts or decrypts files through mEncriptar. The constructor builds every control in
 * code with Poner and wires the click handlers. The handlers share no state of their own: the port
 * name goes into mdSerial.sCom, and the open port is read back from mdSerial.Puerto. Sending
 * therefore only works after Abrir has succeeded.
 */
using Microsoft.VisualBasic;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ConfigFP
{
	internal class frmPrincipal : Form
	{
		internal TextBox txtPuerto = new TextBox();

		internal ComboBox cmbVelocidad = new ComboBox();

		internal ComboBox cmbParidad = new ComboBox();

		internal Button btnAbrir = new Button();

		internal Button btnCerrar = new Button();

		internal TextBox txtTrama = new TextBox();

		internal TextBox txtBytes = new TextBox();

		internal Button btnEnviar = new Button();

		internal Button btnEncriptar = new Button();

		internal Button btnDesencriptar = new Button();

		internal TextBox txtLog = new TextBox();

		/// <summary>
		/// STAThread is needed because WinForms and the common file dialogs must run on a
		/// single-threaded apartment thread.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new frmPrincipal());
		}

		public frmPrincipal()
		{
			this.Text = "ConfigFP";
			this.ClientSize = new Size(440, 340);
			// DropDownList stops the user from typing text, so SelectedItem is always one of the
			// boxed ints below and the (int) cast in btnAbrir_Click cannot fail.
			this.cmbVelocidad.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbVelocidad.Items.AddRange(new object[] { 9600, 19200, 38400, 57600, 115200 });
			this.cmbVelocidad.SelectedIndex = 0;
			this.cmbParidad.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbParidad.Items.AddRange(new object[] { "Ninguna", "Par" });
			this.cmbParidad.SelectedIndex = 0;
			// Multiline has to be set before Height, otherwise a single-line TextBox keeps its
			// font-based height and the 200 is ignored.
			this.txtLog.Multiline = true;
			this.txtLog.ReadOnly = true;
			this.txtLog.ScrollBars = ScrollBars.Vertical;
			this.txtLog.Height = 200;
			this.Poner(new Label(), "Puerto:", 10, 10, 60);
			this.Poner(this.txtPuerto, "", 70, 10, 110);
			this.Poner(new Label(), "Velocidad:", 190, 10, 65);
			this.Poner(this.cmbVelocidad, null, 255, 10, 80);
			this.Poner(new Label(), "Paridad:", 10, 40, 60);
			this.Poner(this.cmbParidad, null, 70, 40, 110);
			this.Poner(this.btnAbrir, "Abrir", 190, 40, 70);
			this.Poner(this.btnCerrar, "Cerrar", 265, 40, 70);
			this.Poner(new Label(), "Trama:", 10, 70, 60);
			this.Poner(this.txtTrama, "", 70, 70, 190);
			this.Poner(new Label(), "Bytes:", 265, 70, 40);
			this.Poner(this.txtBytes, "1", 305, 70, 35);
			this.Poner(this.btnEnviar, "Enviar", 350, 70, 80);
			this.Poner(this.btnEncriptar, "Encriptar", 10, 100, 100);
			this.Poner(this.btnDesencriptar, "Desencriptar", 115, 100, 100);
			this.Poner(this.txtLog, "", 10, 130, 420);
			this.btnAbrir.Click += new EventHandler(this.btnAbrir_Click);
			this.btnCerrar.Click += new EventHandler(this.btnCerrar_Click);
			this.btnEnviar.Click += new EventHandler(this.btnEnviar_Click);
			this.btnEncriptar.Click += new EventHandler(this.btnEncriptar_Click);
			this.btnDesencriptar.Click += new EventHandler(this.btnDesencriptar_Click);
		}

		private void Poner(Control control, string texto, int x, int y, int ancho)
		{
			// A null texto leaves Text untouched, which the combo boxes rely on so their selected
			// item is kept; an empty string clears the text.
			if (texto != null)
			{
				control.Text = texto;
			}
			control.Location = new Point(x, y);
			control.Width = ancho;
			this.Controls.Add(control);
		}

		/// <summary>
		/// Each entry ends with CRLF so it sits on its own line, and the tests search this text
		/// with Contains.
		/// </summary>
		private void Log(string texto)
		{
			this.txtLog.AppendText(texto + Constants.vbCrLf);
		}

		private void btnAbrir_Click(object sender, EventArgs e)
		{
			mdSerial.sCom = this.txtPuerto.Text;
			// Index 1 is "Par", which maps to EVEN; any other index maps to NONE.
			int parity = (this.cmbParidad.SelectedIndex == 1) ? mdSerial.EVEN : mdSerial.NONE;
			if (mdSerial.Puerto_Abrir((int)this.cmbVelocidad.SelectedItem, parity))
			{
				this.Log("Puerto " + mdSerial.sCom + " abierto");
			}
			else
			{
				this.Log("No se pudo abrir el puerto " + mdSerial.sCom);
			}
		}

		private void btnCerrar_Click(object sender, EventArgs e)
		{
			mdSerial.Puerto_Cerrar();
		}

		private void btnEnviar_Click(object sender, EventArgs e)
		{
			if (mdSerial.Puerto == null || !mdSerial.Puerto.IsOpen)
			{
				this.Log("El puerto no está abierto");
				return;
			}
			string trama = "";
			// Each token is parsed as hex and becomes one character, so "02 41 F1 03" gives \x02,
			// 'A', \xF1 and \x03. The tests show a non-hex token giving 0, which becomes a NUL
			// character.
			foreach (string sByte in this.txtTrama.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				trama += Strings.Chr((int)mdUtil.Hex_to_Dec(sByte));
			}
			mdSerial.Puerto_Enviar(trama);
			// The TX line is logged only after this receive returns, so both lines appear together
			// after the wait.
			string respuesta = mdSerial.Puerto_Recibir(this.txtBytes.Text, mdUtil.SHORT_TIMEOUT);
			this.Log("TX:" + mdUtil.Trama_Hex(trama));
			this.Log("RX:" + mdUtil.Trama_Hex(respuesta));
		}

		private void btnEncriptar_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlgAbrir = new OpenFileDialog();
			SaveFileDialog dlgGuardar = new SaveFileDialog();
			// The && means the save dialog is only shown if a source file was chosen.
			if (dlgAbrir.ShowDialog() == DialogResult.OK && dlgGuardar.ShowDialog() == DialogResult.OK)
			{
				mEncriptar.EncryptFile(dlgAbrir.FileName, dlgGuardar.FileName);
			}
		}

		private void btnDesencriptar_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlgAbrir = new OpenFileDialog();
			if (dlgAbrir.ShowDialog() == DialogResult.OK)
			{
				this.Log(mEncriptar.DecryptFile(dlgAbrir.FileName));
			}
		}
	}
}
