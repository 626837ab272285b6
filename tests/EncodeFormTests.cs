using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZXing;

// One class, so that xunit runs the tests one after another: each shows its own window.
public class EncodeFormTests : IDisposable
{
	readonly string m_OldDir = Environment.CurrentDirectory;
	readonly string m_TempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	readonly EncodeForm m_Form = new EncodeForm();

	public EncodeFormTests()
	{
		// The form writes its temp BMP files to the current directory.
		Directory.CreateDirectory(m_TempDir);
		Environment.CurrentDirectory = m_TempDir;
		m_Form.Show();
	}

	public void Dispose()
	{
		m_Form.Dispose();
		Environment.CurrentDirectory = m_OldDir;
		Directory.Delete(m_TempDir, true);
	}

	PictureBox BarPicBox => (PictureBox)m_Form.Controls["BarPicBox"];

	// Types the text, presses the button and reads back the symbol that the picture box shows.
	Result EncodeAndDecode(string buttonName, string text)
	{
		m_Form.Controls["StrTextBox"].Text = text;
		((Button)m_Form.Controls[buttonName]).PerformClick();
		return new BarcodeReader().Decode((Bitmap)BarPicBox.Image);
	}

	void AssertEncodes(string buttonName, BarcodeFormat format, string secondText)
	{
		foreach (string text in new[] { "Hello World!", secondText })
		{
			Result result = EncodeAndDecode(buttonName, text);
			Assert.Equal(text, result?.Text);
			Assert.Equal(format, result.BarcodeFormat);
		}
	}

	// Presses the button and closes the modal message box that it opens; returns the box's message.
	string ClickClosingMessageBox(string buttonName)
	{
		string message = null;
		using (Timer timer = new Timer { Interval = 100 })
		{
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
					if (open != m_Form)
					{
						// The text of Mono's message box form.
						message = (string)open.GetType().GetField("msgbox_text",
							BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
						timer.Stop();
						open.Close();
						return;
					}
			};
			timer.Start();
			((Button)m_Form.Controls[buttonName]).PerformClick();
		}
		return message;
	}

	[Fact]
	public void StartShowsTheWindowAfterLoad()
	{
		// Under Mono an exception in Load is swallowed and leaves the form hidden.
		Assert.True(m_Form.Visible);
		Assert.Equal("Encode", m_Form.Text);
		Assert.Equal("Hello World!", m_Form.Controls["StrTextBox"].Text);
		Assert.Null(BarPicBox.Image);
	}

	[Fact]
	public void EncodePDF417ShowsTheText()
	{
		AssertEncodes("EncodePDF417Btn", BarcodeFormat.PDF_417, "PDF417: 0123456789 abc XYZ");
	}

	[Fact]
	public void EncodeQRShowsTheText()
	{
		AssertEncodes("EncodeQRBtn", BarcodeFormat.QR_CODE, "QR Code: 0123456789 abc XYZ");
	}

	[Fact]
	public void EncodeDataMatrixShowsTheText()
	{
		AssertEncodes("EncodeDataMatrixBtn", BarcodeFormat.DATA_MATRIX, "12345678901234567890");
		// Square auto picks a square symbol, where an 8x32 rectangle would hold these digits.
		Assert.Equal(BarPicBox.Image.Width, BarPicBox.Image.Height);
	}

	[Fact]
	public void EncodeErrorKeepsTheShownSymbol()
	{
		EncodeAndDecode("EncodeQRBtn", "Hello World!");
		Image shown = BarPicBox.Image;
		// Too long for any QR Code symbol.
		m_Form.Controls["StrTextBox"].Text = new string('a', 3000);
		Assert.Equal("Encode error!", ClickClosingMessageBox("EncodeQRBtn"));
		Assert.Same(shown, BarPicBox.Image);
		// An empty text box gives each library no data.
		m_Form.Controls["StrTextBox"].Text = "";
		foreach (string buttonName in new[] { "EncodePDF417Btn", "EncodeQRBtn", "EncodeDataMatrixBtn" })
			Assert.Equal("Encode error!", ClickClosingMessageBox(buttonName));
		Assert.Same(shown, BarPicBox.Image);
	}

	[Fact]
	public void SaveErrorLeavesTheBoxBlank()
	{
		Assert.NotNull(EncodeAndDecode("EncodePDF417Btn", "Hello World!"));
		Directory.CreateDirectory("tempQRCode.bmp");
		Assert.Equal("Save file error", ClickClosingMessageBox("EncodeQRBtn"));
		Assert.Null(BarPicBox.Image);
	}
}
