// Windows' handles and structs as Windows declares them, in their natural 64-bit layout; the
// stand-ins in stubs/windows.h declare the same.

internal struct HWND__ { public int unused; }

/// <summary>
/// An opaque handle used only as a pointer; the int field just gives it a size.
/// </summary>
internal struct HDC__ { public int unused; }

internal struct HGLRC__ { public int unused; }

internal struct HMENU__ { public int unused; }

internal struct HINSTANCE__ { public int unused; }

internal struct HICON__ { public int unused; }

internal struct HBRUSH__ { public int unused; }

/// <summary>
/// GetClientRect leaves left and top at 0, so right and bottom are the client width and height.
/// </summary>
internal struct tagRECT
{
	public int left;
	public int top;
	public int right;
	public int bottom;
}

internal struct tagPOINT
{
	public int x;
	public int y;
}

/// <summary>
/// wParam and lParam are typed as WndProc takes them; WM_QUIT's wParam becomes the exit code.
/// </summary>
internal unsafe struct tagMSG
{
	public HWND__* hwnd;
	public uint message;
	public uint wParam;
	public int lParam;
	public uint time;
	public tagPOINT pt;
}

/// <summary>
/// lpfnWndProc's parameter types must match WndProc's exactly, since Windows calls through this
/// pointer; unset fields stay zero from CreateGLWindow's memset.
/// </summary>
internal unsafe struct tagWNDCLASSA
{
	public uint style;
	public delegate* unmanaged<HWND__*, uint, uint, int, int> lpfnWndProc;
	public int cbClsExtra;
	public int cbWndExtra;
	public HINSTANCE__* hInstance;
	public HICON__* hIcon;
	public HICON__* hCursor;
	public HBRUSH__* hbrBackground;
	public sbyte* lpszMenuName;
	public sbyte* lpszClassName;
}

/// <summary>
/// Passed by pointer to ChoosePixelFormat and SetPixelFormat, so field order and widths must stay
/// as declared.
/// </summary>
internal struct tagPIXELFORMATDESCRIPTOR
{
	public ushort nSize;
	public ushort nVersion;
	public uint dwFlags;
	public byte iPixelType;
	public byte cColorBits;
	public byte cRedBits;
	public byte cRedShift;
	public byte cGreenBits;
	public byte cGreenShift;
	public byte cBlueBits;
	public byte cBlueShift;
	public byte cAlphaBits;
	public byte cAlphaShift;
	public byte cAccumBits;
	public byte cAccumRedBits;
	public byte cAccumGreenBits;
	public byte cAccumBlueBits;
	public byte cAccumAlphaBits;
	public byte cDepthBits;
	public byte cStencilBits;
	public byte cAuxBuffers;
	public byte iLayerType;
	public byte bReserved;
	public uint dwLayerMask;
	public uint dwVisibleMask;
	public uint dwDamageMask;
}

/// <summary>
/// dmSize tells ChangeDisplaySettingsA how much to read; the fixed 32-byte arrays keep the later
/// offsets in place.
/// </summary>
internal unsafe struct _devicemodeA
{
	public fixed byte dmDeviceName[32];
	public ushort dmSpecVersion;
	public ushort dmDriverVersion;
	public ushort dmSize;
	public ushort dmDriverExtra;
	public uint dmFields;
	public short dmOrientation;
	public short dmPaperSize;
	public short dmPaperLength;
	public short dmPaperWidth;
	public short dmScale;
	public short dmCopies;
	public short dmDefaultSource;
	public short dmPrintQuality;
	public short dmColor;
	public short dmDuplex;
	public short dmYResolution;
	public short dmTTOption;
	public short dmCollate;
	public fixed byte dmFormName[32];
	public ushort dmLogPixels;
	public uint dmBitsPerPel;
	public uint dmPelsWidth;
	public uint dmPelsHeight;
	public uint dmDisplayFlags;
	public uint dmDisplayFrequency;
	public uint dmICMMethod;
	public uint dmICMIntent;
	public uint dmMediaType;
	public uint dmDitherType;
	public uint dmReserved1;
	public uint dmReserved2;
	public uint dmPanningWidth;
	public uint dmPanningHeight;
}

/// <summary>
/// sizeX by sizeY RGB bytes; LoadGLTextures frees data and then the record.
/// </summary>
internal unsafe struct _AUX_RGBImageRec
{
	public int sizeX;
	public int sizeY;
	public byte* data;
}
