/*
 * Runs a handwriting demo form: a hidden ActiveX handwriting control is bound to PictureBox1 when
 * the form loads, and the candidate strings it reports are shown on Button1 to Button10. Clicking
 * a candidate appends its text to TextBox1, clears the ink and asks the control for follow-on
 * candidates. Those arrive through OnAssociate and are shown by the same routine that fills
 * recognition results. Event handlers are attached in the property setters, so the assignments in
 * InitializeComponent are what wire the form. The side controls push pen colour, pen width and the
 * multi-word and associate flags to the control.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using AxRalroRia;
using System.Diagnostics;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
	[DesignerGenerated()]
	public partial class Form1 : Form
	{
		private IContainer components;

		/// <summary>
		/// Backing fields for the properties below; code must assign through the property, not the
		/// field, or the control's event handlers are never attached.
		/// </summary>
		private AxHandwrite _AxHandwrite1;
		private Button _Button11;
		private NumericUpDown _NumericUpDown1;
		private Button _Button7;
		private Button _Button8;
		private Button _Button9;
		private Button _Button10;
		private Button _Button6;
		private Button _Button5;
		private Button _Button2;
		private Button _Button1;
		private Button _Button4;
		private Button _Button3;
		private Button _BtnClear;
		private CheckBox _MutilWord;
		private CheckBox _Associate;

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			// The finally block makes base.Dispose run even if disposing the component list
			// throws.
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Windows Forms and hosted ActiveX controls need a single-threaded COM apartment on the UI
		/// thread.
		/// </summary>
		[STAThread()]
		public static void Main()
		{
			Application.Run(new Form1());
		}

		public Form1()
		{
			// Form1_Load runs only when the form is first shown, after InitializeComponent has
			// created the ActiveX control.
			Load += Form1_Load;

			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			AxHandwrite1 = new AxHandwrite();
			Button11 = new Button();
			Label2 = new Label();
			NumericUpDown1 = new NumericUpDown();
			Label1 = new Label();
			Button7 = new Button();
			Button8 = new Button();
			Button9 = new Button();
			Button10 = new Button();
			Button6 = new Button();
			Button5 = new Button();
			Button2 = new Button();
			Button1 = new Button();
			Button4 = new Button();
			Button3 = new Button();
			TextBox1 = new TextBox();
			BtnClear = new Button();
			PictureBox1 = new PictureBox();
			ColorDialog1 = new ColorDialog();
			MutilWord = new CheckBox();
			Associate = new CheckBox();
			((ISupportInitialize)AxHandwrite1).BeginInit();
			((ISupportInitialize)NumericUpDown1).BeginInit();
			((ISupportInitialize)PictureBox1).BeginInit();
			SuspendLayout();
			//
			//AxHandwrite1
			//
			AxHandwrite1.Enabled = true;
			AxHandwrite1.Location = new Point(356, 349);
			AxHandwrite1.Name = "AxHandwrite1";
			AxHandwrite1.OcxState = (AxHost.State)resources.GetObject("AxHandwrite1.OcxState");
			AxHandwrite1.Size = new Size(185, 21);
			AxHandwrite1.TabIndex = 0;
			AxHandwrite1.Visible = false;
			//
			//Button11
			//
			Button11.Location = new Point(424, 101);
			Button11.Name = "Button11";
			Button11.Size = new Size(68, 23);
			Button11.TabIndex = 69;
			Button11.Text = "笔迹颜色";
			Button11.UseVisualStyleBackColor = true;
			//
			//Label2
			//
			Label2.BackColor = Color.Red;
			Label2.Location = new Point(492, 102);
			Label2.Margin = new Padding(0);
			Label2.Name = "Label2";
			Label2.Size = new Size(35, 22);
			Label2.TabIndex = 72;
			Label2.Tag = "s";
			//
			//NumericUpDown1
			//
			NumericUpDown1.Location = new Point(481, 130);
			NumericUpDown1.Maximum = new decimal(new int[] { 250, 0, 0, 0 });
			NumericUpDown1.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
			NumericUpDown1.Name = "NumericUpDown1";
			NumericUpDown1.Size = new Size(46, 21);
			NumericUpDown1.TabIndex = 71;
			NumericUpDown1.Value = new decimal(new int[] { 200, 0, 0, 0 });
			//
			//Label1
			//
			Label1.AutoSize = true;
			Label1.Location = new Point(422, 132);
			Label1.Name = "Label1";
			Label1.Size = new Size(53, 12);
			Label1.TabIndex = 70;
			Label1.Text = "笔迹粗细";
			//
			//Button7
			//
			Button7.Location = new Point(92, 52);
			Button7.Name = "Button7";
			Button7.Size = new Size(75, 35);
			Button7.TabIndex = 68;
			Button7.UseVisualStyleBackColor = true;
			//
			//Button8
			//
			Button8.Location = new Point(173, 52);
			Button8.Name = "Button8";
			Button8.Size = new Size(75, 35);
			Button8.TabIndex = 67;
			Button8.UseVisualStyleBackColor = true;
			//
			//Button9
			//
			Button9.Location = new Point(254, 52);
			Button9.Name = "Button9";
			Button9.Size = new Size(75, 35);
			Button9.TabIndex = 66;
			Button9.UseVisualStyleBackColor = true;
			//
			//Button10
			//
			Button10.Location = new Point(335, 52);
			Button10.Name = "Button10";
			Button10.Size = new Size(75, 35);
			Button10.TabIndex = 65;
			Button10.UseVisualStyleBackColor = true;
			//
			//Button6
			//
			Button6.Location = new Point(11, 52);
			Button6.Name = "Button6";
			Button6.Size = new Size(75, 35);
			Button6.TabIndex = 64;
			Button6.UseVisualStyleBackColor = true;
			//
			//Button5
			//
			Button5.Location = new Point(335, 11);
			Button5.Name = "Button5";
			Button5.Size = new Size(75, 35);
			Button5.TabIndex = 63;
			Button5.UseVisualStyleBackColor = true;
			//
			//Button2
			//
			Button2.Location = new Point(92, 11);
			Button2.Name = "Button2";
			Button2.Size = new Size(75, 35);
			Button2.TabIndex = 62;
			Button2.UseVisualStyleBackColor = true;
			//
			//Button1
			//
			Button1.Location = new Point(11, 11);
			Button1.Name = "Button1";
			Button1.Size = new Size(75, 35);
			Button1.TabIndex = 61;
			Button1.UseVisualStyleBackColor = true;
			//
			//Button4
			//
			Button4.Location = new Point(254, 11);
			Button4.Name = "Button4";
			Button4.Size = new Size(75, 35);
			Button4.TabIndex = 60;
			Button4.UseVisualStyleBackColor = true;
			//
			//Button3
			//
			Button3.Location = new Point(173, 11);
			Button3.Name = "Button3";
			Button3.Size = new Size(75, 35);
			Button3.TabIndex = 59;
			Button3.UseVisualStyleBackColor = true;
			//
			//TextBox1
			//
			TextBox1.Font = new Font("宋体", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			TextBox1.Location = new Point(13, 93);
			TextBox1.Name = "TextBox1";
			TextBox1.Size = new Size(399, 29);
			TextBox1.TabIndex = 58;
			//
			//BtnClear
			//
			BtnClear.Location = new Point(416, 11);
			BtnClear.Name = "BtnClear";
			BtnClear.Size = new Size(111, 76);
			BtnClear.TabIndex = 57;
			BtnClear.Text = "清除";
			BtnClear.UseVisualStyleBackColor = true;
			//
			//PictureBox1
			//
			PictureBox1.BackColor = Color.White;
			PictureBox1.BorderStyle = BorderStyle.FixedSingle;
			PictureBox1.Location = new Point(13, 128);
			PictureBox1.Name = "PictureBox1";
			PictureBox1.Size = new Size(399, 289);
			PictureBox1.TabIndex = 56;
			PictureBox1.TabStop = false;
			//
			//MutilWord
			//
			MutilWord.AutoSize = true;
			MutilWord.Location = new Point(420, 165);
			MutilWord.Name = "MutilWord";
			MutilWord.Size = new Size(96, 16);
			MutilWord.TabIndex = 73;
			MutilWord.Text = "启用多字识别";
			MutilWord.UseVisualStyleBackColor = true;
			//
			//Associate
			//
			Associate.AutoSize = true;
			Associate.Location = new Point(420, 192);
			Associate.Name = "Associate";
			Associate.Size = new Size(96, 16);
			Associate.TabIndex = 74;
			Associate.Text = "启用联想功能";
			Associate.UseVisualStyleBackColor = true;
			//
			//Form1
			//
			AutoScaleDimensions = new SizeF(6f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(540, 430);
			Controls.Add(Associate);
			Controls.Add(MutilWord);
			Controls.Add(AxHandwrite1);
			Controls.Add(Button11);
			Controls.Add(Label2);
			Controls.Add(NumericUpDown1);
			Controls.Add(Label1);
			Controls.Add(Button7);
			Controls.Add(Button8);
			Controls.Add(Button9);
			Controls.Add(Button10);
			Controls.Add(Button6);
			Controls.Add(Button5);
			Controls.Add(Button2);
			Controls.Add(Button1);
			Controls.Add(Button4);
			Controls.Add(Button3);
			Controls.Add(TextBox1);
			Controls.Add(BtnClear);
			Controls.Add(PictureBox1);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "Form1";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "LanteVex手写识别控件（5.0）VB2008 示例";
			((ISupportInitialize)AxHandwrite1).EndInit();
			((ISupportInitialize)NumericUpDown1).EndInit();
			((ISupportInitialize)PictureBox1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		internal virtual AxHandwrite AxHandwrite1
		{
			get { return _AxHandwrite1; }
			// Unhooking from the old instance first stops a replaced control from still calling
			// these handlers, and stops a second subscription when the same instance is assigned
			// again.
			set
			{
				if (_AxHandwrite1 != null)
				{
					_AxHandwrite1.OnRecognizer -= new __Handwrite_OnRecognizerEventHandler(AxHandwrite1_OnRecognizer);
					_AxHandwrite1.OnAssociate -= new __Handwrite_OnAssociateEventHandler(AxHandwrite1_OnAssociate);
				}
				_AxHandwrite1 = value;
				if (_AxHandwrite1 != null)
				{
					_AxHandwrite1.OnRecognizer += new __Handwrite_OnRecognizerEventHandler(AxHandwrite1_OnRecognizer);
					_AxHandwrite1.OnAssociate += new __Handwrite_OnAssociateEventHandler(AxHandwrite1_OnAssociate);
				}
			}
		}

		internal virtual Button Button11
		{
			get { return _Button11; }
			set
			{
				if (_Button11 != null)
					_Button11.Click -= Button11_Click;
				_Button11 = value;
				if (_Button11 != null)
					_Button11.Click += Button11_Click;
			}
		}

		/// <summary>
		/// Has no handler; its BackColor is the on-screen swatch of the current pen colour.
		/// </summary>
		internal virtual Label Label2 { get; set; }

		/// <summary>
		/// Both ValueChanged and Click send the spinner value to the control as the pen width.
		/// </summary>
		internal virtual NumericUpDown NumericUpDown1
		{
			get { return _NumericUpDown1; }
			set
			{
				if (_NumericUpDown1 != null)
				{
					_NumericUpDown1.ValueChanged -= NumericUpDown1_ValueChanged;
					_NumericUpDown1.Click -= NumericUpDown1_Click;
				}
				_NumericUpDown1 = value;
				if (_NumericUpDown1 != null)
				{
					_NumericUpDown1.ValueChanged += NumericUpDown1_ValueChanged;
					_NumericUpDown1.Click += NumericUpDown1_Click;
				}
			}
		}

		internal virtual Label Label1 { get; set; }

		/// <summary>
		/// Button1 to Button10 all share btn_Click and hold the candidate list; BtnClear_Click and
		/// AxHandwrite1_OnRecognizer find them by the names "Button1" to "Button10", so those names
		/// must not change.
		/// </summary>
		internal virtual Button Button7
		{
			get { return _Button7; }
			set
			{
				if (_Button7 != null)
					_Button7.Click -= btn_Click;
				_Button7 = value;
				if (_Button7 != null)
					_Button7.Click += btn_Click;
			}
		}

		internal virtual Button Button8
		{
			get { return _Button8; }
			set
			{
				if (_Button8 != null)
					_Button8.Click -= btn_Click;
				_Button8 = value;
				if (_Button8 != null)
					_Button8.Click += btn_Click;
			}
		}

		internal virtual Button Button9
		{
			get { return _Button9; }
			set
			{
				if (_Button9 != null)
					_Button9.Click -= btn_Click;
				_Button9 = value;
				if (_Button9 != null)
					_Button9.Click += btn_Click;
			}
		}

		internal virtual Button Button10
		{
			get { return _Button10; }
			set
			{
				if (_Button10 != null)
					_Button10.Click -= btn_Click;
				_Button10 = value;
				if (_Button10 != null)
					_Button10.Click += btn_Click;
			}
		}

		internal virtual Button Button6
		{
			get { return _Button6; }
			set
			{
				if (_Button6 != null)
					_Button6.Click -= btn_Click;
				_Button6 = value;
				if (_Button6 != null)
					_Button6.Click += btn_Click;
			}
		}

		internal virtual Button Button5
		{
			get { return _Button5; }
			set
			{
				if (_Button5 != null)
					_Button5.Click -= btn_Click;
				_Button5 = value;
				if (_Button5 != null)
					_Button5.Click += btn_Click;
			}
		}

		internal virtual Button Button2
		{
			get { return _Button2; }
			set
			{
				if (_Button2 != null)
					_Button2.Click -= btn_Click;
				_Button2 = value;
				if (_Button2 != null)
					_Button2.Click += btn_Click;
			}
		}

		internal virtual Button Button1
		{
			get { return _Button1; }
			set
			{
				if (_Button1 != null)
					_Button1.Click -= btn_Click;
				_Button1 = value;
				if (_Button1 != null)
					_Button1.Click += btn_Click;
			}
		}

		internal virtual Button Button4
		{
			get { return _Button4; }
			set
			{
				if (_Button4 != null)
					_Button4.Click -= btn_Click;
				_Button4 = value;
				if (_Button4 != null)
					_Button4.Click += btn_Click;
			}
		}

		internal virtual Button Button3
		{
			get { return _Button3; }
			set
			{
				if (_Button3 != null)
					_Button3.Click -= btn_Click;
				_Button3 = value;
				if (_Button3 != null)
					_Button3.Click += btn_Click;
			}
		}

		internal virtual TextBox TextBox1 { get; set; }

		internal virtual Button BtnClear
		{
			get { return _BtnClear; }
			set
			{
				if (_BtnClear != null)
					_BtnClear.Click -= BtnClear_Click;
				_BtnClear = value;
				if (_BtnClear != null)
					_BtnClear.Click += BtnClear_Click;
			}
		}

		internal virtual PictureBox PictureBox1 { get; set; }

		internal virtual ColorDialog ColorDialog1 { get; set; }

		internal virtual CheckBox MutilWord
		{
			get { return _MutilWord; }
			set
			{
				if (_MutilWord != null)
					_MutilWord.CheckedChanged -= MutilWord_CheckedChanged;
				_MutilWord = value;
				if (_MutilWord != null)
					_MutilWord.CheckedChanged += MutilWord_CheckedChanged;
			}
		}

		internal virtual CheckBox Associate
		{
			get { return _Associate; }
			set
			{
				if (_Associate != null)
					_Associate.CheckedChanged -= Associate_CheckedChanged;
				_Associate = value;
				if (_Associate != null)
					_Associate.CheckedChanged += Associate_CheckedChanged;
			}
		}

		private void Form1_Load(System.Object sender, System.EventArgs e)
		{

			// 带签名发布控件
			AxHandwrite1.InitHandWrite(PictureBox1.Handle.ToInt32());

			// 设置识别候选数为10
			AxHandwrite1.SetRecognizerCount(10);
			// 设置为顺序识别
			AxHandwrite1.MutilWord = false;

			// 笔迹颜色和宽度
			AxHandwrite1.PenColor = Color.Red;
			// Matches the spinner's starting Value of 200, within its range of 10 to 250, just as
			// red matches Label2's starting colour.
			AxHandwrite1.PenWidth = 200;

		}

		private void NumericUpDown1_Click(System.Object sender, System.EventArgs e)
		{
			// The spinner's range of 10 to 250 always fits in a 16-bit integer.
			AxHandwrite1.PenWidth = Convert.ToInt16(NumericUpDown1.Value);
		}

		private void BtnClear_Click(System.Object sender, System.EventArgs e)
		{

			AxHandwrite1.ClearInk();
			// Looks up each candidate button by name; if a name were missing, the lookup would
			// return null and setting Text would throw.
			for (int i = 1; i <= 10; i++)
				Controls["Button" + i.ToString()].Text = "";
			TextBox1.Text = "";
		}

		private void Button11_Click(System.Object sender, System.EventArgs e)
		{
			// On Cancel both the swatch and the pen colour keep their old value.
			if (ColorDialog1.ShowDialog() != DialogResult.Cancel)
			{
				Label2.BackColor = ColorDialog1.Color;
				AxHandwrite1.PenColor = ColorDialog1.Color;
			}
		}

		private void btn_Click(System.Object sender, System.EventArgs e)
		{
			// The candidate text is appended before the ink is cleared; a blank button appends
			// nothing and skips the associate request.
			TextBox1.Text = TextBox1.Text + ((Button)sender).Text;
			AxHandwrite1.ClearInk();

			// 获取联想
			if (((Button)sender).Text == "")
				return;
			AxHandwrite1.GetAssociate(((Button)sender).Text);
		}

		private void AxHandwrite1_OnRecognizer(System.Object sender, AxRalroRia.__Handwrite_OnRecognizerEvent e)
		{
			// Blanks all ten buttons first so that a shorter list leaves no stale candidates from
			// the previous one.
			for (int i = 1; i <= 10; i++)
				Controls["Button" + i.ToString()].Text = "";
			// UBound gives the last index, not the count: "a\r\nb\r\nc" splits into 3 items, count
			// is 2, and Button1 to Button3 are filled. A trailing CRLF adds an empty last item and
			// a blank button.
			string[] sArr = Strings.Split(e.stringList, "\r\n", -1, CompareMethod.Binary);
			int count = Information.UBound(sArr, 1);
			for (int j = 0; j <= count; j++)
				Controls["Button" + (j + 1).ToString()].Text = sArr[j];
		}

		private void AxHandwrite1_OnAssociate(System.Object sender, AxRalroRia.__Handwrite_OnAssociateEvent e)
		{
			// Wraps the associate list in a recognizer event so that one routine fills the buttons
			// for both kinds of result.
			AxHandwrite1_OnRecognizer(sender, new AxRalroRia.__Handwrite_OnRecognizerEvent(e.stringList));
		}

		private void MutilWord_CheckedChanged(object sender, System.EventArgs e)
		{
			// Copies the checkbox state to the control, then re-sends the spinner's pen width.
			if (MutilWord.Checked)
			{
				AxHandwrite1.MutilWord = true;
			}
			else
			{
				AxHandwrite1.MutilWord = false;
			}
			AxHandwrite1.PenWidth = Convert.ToInt16(NumericUpDown1.Value);
		}

		private void Associate_CheckedChanged(object sender, System.EventArgs e)
		{
			// Copies the checkbox state to the control's associate flag.
			if (Associate.Checked)
			{
				AxHandwrite1.Associate = true;
			}
			else
			{
				AxHandwrite1.Associate = false;
			}
		}

		private void NumericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			// Ignores value changes raised before the form's window exists, for example while
			// InitializeComponent is running.
			if (IsHandleCreated)
				AxHandwrite1.PenWidth = Convert.ToInt16(NumericUpDown1.Value);
		}
	}
}
