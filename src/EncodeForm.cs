using System;//---------------------------------------------------------
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
//---------------------------------------------------------
/// <summary>
/// EncodeForm.cs
/// 本例程示例如何使用手柄动态库包含的函数，
/// 编码PDF417,QR,DataMatrix条码,并转换成图像显示
/// </summary>
//---------------------------------------------------------
public class EncodeForm : System.Windows.Forms.Form
{
	public EncodeForm()
	{
		InitializeComponent();
	}

	private TextBox StrTextBox;   // 编码字符文本框，用于输入编码的字符串
	private PictureBox BarPicBox; // 条码图像控件
	private Button EncodePDF417Btn; // 编码PDF417按钮
	private Button EncodeQRBtn; // 编码QR按钮
	private Button EncodeDataMatrixBtn; // 编码DataMatrix按钮

	private PTIMAGE m_image;
	private PTPDF417ENCODE m_PDF417Encode;
	private PTQRENCODE m_QREncode;
	private PTDMENCODE m_DMEncode;
	
	/// <summary>
	/// The bitmap currently shown; the form owns it and disposes it before a new one replaces it.
	/// </summary>
	Image m_BarcodeImg;
	Image m_BlankImg;

	/// <summary>
	/// Designer container; it stays null here because no component is added to it, hence the null
	/// check in Dispose.
	/// </summary>
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// 清理所有正在使用的资源。
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	#region Windows 窗体设计器生成的代码
	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器修改
	/// 此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{
		this.StrTextBox = new System.Windows.Forms.TextBox();
		this.EncodePDF417Btn = new System.Windows.Forms.Button();
		this.BarPicBox = new System.Windows.Forms.PictureBox();
		this.EncodeQRBtn = new System.Windows.Forms.Button();
		this.EncodeDataMatrixBtn = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// StrTextBox
		// 
		this.StrTextBox.Location = new System.Drawing.Point(43, 432);
		this.StrTextBox.Multiline = true;
		this.StrTextBox.Name = "StrTextBox";
		this.StrTextBox.Size = new System.Drawing.Size(928, 82);
		this.StrTextBox.TabIndex = 1;
		this.StrTextBox.Text = "Hello World!";
		// 
		// EncodePDF417Btn
		// 
		this.EncodePDF417Btn.Location = new System.Drawing.Point(248, 545);
		this.EncodePDF417Btn.Name = "EncodePDF417Btn";
		this.EncodePDF417Btn.Size = new System.Drawing.Size(152, 31);
		this.EncodePDF417Btn.TabIndex = 2;
		this.EncodePDF417Btn.Text = "Encode PDF417";
		this.EncodePDF417Btn.Click += new System.EventHandler(this.EncodePDF417Btn_Click);
		// 
		// BarPicBox
		// 
		this.BarPicBox.BackColor = System.Drawing.SystemColors.Window;
		this.BarPicBox.Location = new System.Drawing.Point(43, 41);
		this.BarPicBox.Name = "BarPicBox";
		this.BarPicBox.Size = new System.Drawing.Size(928, 370);
		this.BarPicBox.TabIndex = 3;
		this.BarPicBox.TabStop = false;
		// 
		// EncodeQRBtn
		// 
		this.EncodeQRBtn.Location = new System.Drawing.Point(480, 544);
		this.EncodeQRBtn.Name = "EncodeQRBtn";
		this.EncodeQRBtn.Size = new System.Drawing.Size(144, 31);
		this.EncodeQRBtn.TabIndex = 4;
		this.EncodeQRBtn.Text = "Encode QR";
		this.EncodeQRBtn.Click += new System.EventHandler(this.EncodeQRBtn_Click);
		// 
		// EncodeDataMatrixBtn
		// 
		this.EncodeDataMatrixBtn.Location = new System.Drawing.Point(696, 544);
		this.EncodeDataMatrixBtn.Name = "EncodeDataMatrixBtn";
		this.EncodeDataMatrixBtn.Size = new System.Drawing.Size(160, 31);
		this.EncodeDataMatrixBtn.TabIndex = 5;
		this.EncodeDataMatrixBtn.Text = "Encode DataMatrix";
		this.EncodeDataMatrixBtn.Click += new System.EventHandler(this.EncodeDataMatrixBtn_Click);
		// 
		// EncodeForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(8, 18);
		this.AutoScroll = true;
		this.ClientSize = new System.Drawing.Size(1045, 604);
		this.Controls.Add(this.EncodeDataMatrixBtn);
		this.Controls.Add(this.EncodeQRBtn);
		this.Controls.Add(this.BarPicBox);
		this.Controls.Add(this.EncodePDF417Btn);
		this.Controls.Add(this.StrTextBox);
		this.Name = "EncodeForm";
		this.Text = "Encode";
		this.Load += new System.EventHandler(this.EncodeForm_Load);
		this.ResumeLayout(false);

	}
	#endregion

	/// <summary>
	/// 应用程序的主入口点。
	/// </summary>
	[STAThread]
	static void Main() 
	{
		// Blocks until the form closes; Main carries STAThread because Windows Forms controls need
		// a single-threaded apartment.
		Application.Run(new EncodeForm());
	}

	// 等价于VC中的结构体
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
	public struct PTIMAGE 
	{
		/// <summary>
		/// Passed by ref to native code, so field order and types must match the native PTIMAGE;
		/// reordering or resizing a field breaks every call.
		/// </summary>
		public int dwWidth;               // indicates image width
		public int dwHeight;              // indicates image height
		
		// byte* 等价于 C++中 unsigned char __huge *PBYTE;
		public unsafe byte* pBits;        // pointer to image data
		public unsafe byte* pPalette;     // pointer to palette
		
		public Int16 wBitsPerPixel;      // indicates bits per pixel
	};               // 20 Bytes

	#region 不是必须的API
	// 等价于C++ 函数原型 void __stdcall PtInitImage(PTIMAGE* pImage);
	[DllImport("PtImageRW.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern void PtInitImage(ref PTIMAGE pImage);

	// 等价于C++ 函数原型 int __stdcall PtLoadImage(LPCTSTR filename, PTIMAGE* pImage, int FrameIndex);
	[DllImport("PtImageRW.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern int PtLoadImage(string filename, ref PTIMAGE pImage, int FrameIndex);

	// 等价于C++ 函数原型 int __stdcall PtSaveImage(LPCTSTR filename, PTIMAGE* pImage);
	[DllImport("PtImageRW.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern int PtSaveImage(string filename, ref PTIMAGE pImage);

	// 等价于C++ 函数原型 void __stdcall PtShowImage(PTIMAGE* pImage, HDC hDC, int x, int y, float scale);
	[DllImport("PtImageRW.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern void PtShowImage(ref PTIMAGE pImage, IntPtr hDC, int x, int y, float scale);

	// 等价于C++ 函数原型 int __stdcall PtCreateImage(PTIMAGE* pImage, int ImageSize, int PaletteSize);
	[DllImport("PtImageRW.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern int PtCreateImage(ref PTIMAGE pImage, int ImageSize, int PaletteSize);

	// 等价于C++ 函数原型 void __stdcall PtFreeImage(PTIMAGE* pImage);
	[DllImport("PtImageRW.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern void PtFreeImage(ref PTIMAGE pImage);
	#endregion

	/// <summary>
	/// Passed by ref like PTIMAGE; without a StructLayout attribute a C# struct is still laid out
	/// sequentially, so the declared field order is what the native code sees.
	/// </summary>
	public struct PTPDF417ENCODE 
	{
		public unsafe byte*     pData;          // In : input data buffer
		public Int32    nDataLength;    // In : input data length
		public Int32    bIsTruncated;   // Out: Indicates if Right RAPs are required
		public Int16    wEccPercent;    // In : Error correction percentage (unused)
		public Int16    wEccLevel;      // In : Error correction level
		public Int16    wCols;          // In : Number of columns in the generated symbol
		public Int16    wRows;          // In : Number of rows in the generated symbol
		public Int16    wAspectHeigh;   // In : Preferred aspect ratio (pixels height) (unused)
		public Int16    wAspectWidth;   // In : Preferred aspect ratio (pixels width) (unused)
		public Int16    wXModule;       // In : Number of X or 'narrow' modules in each PDF417 codeword
		public Int16    wModuleAspectRatio; // In : Module aspect ratio (usually set to 3)
		public Int16    wLeftSpace;          // Left space(in narrow module widths)
        public Int16    wRightSpace;         // Right space(in narrow module widths)
        public Int16    wTopSpace;           // Top space(in narrow module widths)
        public Int16    wBottomSpace;        // Bottom space(in narrow module widths)
    }

    public struct PTQRENCODE
    {
        public unsafe byte* pData;               // In : input data buffer
        public Int32 nDataLength;        // In : input data length
        public Int16 wVersion;             // In : version of the symbol
        public Int16 wMaskNumber;          // In : mask number of the symbol 
        public Int16 wEccLevel;     // In : ECC level 
        public Int16 wModule;     // In : size of each module (pixels) 
        public Int16 wGroupTotal;   // In : total numbers of structure append
        public Int16 wGroupIndex;   // In : index number of structure append
        public Int16 wLeftSpace;          // Left space(in narrow module widths)
        public Int16 wRightSpace;         // Right space(in narrow module widths)
        public Int16 wTopSpace;           // Top space(in narrow module widths)
        public Int16 wBottomSpace;        // Bottom space(in narrow module widths)
    }

    public struct PTDMENCODE 
	{
        public unsafe byte*    pData;               // In : input data buffer
        public Int32    nDataLength;        // In : input data length
        public Int16    wSymbolSize;        // In : size of the symbol,default:PT_DM_ASQUARE
        public Int16    wModule;            // In : size of each module (pixels)
        public Int16    wGroupTotal;        // In : total numbers of structure append
        public Int16    wGroupIndex;        // In : index number of structure append
        public Int16    wFileIDHigh;        // In : high word of file ID
        public Int16    wFileIDLow;         // In : low word of file ID
        public Int16    wLeftSpace;          // Left space(in narrow module widths)
        public Int16    wRightSpace;         // Right space(in narrow module widths)
        public Int16    wTopSpace;           // Top space(in narrow module widths)
        public Int16    wBottomSpace;        // Bottom space(in narrow module widths)
    }

	/// <summary>
	/// Each library's FAIL is 0 and SUCCESS is 1; specific errors start at 0x100 for the image
	/// library and 0x200 for the encoders, so the three encoders share the same error values.
	/// </summary>
	public const int PT_IMAGERW_FAIL                   = 0x00000000; //PtImageRW ..base
	public const int PT_IMAGERW_SUCCESS                = 0x00000001;
	public const int PT_IMAGERW_ALLOC_ERROR            = 0x00000100;
	public const int PT_IMAGERW_FORMAT_UNSUPPORTED     = 0x00000101;

	public const int PT_PDF417ENCODE_FAIL              = 0x00000000; //PtPDF417Encode..base
	public const int PT_PDF417ENCODE_SUCCESS           = 0x00000001;
	public const int PT_PDF417ENCODE_ALLOC_ERROR       = 0x00000200;
	public const int PT_PDF417ENCODE_DATA_BIG          = 0x00000201;
	public const int PT_PDF417ENCODE_SIZE_SMALL        = 0x00000202;
	public const int PT_PDF417ENCODE_IMAGE_INVALID     = 0x00000203;

	public const int PT_PDF417_ECCLEVEL_0              = 0;
	public const int PT_PDF417_ECCLEVEL_1              = 1;
	public const int PT_PDF417_ECCLEVEL_2              = 2;
	public const int PT_PDF417_ECCLEVEL_3              = 3;
	public const int PT_PDF417_ECCLEVEL_4              = 4;
	public const int PT_PDF417_ECCLEVEL_5              = 5;
	public const int PT_PDF417_ECCLEVEL_6              = 6;
	public const int PT_PDF417_ECCLEVEL_7              = 7;
	public const int PT_PDF417_ECCLEVEL_8              = 8;
	public const int PT_PDF417_ECC_PERCENT             = 9;

	public const int PT_QRENCODE_FAIL                  = 0x00000000; //PtQREncode ..base
	public const int PT_QRENCODE_SUCCESS               = 0x00000001;
	public const int PT_QRENCODE_ALLOC_ERROR           = 0x00000200;
	public const int PT_QRENCODE_DATA_BIG              = 0x00000201;
	public const int PT_QRENCODE_SIZE_SMALL            = 0x00000202;
	public const int PT_QRENCODE_IMAGE_INVALID         = 0x00000203;

	/// <summary>
	/// The QR level values are not in L, M, Q, H order (M is 0, L is 1), so pass the named
	/// constants, never a rank.
	/// </summary>
	public const int PT_QR_ECCLEVEL_L                  = 1;
	public const int PT_QR_ECCLEVEL_M                  = 0;
	public const int PT_QR_ECCLEVEL_Q                  = 3;
	public const int PT_QR_ECCLEVEL_H                  = 2;
	public const int PT_QR_VERSION_AUTO                = 0;
	/// <summary>
	/// Mask values 0 to 7 name the eight QR mask patterns; 8 lies outside that range and, by its
	/// name, asks for an automatic choice.
	/// </summary>
	public const int PT_QR_MASKNUMBER_AUTO             = 8;

	public const int PT_DMENCODE_FAIL                  = 0x00000000; //PtDMEncode ..base
	public const int PT_DMENCODE_SUCCESS               = 0x00000001;
	public const int PT_DMENCODE_ALLOC_ERROR           = 0x00000200;
	public const int PT_DMENCODE_DATA_BIG              = 0x00000201;
	public const int PT_DMENCODE_SIZE_SMALL            = 0x00000202;
	public const int PT_DMENCODE_IMAGE_INVALID         = 0x00000203;

	/// <summary>
	/// Codes 1 to 24 are square sizes and 25 to 30 rectangular ones, bracketed by two auto values:
	/// 0 for square, 31 for rectangle.
	/// </summary>
	public const int PT_DM_SQUARE_AUTO                 = 0;
	public const int PT_DM_10x10                       = 1;
	public const int PT_DM_12x12                       = 2;
	public const int PT_DM_14x14                       = 3;
	public const int PT_DM_16x16                       = 4;
	public const int PT_DM_18x18                       = 5;
	public const int PT_DM_20x20                       = 6;
	public const int PT_DM_22x22                       = 7;
	public const int PT_DM_24x24                       = 8;
	public const int PT_DM_26x26                       = 9;
	public const int PT_DM_32x32                       = 10;
	public const int PT_DM_36x36                       = 11;
	public const int PT_DM_40x40                       = 12;
	public const int PT_DM_44x44                       = 13;
	public const int PT_DM_48x48                       = 14;
	public const int PT_DM_52x52                       = 15;
	public const int PT_DM_64x64                       = 16;
	public const int PT_DM_72x72                       = 17;
	public const int PT_DM_80x80                       = 18;
	public const int PT_DM_88x88                       = 19;
	public const int PT_DM_96x96                       = 20;
	public const int PT_DM_104x104                     = 21;
	public const int PT_DM_120x120                     = 22;
	public const int PT_DM_132x132                     = 23;
	public const int PT_DM_144x144                     = 24;
	public const int PT_DM_8x18                        = 25;
	public const int PT_DM_8x32                        = 26;
	public const int PT_DM_12x26                       = 27;
	public const int PT_DM_12x36                       = 28;
	public const int PT_DM_16x36                       = 29;
	public const int PT_DM_16x48                       = 30;
	public const int PT_DM_RECTANGLE_AUTO              = 31;

	#region 生成条码的API
	// PDF417
	/// <summary>
	/// 注册PDF417编码组件,用户如果没有HASP加密锁或免费试用版，此函数可以无需调用。
	/// 如果用户有HASP加密锁或是免费试用版,在其他函数之前调用此函数，否则其他函数调用直接失败
	/// 调用此函数之前请确保系统安装了HASP加密狗驱动，以及将PtPDF417Encode.dll位于Windows内核dll目录下
	/// Windows: c:\windows\system32; ME/98: c:\windows\system; NT/2000/XP: c:\winnt\system32
	/// </summary>
	[DllImport("PtPDF417Encode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern void PtPDF417EncodeRegister(string KeyStr);

	/// <summary>
	/// 初始化编码函数，在编码前调用此函数初始化编码结构
	/// </summary>
	[DllImport("PtPDF417Encode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern void PtPDF417EncodeInit(ref PTPDF417ENCODE pEncode);

	/// <summary>
	/// PDF417编码函数，编码成功返回图像句柄
	/// </summary>
	[DllImport("PtPDF417Encode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern int PtPDF417Encode(ref PTPDF417ENCODE pEncode, ref PTIMAGE pImage);

	/// <summary>
	/// PDF417编码函数，编码到图像
	/// </summary>
	[DllImport("PtPDF417Encode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern int PtPDF417EncodeToImage(ref PTPDF417ENCODE pEncode, ref PTIMAGE pDstImage,  int StartX, int StartY);

	//QRCode
	/// <summary>
	/// 注册 QRCode编码组件,用户如果没有HASP加密锁或免费试用版，此函数可以无需调用。
	/// 如果用户有HASP加密锁或是免费试用版,在其他函数之前调用此函数，否则其他函数调用直接失败
	/// 调用此函数之前请确保系统安装了HASP加密狗驱动，以及将PtQREncode.dll位于Windows内核dll目录下
	/// Windows: c:\windows\system32; ME/98: c:\windows\system; NT/2000/XP: c:\winnt\system32
	/// </summary>
	[DllImport("PtQREncode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern void PtQREncodeRegister(string KeyStr);

	/// <summary>
	/// 初始化编码函数，在编码前调用此函数初始化编码结构
	/// </summary>
	[DllImport("PtQREncode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern void PtQREncodeInit(ref PTQRENCODE pEncode);

	/// <summary>
	/// QRCode编码函数，编码成功返回图像句柄
	/// </summary>
	[DllImport("PtQREncode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern int PtQREncode(ref PTQRENCODE pEncode, ref PTIMAGE pImage);

	/// <summary>
	/// QRCode编码函数，编码到图像
	/// </summary>
	[DllImport("PtQREncode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern int PtQREncodeToImage(ref PTQRENCODE pEncode, ref PTIMAGE pDstImage,  int StartX, int StartY);

	//DataMatrix
	/// <summary>
	/// 注册 DMCode编码组件,用户如果没有HASP加密锁或免费试用版，此函数可以无需调用。
	/// 如果用户有HASP加密锁或是免费试用版,在其他函数之前调用此函数，否则其他函数调用直接失败
	/// 调用此函数之前请确保系统安装了HASP加密狗驱动，以及将PtDMEncode.dll位于Windows内核dll目录下
	/// Windows: c:\windows\system32; ME/98: c:\windows\system; NT/2000/XP: c:\winnt\system32
	/// </summary>
	[DllImport("PtDMEncode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern void PtDMEncodeRegister(string KeyStr);

    /// <summary>
    /// 初始化编码函数，在编码前调用此函数初始化编码结构
    /// </summary>
    [DllImport("PtDMEncode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern void PtDMEncodeInit(ref PTDMENCODE pEncode);

    /// <summary>
    /// DataMatrix编码函数，编码成功返回图像句柄
    /// </summary>
    [DllImport("PtDMEncode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern int PtDMEncode(ref PTDMENCODE pEncode, ref PTIMAGE pImage);

	/// <summary>
	/// DataMatrix编码函数，编码到图像
	/// </summary>
	[DllImport("PtDMEncode.dll",CallingConvention = CallingConvention.StdCall, CharSet=CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	public static extern int PtDMEncodeToImage(ref PTDMENCODE pEncode, ref PTIMAGE pDstImage,  int StartX, int StartY);
	#endregion

    private void EncodeForm_Load(object sender, System.EventArgs e)
    {
        // Registration runs once, before any encode call; per the doc comments, a key-locked or
        // trial library fails every other call without it.
        PtPDF417EncodeRegister("<PDF417_REGISTER_KEY>");
        PtQREncodeRegister("12345678901234567890");
        PtDMEncodeRegister("12345678901234567890");
        // Called once here; each button click reuses m_image and frees its buffer with PtFreeImage
        // after saving.
        PtInitImage(ref m_image);
    }

	/// <summary>
	/// Encodes the text box contents as PDF417, saves the symbol to tempPDF417.bmp and shows it; a
	/// failed encode leaves the previous picture in place, a failed save leaves the box blank.
	/// </summary>
	private unsafe void EncodePDF417Btn_Click(object sender, System.EventArgs e)
	{
		// Resets the reused struct to the library defaults on every click; pData and nDataLength
		// are filled in afterwards, so they must stay below this call.
		PtPDF417EncodeInit(ref m_PDF417Encode);

		int result;

		// 输入数据是ANSI字符
		string DataStr = StrTextBox.Text;
		byte[] ba = new byte[DataStr.Length];
        // Each char is cast to byte, keeping only its low 8 bits, so one char gives one byte and
        // the length passed on equals DataStr.Length; "Hello World!" gives 12 bytes.
        for (int i = 0; i < DataStr.Length; ++i)
            ba[i] = (byte)(DataStr[i]);

        m_PDF417Encode.nDataLength = DataStr.Length;
        // Pins ba so the garbage collector cannot move it while the native encoder reads through
        // pData; the pointer is not valid after this block. An empty ba gives a null pointer, and the
        // encoder refuses the empty data with an error.
        fixed (byte* array = ba)
        {
            m_PDF417Encode.pData = array;
            result = PtPDF417Encode(ref m_PDF417Encode, ref m_image);
        }

        // Success is exactly 1, while failure is 0 and the specific errors are nonzero (0x200 and
        // up), so a plain nonzero test would accept errors.
        if (result != PT_PDF417ENCODE_SUCCESS)
		{
			MessageBox.Show("Encode error!");
			return;
		}

		// m_BlankImg is never assigned, so it stays null, and this test is false only before the
		// first barcode is shown; that keeps the first click from disposing a null m_BarcodeImg.
		if (BarPicBox.Image != m_BlankImg) //判断是否是空白图像
		{
			// Detach the image before disposing it, so the picture box never paints a disposed
			// bitmap.
			BarPicBox.Image = m_BlankImg;  //将条码图像设置为空白
			// A Bitmap loaded from a file keeps that file locked until it is disposed; releasing
			// it here, before PtSaveImage, lets a repeat click overwrite the same temp file.
			m_BarcodeImg.Dispose();        //释放条码图像
		}
		
		// Relative path, so the file lands in the process's current directory and is reused on
		// every PDF417 click.
		result = PtSaveImage("tempPDF417.bmp", ref m_image);
		if (result != PT_IMAGERW_SUCCESS)
		{
			MessageBox.Show("Save file error");
			// m_image holds a native buffer filled by the encoder; once an encode has succeeded it
			// is freed on both the failure and the success path.
			PtFreeImage(ref m_image);    //释放DIB
			return;
		}

		// This bitmap stays tied to tempPDF417.bmp until the next successful encode disposes it.
		m_BarcodeImg   = new Bitmap("tempPDF417.bmp");  //产生条码图像
		BarPicBox.Image = m_BarcodeImg;                 //在PictureBox中显示出来
		
		// The displayed bitmap is read from the file, not from this buffer, so the buffer can be
		// freed once the picture is loaded.
		PtFreeImage(ref m_image);    //释放DIB
	}
	
	/// <summary>
	/// Same steps and ordering rules as the PDF417 handler, with the QR library and its own temp
	/// file.
	/// </summary>
	private unsafe void EncodeQRBtn_Click(object sender, System.EventArgs e)
	{
		PtQREncodeInit(ref m_QREncode);

		int result;

		// 输入数据是ANSI字符
		string DataStr = StrTextBox.Text;
		byte[] ba = new byte[DataStr.Length];
        for (int i = 0; i < DataStr.Length; ++i)
            ba[i] = (byte)(DataStr[i]);

        m_QREncode.nDataLength = DataStr.Length;
        fixed (byte* array = ba)
        {
            m_QREncode.pData = array;
            result = PtQREncode(ref m_QREncode, ref m_image);
        }

        if (result != PT_QRENCODE_SUCCESS)
		{
			MessageBox.Show("Encode error!");
			return;
		}

		if (BarPicBox.Image != m_BlankImg) //判断是否是空白图像
		{
			BarPicBox.Image = m_BlankImg;  //将条码图像设置为空白
			m_BarcodeImg.Dispose();        //释放条码图像
		}
		
		result = PtSaveImage("tempQRCode.bmp", ref m_image);
		if (result != PT_IMAGERW_SUCCESS)
		{
			MessageBox.Show("Save file error");
			PtFreeImage(ref m_image);    //释放DIB
			return;
		}

		m_BarcodeImg   = new Bitmap("tempQRCode.bmp");  //产生条码图像
		BarPicBox.Image = m_BarcodeImg;                 //在PictureBox中显示出来
		
		PtFreeImage(ref m_image);    //释放DIB
	}
	
	/// <summary>
	/// Same steps and ordering rules as the PDF417 handler, with the DataMatrix library and its own
	/// temp file.
	/// </summary>
	private unsafe void EncodeDataMatrixBtn_Click(object sender, System.EventArgs e)
	{
		PtDMEncodeInit(ref m_DMEncode);

		int result;

		// 输入数据是ANSI字符
		string DataStr = StrTextBox.Text;
		byte[] ba = new byte[DataStr.Length];
        for (int i = 0; i < DataStr.Length; ++i)
            ba[i] = (byte)(DataStr[i]);

        m_DMEncode.nDataLength = DataStr.Length;
        fixed (byte* array = ba)
        {
            m_DMEncode.pData = array;
            result = PtDMEncode(ref m_DMEncode, ref m_image);
        }

        if (result != PT_DMENCODE_SUCCESS)
		{
			MessageBox.Show("Encode error!");
			return;
		}

		if (BarPicBox.Image != m_BlankImg) //判断是否是空白图像
		{
			BarPicBox.Image = m_BlankImg;  //将条码图像设置为空白
			m_BarcodeImg.Dispose();        //释放条码图像
		}
		
		result = PtSaveImage("tempDMCode.bmp", ref m_image);
		if (result != PT_IMAGERW_SUCCESS)
		{
			MessageBox.Show("Save file error");
			PtFreeImage(ref m_image);    //释放DIB
			return;
		}

		m_BarcodeImg   = new Bitmap("tempDMCode.bmp");  //产生条码图像
		BarPicBox.Image = m_BarcodeImg;                 //在PictureBox中显示出来
		
		PtFreeImage(ref m_image);    //释放DIB
	}
} //End of class EncodeForm
