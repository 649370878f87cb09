/* Windows' structs as Windows declares them, the same as src/Windows.cs, and the window state that
   the user32 stand-in holds for itself, gdi32 and opengl32. */
#ifndef STUBS_WINDOWS_H
#define STUBS_WINDOWS_H

#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef struct window *HWND;
typedef struct window *HDC;
typedef int (*WNDPROC)(HWND, unsigned, unsigned, int);

typedef struct tagRECT { int left, top, right, bottom; } RECT;

typedef struct tagPOINT { int x, y; } POINT;

typedef struct tagMSG {
	HWND hwnd;
	unsigned message;
	unsigned wParam;
	int lParam;
	unsigned time;
	POINT pt;
} MSG;

typedef struct tagWNDCLASSA {
	unsigned style;
	WNDPROC lpfnWndProc;
	int cbClsExtra;
	int cbWndExtra;
	void *hInstance;
	void *hIcon;
	void *hCursor;
	void *hbrBackground;
	const char *lpszMenuName;
	const char *lpszClassName;
} WNDCLASSA;

typedef struct tagPIXELFORMATDESCRIPTOR {
	unsigned short nSize, nVersion;
	unsigned dwFlags;
	unsigned char iPixelType, cColorBits, cRedBits, cRedShift, cGreenBits, cGreenShift, cBlueBits,
		cBlueShift, cAlphaBits, cAlphaShift, cAccumBits, cAccumRedBits, cAccumGreenBits,
		cAccumBlueBits, cAccumAlphaBits, cDepthBits, cStencilBits, cAuxBuffers, iLayerType, bReserved;
	unsigned dwLayerMask, dwVisibleMask, dwDamageMask;
} PIXELFORMATDESCRIPTOR;

typedef struct _devicemodeA {
	unsigned char dmDeviceName[32];
	unsigned short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
	unsigned dmFields;
	short dmOrientation, dmPaperSize, dmPaperLength, dmPaperWidth, dmScale, dmCopies,
		dmDefaultSource, dmPrintQuality, dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
	unsigned char dmFormName[32];
	unsigned short dmLogPixels;
	unsigned dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency,
		dmICMMethod, dmICMIntent, dmMediaType, dmDitherType, dmReserved1, dmReserved2,
		dmPanningWidth, dmPanningHeight;
} DEVMODEA;

typedef struct _AUX_RGBImageRec {
	int sizeX, sizeY;
	unsigned char *data;
} AUX_RGBImageRec;

/* A window: its X window with the GLX visual it was made with, its procedure and client size.
   A window's device context is the window itself. */
struct window {
	Window xwin;
	XVisualInfo *visual;
	WNDPROC proc;
	int width, height;
};

/* The X display the windows live on, held by libuser32.so. */
extern Display *display;

#endif
