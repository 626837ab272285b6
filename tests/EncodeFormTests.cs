using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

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

	[Fact]
	public void StartShowsTheWindowAfterLoad()
	{
		// Under Mono an exception in Load is swallowed and leaves the form hidden.
		Assert.True(m_Form.Visible);
		Assert.Equal("Encode", m_Form.Text);
		Assert.Equal("Hello World!", m_Form.Controls["StrTextBox"].Text);
		Assert.Null(((PictureBox)m_Form.Controls["BarPicBox"]).Image);
	}
}
