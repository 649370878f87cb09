/*
 * Declares native entry points for Win32 windowing, OpenGL, GLU and the C and C++ runtimes. It
 * also implements in managed code small string, locale, stream-buffer, ctype and codecvt routines
 * that read and write native objects through fixed byte offsets. These routines store every
 * pointer as a 32-bit int, so the layouts hold only in a 32-bit process. The string routines share
 * one layout: the size is at +20, the capacity at +24, and +4 holds either an inline buffer or a
 * heap pointer, chosen by capacity. GL setup and resize, plus the allocation of vertex,
 * texture-coordinate, normal and face buffers into static fields, make up the rest.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module
{
	/// <summary>
	/// PreserveSig hands each native return value back as the method's result instead of turning it
	/// into an exception. SuppressUnmanagedCodeSecurity skips the security stack walk on each call.
	/// ExactSpelling makes the loader look up only the exact name given, which is why the
	/// A-suffixed Win32 names are written out. Every import below carries all three.
	/// </summary>
	[PreserveSig]
	[DllImport("glu32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern void glLoadIdentity();

	[PreserveSig]
	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glMatrixMode(uint mode);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern void glShadeModel(uint model);

	[PreserveSig]
	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glDepthFunc(uint func);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern void glClearDepth(double depth);

	[PreserveSig]
	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glClearColor(float red, float green, float blue, float alpha);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern void glEnable(uint cap);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern void glViewport(int x, int y, int width, int height);

	/// <summary>
	/// wParam and lParam are declared as 32-bit types, matching the int-sized pointers used
	/// throughout.
	/// </summary>
	[PreserveSig]
	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int DefWindowProcA(HWND__* hWnd, uint Msg, uint wParam, int lParam);

	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern int ReleaseDC(HWND__* hWnd, HDC__* hDC);

	[PreserveSig]
	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int wglDeleteContext(HGLRC__* @unnamed000);

	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern int ChangeDisplaySettingsA(_devicemodeA* lpDevMode, uint dwFlags);

	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern int GetClientRect(HWND__* hWnd, tagRECT* lpRect);

	[PreserveSig]
	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int wglMakeCurrent(HDC__* hDC, HGLRC__* @unnamed001);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern HGLRC__* wglCreateContext(HDC__* @unnamed000);

	[PreserveSig]
	[DllImport("gdi32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int SetPixelFormat(HDC__* hDC, int pixelFormat, tagPIXELFORMATDESCRIPTOR* ppfd);

	[PreserveSig]
	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void PostQuitMessage(int nExitCode);

	[PreserveSig]
	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int MessageBoxA(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType);

	[PreserveSig]
	[DllImport("gdi32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int ChoosePixelFormat(HDC__* hDC, tagPIXELFORMATDESCRIPTOR* ppfd);

	[PreserveSig]
	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern HDC__* GetDC(HWND__* hWnd);

	[PreserveSig]
	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int SendMessageA(HWND__* hWnd, uint Msg, uint wParam, int lParam);

	[PreserveSig]
	[DllImport("gdi32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int SwapBuffers(HDC__* @unnamed000);

	[PreserveSig]
	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int DispatchMessageA(tagMSG* lpMsg);

	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	public unsafe static extern int TranslateMessage(tagMSG* lpMsg);

	[PreserveSig]
	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int GetMessageA(tagMSG* lpMsg, HWND__* hWnd, uint wMsgFilterMin, uint wMsgFilterMax);

	[PreserveSig]
	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int PeekMessageA(tagMSG* lpMsg, HWND__* hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);

	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern HWND__* SetFocus(HWND__* hWnd);

	[PreserveSig]
	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int UpdateWindow(HWND__* hWnd);

	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern int ShowWindow(HWND__* hWnd, int nCmdShow);

	/// <summary>
	/// memset is imported from msvcrt, while memcpy and memmove come from msvcr70. All three use
	/// cdecl, where the caller removes the arguments.
	/// </summary>
	[DllImport("msvcrt", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern void* memset(void* _Dst, int _Val, uint _Size);

	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern HWND__* CreateWindowExA(uint dwExStyle, sbyte* lpClassName, sbyte* lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, HWND__* hWndParent, HMENU__* hMenu, HINSTANCE__* hInstance, void* lpParam);

	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern ushort RegisterClassA(tagWNDCLASSA* lpWndClass);

	[PreserveSig]
	[DllImport("user32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern HICON__* LoadCursorA(HINSTANCE__* hInstance, sbyte* lpCursorName);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern void glTexImage2D(uint target, int level, int internalformat, int width, int height, int border, uint format, uint type, void* pixels);

	[PreserveSig]
	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glTexParameteri(uint target, uint pname, int param);

	[PreserveSig]
	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glBindTexture(uint target, uint texture);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern void glGenTextures(int n, uint* textures);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[DllImport("GLAux", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	public unsafe static extern _AUX_RGBImageRec* auxDIBImageLoadA(sbyte* @unnamed000);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void LockitDestroy(std._Lockit* @this);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std._Lockit* LockitConstruct(std._Lockit* @this, int _Kind);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ExceptionDestroy(exception* @this);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern void delete(void* _Ptr);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern void DeleteArray(void* _Ptr);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void _CxxThrowException(void* @unnamed000, _s__ThrowInfo* @unnamed001);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern exception* ExceptionCopyConstruct(exception* @this, exception* _Right);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* NewArray(uint _Size);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern uint strlen(sbyte* _String);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern double atof(sbyte* _String);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int atoi(sbyte* _Str);

	[PreserveSig]
	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glTexCoord2f(float s, float t);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern void glEnd();

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern void glVertex3f(float x, float y, float z);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern void glColor3f(float red, float green, float blue);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glBegin(uint mode);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern void glRotatef(float angle, float x, float y, float z);

	[PreserveSig]
	[DllImport("glu32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void gluLookAt(double eyeX, double eyeY, double eyeZ, double centerX, double centerY, double centerZ, double upX, double upY, double upZ);

	[DllImport("opengl32", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern void glClear(uint mask);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void IosBaseDestroy(std.ios_base* @this);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void MutexDestroy(std._Mutex* @this);

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern void* memcpy(void* _Dst, void* _Src, uint _Size);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern uint fwrite(void* _DstBuf, uint _ElementSize, uint _Count, _iobuf* _File);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int fputc(int _Ch, _iobuf* _File);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern int ungetc(int _Ch, _iobuf* _File);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern int fgetc(_iobuf* _File);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int fgetpos(_iobuf* _File, long* _Pos);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int fseek(_iobuf* _File, int _Offset, int _Origin);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern int fsetpos(_iobuf* _File, long* _Pos);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int setvbuf(_iobuf* _File, sbyte* _Buf, int _Mode, uint _Size);

	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern int fflush(_iobuf* _File);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void StringLengthError(std._String_base* @this);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void StringRangeError(std._String_base* @this);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* memmove(void* _Dst, void* _Src, uint _Size);

	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void IosBaseClear(std.ios_base* @this, int _Newstate, bool _Re_raise);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void __CxxUnregisterExceptionObject(void* _Object, int __unnamed001);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __CxxRegisterExceptionObject(void* _Object, void* _ThrowInfo);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern int __CxxDetectRethrow(void* arg);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __CxxExceptionFilter(void* _Object, void* _Type, int _Adjectives, void* _Copy);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void MutexLock(std._Mutex* @this);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.locale* LocaleConstruct(std.locale* @this);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern _iobuf* OpenFile(sbyte* _Filename, int _Mode);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern int fclose(_iobuf* _File);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* @new(uint _Size, std._DebugHeapTag_t* @unnamed001, sbyte* @unnamed002, int @unnamed003);

	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern void delete(void* _Ptr, std._DebugHeapTag_t* @unnamed001, sbyte* @unnamed002, int @unnamed003);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void IosBaseAddStd(std.ios_base* @this);

	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern void IosBaseInit(std.ios_base* @this);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std._Mutex* MutexConstruct(std._Mutex* @this);

	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void MutexUnlock(std._Mutex* @this);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* NewArray(uint _Size, std._DebugHeapTag_t* @unnamed001, sbyte* @unnamed002, int @unnamed003);

	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void free(void* _Block);

	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern void FacetDestroy(std.locale.facet* @this);

	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern bad_cast* BadCastConstruct(bad_cast* @this, sbyte* __unnamed001);

	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern std.locale.facet* LocaleGetFacet(std.locale* @this, uint __unnamed001);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void LocinfoDestroy(std._Locinfo* @this);

	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public unsafe static extern std._Locinfo* LocinfoConstruct(std._Locinfo* @this, sbyte* _Locstr);

	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern _Ctypevec _Getctype();

	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern int _Tolower(int _Ch, _Ctypevec* _Ctype);

	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern int _Toupper(int _Ch, _Ctypevec* _Ctype);

	[PreserveSig]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void LocimpAddFacet(std.locale._Locimp* @this, std.locale.facet* _Facet, uint _Id);

	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.ThisCall)]
	public unsafe static extern std.locale._Locimp* LocimpCopyConstruct(std.locale._Locimp* _Left, std.locale._Locimp* _Right);

	[PreserveSig]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* @new(uint _Size);

	[DllImport("msvcp60", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[PreserveSig]
	public static extern _Cvtvec _Getcvt();

	[PreserveSig]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcr70", ExactSpelling = true, CallingConvention = CallingConvention.Winapi)]
	public static extern uint _WinMainCRTStartup();

	/// <summary>
	/// Call this with a current GL context; it sets the fixed render state once and leaves the
	/// model-view matrix selected.
	/// </summary>
	public static void InitGL(int Width, int Height)
	{
		// 3553 is GL_TEXTURE_2D, so the bound 2D texture is applied to drawn primitives.
		glEnable(3553u);
		glClearColor(0.3f, 0.6f, 0.9f, 0f);
		// The depth buffer clears to 1.0, the far end. GL_LESS (513) keeps a fragment only when it
		// is nearer than the stored depth, and GL_DEPTH_TEST (2929) switches that test on.
		glClearDepth(1.0);
		glDepthFunc(513u);
		glEnable(2929u);
		// 7425 is GL_SMOOTH, so vertex colours are interpolated across each primitive.
		glShadeModel(7425u);
		// 5889 selects the projection matrix. It is reset first because gluPerspective multiplies
		// onto the current matrix instead of replacing it.
		glMatrixMode(5889u);
		glLoadIdentity();
		// The view is a 45-degree vertical field of view with near plane 0.1 and far plane 500.
		// For 800 by 600 the aspect is 1.333. Height must be non-zero here, because unlike
		// ReSizeGLScene this method does not clamp it.
		gluPerspective(45.0, (float)Width / (float)Height, 0.1f, 500.0);
		// 5888 returns to the model-view matrix, so later glLoadIdentity, gluLookAt and glRotatef
		// calls move the scene rather than the projection.
		glMatrixMode(5888u);
	}

	public static void ReSizeGLScene(int Width, int Height)
	{
		// A zero height would divide by zero in the aspect ratio. Clamping it to 1 turns a width
		// of 800 and height of 0 into an aspect of 800.
		if (Height == 0)
		{
			Height = 1;
		}
		glViewport(0, 0, Width, Height);
		// The projection is rebuilt from identity on every resize, in the same order as InitGL, so
		// resizes never stack perspectives.
		glMatrixMode(5889u);
		glLoadIdentity();
		gluPerspective(45.0, (float)Width / (float)Height, 0.1f, 500.0);
		glMatrixMode(5888u);
	}

	/// <summary>
	/// Copies a single byte; the three-argument overload below fills a range.
	/// </summary>
	public unsafe static void CharAssign(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	/// <summary>
	/// _First must point at a NUL-terminated string, and the count stops before the terminator.
	/// </summary>
	public unsafe static uint CharLength(sbyte* _First)
	{
		return strlen(_First);
	}

	/// <summary>
	/// memcpy requires the two ranges not to overlap. CharMove is the one to use when they can, as
	/// in the erase routines.
	/// </summary>
	public unsafe static sbyte* CharCopy(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		return (sbyte*)memcpy(_First1, _First2, _Count);
	}

	public unsafe static sbyte* CharMove(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		return (sbyte*)memmove(_First1, _First2, _Count);
	}

	/// <summary>
	/// The argument order differs from memset: the count comes before the byte here. memset
	/// receives the byte as an int and uses only its low byte.
	/// </summary>
	public unsafe static sbyte* CharAssign(sbyte* _First, uint _Count, sbyte _Ch)
	{
		return (sbyte*)memset(_First, _Ch, _Count);
	}

	/// <summary>
	/// Keeps only the low byte, so a meta value of 300 becomes 44 and -1 stays -1.
	/// </summary>
	public unsafe static sbyte CharFromInt(int* _Meta)
	{
		return (sbyte)(*_Meta);
	}

	/// <summary>
	/// Going through byte yields 0 to 255. A character 0xFF therefore gives 255 and is never
	/// mistaken for Eof's -1.
	/// </summary>
	public unsafe static int CharToInt(sbyte* _Ch)
	{
		return (byte)(*_Ch);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool IntEquals(int* _Left, int* _Right)
	{
		return *_Left == *_Right;
	}

	/// <summary>
	/// -1 is the value fgetc, fputc and ungetc report at end of file or on failure, the same value
	/// the File helpers compare against.
	/// </summary>
	public static int Eof()
	{
		return -1;
	}

	public unsafe static int NotEof(int* _Meta)
	{
		// A meta value other than Eof is returned unchanged. For Eof the expression Eof() == 0 ? 1
		// : 0 evaluates to 0, since Eof is -1, and 0 is a value distinct from Eof.
		if (*_Meta != Eof())
		{
			return *_Meta;
		}
		return Eof() == 0 ? 1 : 0;
	}

	/// <summary>
	/// char_traits carries no data, so a copy does nothing and just returns self.
	/// </summary>
	public unsafe static std.char_traits* CharTraitsCopyConstruct(std.char_traits* self, std.char_traits* other)
	{
		return self;
	}

	/// <summary>
	/// The message string sits 12 bytes into the error object. The returned pointer belongs to that
	/// string and is valid only while the object lives.
	/// </summary>
	public unsafe static sbyte* RuntimeErrorWhat(std.runtime_error* self)
	{
		return StringCStr((std.basic_string*)((nint)self + 12));
	}

	/// <summary>
	/// Copy construction reuses TimevecAssign, so the source loses its value too.
	/// </summary>
	public unsafe static std._Timevec* TimevecCopyConstruct(std._Timevec* self, std._Timevec* _Right)
	{
		TimevecAssign(self, _Right);
		return self;
	}

	/// <summary>
	/// Moves the single pointer-sized field and zeroes it in _Right, so only one _Timevec holds the
	/// pointer at a time.
	/// </summary>
	public unsafe static std._Timevec* TimevecAssign(std._Timevec* self, std._Timevec* _Right)
	{
		*(int*)self = *(int*)_Right;
		*(int*)_Right = 0;
		return self;
	}

	/// <summary>
	/// Each overload passes the same address, reinterpreted as _DebugHeapBasicString, to the
	/// matching DebugStringConstruct overload.
	/// </summary>
	public unsafe static std._DebugHeapString* DebugHeapStringConstruct(std._DebugHeapString* self)
	{
		DebugStringConstruct((std._DebugHeapBasicString*)self);
		return self;
	}

	public unsafe static std._DebugHeapString* DebugHeapStringConstruct(std._DebugHeapString* self, std._DebugHeapString* _Right)
	{
		DebugStringConstruct((std._DebugHeapBasicString*)self, (std._DebugHeapBasicString*)_Right);
		return self;
	}

	public unsafe static std._DebugHeapString* DebugHeapStringConstruct(std._DebugHeapString* self, sbyte* _Ptr)
	{
		DebugStringConstruct((std._DebugHeapBasicString*)self, _Ptr);
		return self;
	}

	/// <summary>
	/// Stores the id in the object's first int, with _Val reinterpreted as signed.
	/// </summary>
	public unsafe static std.locale.id* LocaleIdConstruct(std.locale.id* self, uint _Val)
	{
		*(int*)self = (int)_Val;
		return self;
	}

	/// <summary>
	/// Shares the _Locimp pointer held in the first int and adds a reference through LocimpIncref; each copy
	/// needs a matching LocaleDestroy.
	/// </summary>
	public unsafe static std.locale* LocaleConstruct(std.locale* self, std.locale* _Right)
	{
		*(int*)self = *(int*)_Right;
		LocimpIncref((std.locale._Locimp*)(*(int*)self));
		return self;
	}

	/// <summary>
	/// A null _Locimp pointer is skipped; otherwise the reference dropped by LocimpDecref is passed to
	/// DebugHeapDelete, which ignores null.
	/// </summary>
	public unsafe static void LocaleDestroy(std.locale* self)
	{
		if (*(int*)self != 0)
		{
			DebugHeapDelete(LocimpDecref((std.locale._Locimp*)(*(int*)self)));
		}
	}

	public unsafe static std.locale* LocaleAssign(std.locale* self, std.locale* _Right)
	{
		// Comparing the impl pointers first matters. When both locales share one impl whose count
		// is 1, dropping self's reference first could release it before the increment below runs.
		if (*(int*)self != *(int*)_Right)
		{
			DebugHeapDelete(LocimpDecref((std.locale._Locimp*)(*(int*)self)));
			*(int*)self = *(int*)_Right;
			LocimpIncref((std.locale._Locimp*)(*(int*)self));
		}
		return self;
	}

	/// <summary>
	/// The three codecvt_base queries describe a no-conversion single-byte encoding: always_noconv
	/// is true, each character takes at most 1 byte, and the fixed width is 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool AlwaysNoConversion(std.codecvt_base* self)
	{
		return true;
	}

	public unsafe static int MaxLength(std.codecvt_base* self)
	{
		return 1;
	}

	public unsafe static int CodecvtEncoding(std.codecvt_base* self)
	{
		return 1;
	}

	/// <summary>
	/// The sign of the int at +20 records how the table at +16 was allocated. A positive value
	/// means it is released with free, a negative value means DeleteArray, and zero means nothing
	/// is owned.
	/// </summary>
	public unsafe static void CtypeTidy(std.ctype* self)
	{
		if (0 < *(int*)((nint)self + 20))
		{
			free((void*)(*(int*)((nint)self + 16)));
		}
		else if (*(int*)((nint)self + 20) < 0)
		{
			DeleteArray((void*)(*(int*)((nint)self + 16)));
		}
	}

	/// <summary>
	/// The _Ctypevec used for conversion sits at +8. The byte cast passes 0 to 255, so characters
	/// above 127 are not sign-extended into negative ints.
	/// </summary>
	public unsafe static sbyte CtypeToLower(std.ctype* self, sbyte _Ch)
	{
		return (sbyte)_Tolower((byte)_Ch, (_Ctypevec*)((nint)self + 8));
	}

	/// <summary>
	/// Converts in place until _First reaches _Last and always returns _Last. An empty range
	/// changes nothing.
	/// </summary>
	public unsafe static sbyte* CtypeToLower(std.ctype* self, sbyte* _First, sbyte* _Last)
	{
		for (; _First != _Last; _First++)
		{
			*_First = (sbyte)_Tolower((byte)(*_First), (_Ctypevec*)((nint)self + 8));
		}
		return _First;
	}

	/// <summary>
	/// Works like CtypeToLower, using _Toupper with the same table at +8.
	/// </summary>
	public unsafe static sbyte CtypeToUpper(std.ctype* self, sbyte _Ch)
	{
		return (sbyte)_Toupper((byte)_Ch, (_Ctypevec*)((nint)self + 8));
	}

	public unsafe static sbyte* CtypeToUpper(std.ctype* self, sbyte* _First, sbyte* _Last)
	{
		for (; _First != _Last; _First++)
		{
			*_First = (sbyte)_Toupper((byte)(*_First), (_Ctypevec*)((nint)self + 8));
		}
		return _First;
	}

	/// <summary>
	/// Widen and narrow are identities for single-byte char. _Default is never read, because every
	/// byte narrows to itself.
	/// </summary>
	public unsafe static sbyte CtypeWiden(std.ctype* self, sbyte _Byte)
	{
		return _Byte;
	}

	/// <summary>
	/// Copies _Last - _First bytes and returns _Last as the end of the consumed input; a 5-byte
	/// range fills _Dest[0] to _Dest[4]. _Dest needs that much room and must not overlap the
	/// source.
	/// </summary>
	public unsafe static sbyte* CtypeWiden(std.ctype* self, sbyte* _First, sbyte* _Last, sbyte* _Dest)
	{
		memcpy(_Dest, _First, (uint)(_Last - _First));
		return _Last;
	}

	public unsafe static sbyte CtypeNarrow(std.ctype* self, sbyte _Ch, sbyte _Default)
	{
		return _Ch;
	}

	public unsafe static sbyte* CtypeNarrow(std.ctype* self, sbyte* _First, sbyte* _Last, sbyte _Default, sbyte* _Dest)
	{
		memcpy(_Dest, _First, (uint)(_Last - _First));
		return _Last;
	}

	/// <summary>
	/// The state word sits at +4. IosGood checks that it is zero, and IosFail tests bits 2 and 4
	/// (mask 6).
	/// </summary>
	public unsafe static int IosRdstate(std.ios_base* self)
	{
		return *(int*)((nint)self + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool IosGood(std.ios_base* self)
	{
		return IosRdstate(self) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool IosFail(std.ios_base* self)
	{
		return (IosRdstate(self) & 6) != 0;
	}

	public unsafe static int IosFlags(std.ios_base* self)
	{
		return *(int*)((nint)self + 12);
	}

	/// <summary>
	/// The ios_base holds a pointer to its locale at +32. LocaleConstruct copies it into result and
	/// adds a reference, so the caller must release result with LocaleDestroy.
	/// </summary>
	public unsafe static std.locale* IosGetLoc(std.ios_base* self, std.locale* result)
	{
		LocaleConstruct(result, (std.locale*)(*(int*)((nint)self + 32)));
		return result;
	}

	/// <summary>
	/// All sentry cleanup lives in its base part, so this only forwards.
	/// </summary>
	public unsafe static void SentryDestroy(std.basic_istream.sentry* self)
	{
		SentryBaseDestroy((std.basic_istream._Sentry_base*)self);
	}

	/// <summary>
	/// On end of file or a read error fgetc gives -1; *_Ch is then left untouched and false is
	/// returned. Otherwise the int is narrowed into the byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool FileGetChar(sbyte* _Ch, _iobuf* _File)
	{
		int ch = fgetc(_File);
		if (ch == -1)
		{
			return false;
		}
		*_Ch = (sbyte)ch;
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool FilePutChar(sbyte _Ch, _iobuf* _File)
	{
		return fputc(_Ch, _File) != -1;
	}

	/// <summary>
	/// Casting through byte keeps character 0xFF at 255. Passed as -1 it would equal EOF, which
	/// ungetc refuses to push back.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool FileUngetChar(sbyte* _Ch, _iobuf* _File)
	{
		return ungetc((byte)(*_Ch), _File) != -1;
	}

	/// <summary>
	/// Treats the vertex as packed 4-byte floats: index 0 is at byte 0 and index 2 at byte 8.
	/// Nothing checks index against the struct, so callers must keep it within range.
	/// </summary>
	public unsafe static float GetVertex(TVertex* vertex, int index)
	{
		return *(float*)((nint)vertex + index * 4);
	}

	public unsafe static void SetVertex(TVertex* vertex, int index, float value)
	{
		*(float*)((nint)vertex + index * 4) = value;
	}

	/// <summary>
	/// Texture coordinates use the same float-slot addressing, and SetNormal below writes normals
	/// the same way.
	/// </summary>
	public unsafe static float GetTextureCoord(TTexture* texture, int index)
	{
		return *(float*)((nint)texture + index * 4);
	}

	public unsafe static void SetTextureCoord(TTexture* texture, int index, float value)
	{
		*(float*)((nint)texture + index * 4) = value;
	}

	public unsafe static void SetNormal(TNormals* normal, int index, float value)
	{
		*(float*)((nint)normal + index * 4) = value;
	}

	/// <summary>
	/// Face entries are 4-byte ints, addressed like the float slots; index 3 covers bytes 12 to 15.
	/// </summary>
	public unsafe static int GetFace(Tfaces* face, int index)
	{
		return *(int*)((nint)face + index * 4);
	}

	public unsafe static void SetFace(Tfaces* face, int index, int value)
	{
		*(int*)((nint)face + index * 4) = value;
	}

	/// <summary>
	/// Each allocator replaces whatever pointer its static field held with a fresh NewArray block
	/// of a fixed byte count. The memory is not cleared, so entries must be written before they are
	/// read.
	/// </summary>
	public unsafe static void AllocateVertices()
	{
		VertexXYZ = (TVertex*)NewArray(98304u);
	}

	public unsafe static void AllocateTextureCoords()
	{
		TextureXYZ = (TTexture*)NewArray(98304u);
	}

	public unsafe static void AllocateNormals()
	{
		NormalXYZ = (TNormals*)NewArray(98304u);
	}

	/// <summary>
	/// The face buffer is 393216 bytes, four times the 98304 bytes given to each of the other three
	/// buffers.
	/// </summary>
	public unsafe static void AllocateFaces()
	{
		Faces = (Tfaces*)NewArray(393216u);
	}

	/// <summary>
	/// Destroys the stream part, then the basic_ios part, both addressed 104 bytes into self.
	/// StreamDestroy uses the same order with an 8-byte offset.
	/// </summary>
	public unsafe static void FileStreamDestroy(std.basic_ifstream* self)
	{
		IfstreamDestroy((std.basic_ifstream*)((nint)self + 104));
		IosDestroy((std.basic_ios*)((nint)self + 104));
	}

	/// <summary>
	/// Destruction is a tidy with _Built set: a heap buffer is freed and the string is left empty
	/// on its inline buffer.
	/// </summary>
	public unsafe static void StringDestroy(std.basic_string* self)
	{
		StringTidy(self, true);
	}

	/// <summary>
	/// The returned pointer moves when a capacity change shifts the text between the inline buffer
	/// and the heap, so it must not be kept across modifications.
	/// </summary>
	public unsafe static sbyte* StringCStr(std.basic_string* self)
	{
		return StringConstPtr(self);
	}

	public unsafe static uint StringSize(std.basic_string* self)
	{
		return (uint)(*(int*)((nint)self + 20));
	}

	public unsafe static void DebugStringDestroy(std._DebugHeapBasicString* self)
	{
		DebugStringTidy(self, true);
	}

	/// <summary>
	/// A zero _State leaves the stream alone. Other bits are ORed onto the current state, so this
	/// never clears a bit, and IosClear may add bit 4 on top.
	/// </summary>
	public unsafe static void IosSetState(std.basic_ios* self, int _State, [MarshalAs(UnmanagedType.U1)] bool _Except)
	{
		if (_State != 0)
		{
			IosClear(self, IosRdstate((std.ios_base*)self) | _State, _Except);
		}
	}

	/// <summary>
	/// +40 holds the stream buffer pointer that IosInit stores and IosClear checks.
	/// </summary>
	public unsafe static std.basic_streambuf* IosRdbuf(std.basic_ios* self)
	{
		return (std.basic_streambuf*)(*(int*)((nint)self + 40));
	}

	/// <summary>
	/// The sentry's success flag is the byte at +4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool SentryOk(std.basic_istream.sentry* self)
	{
		return *(byte*)((nint)self + 4) != 0;
	}

	/// <summary>
	/// These are the default virtuals for a buffer with no storage. Overflow, pbackfail and
	/// underflow report Eof, so every put or get through them fails, while showmanyc reports 0
	/// characters waiting.
	/// </summary>
	public unsafe static int StreambufOverflow(std.basic_streambuf* self, int _Meta)
	{
		return Eof();
	}

	public unsafe static int StreambufPbackfail(std.basic_streambuf* self, int _Meta)
	{
		return Eof();
	}

	public unsafe static int StreambufShowmanyc(std.basic_streambuf* self)
	{
		return 0;
	}

	public unsafe static int StreambufUnderflow(std.basic_streambuf* self)
	{
		return Eof();
	}

	/// <summary>
	/// Both seek defaults report failure by building a position from _BADOFF instead of moving.
	/// </summary>
	public unsafe static std.fpos* StreambufSeekoff(std.basic_streambuf* self, std.fpos* result, int _Off, int _Way, int _Mode)
	{
		FposConstruct(result, _BADOFF);
		return result;
	}

	public unsafe static std.fpos* StreambufSeekpos(std.basic_streambuf* self, std.fpos* result, std.fpos _Pos, int _Mode)
	{
		FposConstruct(result, _BADOFF);
		return result;
	}

	/// <summary>
	/// setbuf, sync and imbue do nothing by default; sync returns 0, which counts as success.
	/// </summary>
	public unsafe static std.basic_streambuf* StreambufSetbuf(std.basic_streambuf* self, sbyte* _Buffer, int _Count)
	{
		return self;
	}

	public unsafe static int StreambufSync(std.basic_streambuf* self)
	{
		return 0;
	}

	public unsafe static void StreambufImbue(std.basic_streambuf* self, std.locale* _Loc)
	{
	}

	/// <summary>
	/// The attached FILE pointer is read from +92, where FilebufInit stores it. With no file the
	/// result is null. When setvbuf returns 0 the result is self; any other return gives null.
	/// </summary>
	public unsafe static std.basic_streambuf* FilebufSetbuf(std.basic_filebuf* self, sbyte* _Buffer, int _Count)
	{
		std.basic_filebuf* result = null;
		_iobuf* file = (_iobuf*)(*(int*)((nint)self + 92));
		if (file != null)
		{
			// Only the pair of a null buffer and a zero count selects mode 4. Every other call,
			// including a null buffer with a non-zero count, selects mode 0.
			int mode = (_Buffer == null && _Count == 0) ? 4 : 0;
			if (setvbuf(file, _Buffer, mode, (uint)_Count) == 0)
			{
				result = self;
			}
		}
		return (std.basic_streambuf*)result;
	}

	public unsafe static void FilebufImbue(std.basic_filebuf* self, std.locale* _Loc)
	{
		// Passes the codecvt facet found in _Loc to FilebufInitCodecvt.
		FilebufInitCodecvt(self, UseCodecvtFacet(_Loc));
	}

	public unsafe static std._DebugHeapAllocator* DebugAllocatorConstruct(std._DebugHeapAllocator* self)
	{
		AllocatorConstruct((std.allocator*)self);
		return self;
	}

	public unsafe static std._DebugHeapAllocator* DebugAllocatorConstruct(std._DebugHeapAllocator* self, std._DebugHeapAllocator* other)
	{
		AllocatorConstruct((std.allocator*)self, (std.allocator*)other);
		return self;
	}

	public unsafe static void StreamDestroy(std.basic_istream* self)
	{
		IstreamDestroy((std.basic_istream*)((nint)self + 8));
		IosDestroy((std.basic_ios*)((nint)self + 8));
	}

	public unsafe static std.basic_string* StringAppend(std.basic_string* self, uint _Count, sbyte _Ch)
	{
		// The limit check uses unsigned arithmetic on StringNpos minus the current size. When
		// _Count reaches that gap, the length error is raised before any growth.
		if ((uint)((int)StringNpos - *(int*)((nint)self + 20)) <= _Count)
		{
			StringLengthError((std._String_base*)self);
		}
		// A zero count appends nothing and skips StringGrow entirely.
		if (0u < _Count)
		{
			uint newSize = (uint)(*(int*)((nint)self + 20)) + _Count;
			// StringGrow without trim keeps the existing text when it reallocates. The new
			// characters are filled in from the old size: size 5 with count 3 writes indices 5 to
			// 7 and sets the size to 8.
			if (StringGrow(self, newSize, false))
			{
				CharAssign((sbyte*)((nint)StringPtr(self) + *(int*)((nint)self + 20)), _Count, _Ch);
				StringSetLength(self, newSize);
			}
		}
		return self;
	}

	public unsafe static std.basic_string* StringAssign(std.basic_string* self, std.basic_string* _Right, uint _Roff, uint _Count)
	{
		// A _Roff equal to the size is allowed and gives an empty result; only an offset past the
		// end raises the range error.
		if (StringSize(_Right) < _Roff)
		{
			StringRangeError((std._String_base*)self);
		}
		// The copy length is the rest of _Right clipped to _Count, so uint.MaxValue means "to the
		// end". With size 10 and _Roff 3, a _Count of 4 gives 4 and a _Count of 20 gives 7.
		uint count = StringSize(_Right) - _Roff;
		if (_Count < count)
		{
			count = _Count;
		}
		// Self-assignment erases instead of copying. For size 10, _Roff 3 and count 4, erasing
		// from 7 to the end and then the first 3 leaves the old characters 3 to 6.
		if (self == _Right)
		{
			StringErase(self, _Roff + count, StringNpos);
			StringErase(self, 0u, _Roff);
		}
		else if (StringGrow(self, count, true))
		{
			// Growth with trim discards the old text, since it is about to be overwritten. For a
			// zero count StringGrow has already tidied the string to empty and returns false, so
			// nothing is copied.
			CharCopy(StringPtr(self), (sbyte*)((nint)StringConstPtr(_Right) + (int)_Roff), count);
			StringSetLength(self, count);
		}
		return self;
	}

	public unsafe static std._String_iterator* StringBegin(std.basic_string* self, std._String_iterator* result)
	{
		// Iterators are plain pointers into the current buffer, so any growth or tidy invalidates
		// them. The end iterator is the start plus the size at +20.
		IteratorConstruct(result, StringPtr(self));
		return result;
	}

	public unsafe static std._String_iterator* StringEnd(std.basic_string* self, std._String_iterator* result)
	{
		IteratorConstruct(result, (sbyte*)((nint)StringPtr(self) + *(int*)((nint)self + 20)));
		return result;
	}

	/// <summary>
	/// Capacity 15, the value Tidy sets, selects the inline buffer at +4. Any capacity of 16 or
	/// more means +4 holds a heap pointer instead.
	/// </summary>
	public unsafe static sbyte* StringConstPtr(std.basic_string* self)
	{
		if (16u <= (uint)(*(int*)((nint)self + 24)))
		{
			return (sbyte*)(*(int*)((nint)self + 4));
		}
		return (sbyte*)((nint)self + 4);
	}

	public unsafe static void StringTidy(std.basic_string* self, [MarshalAs(UnmanagedType.U1)] bool _Built)
	{
		// Only a built string with a heap capacity frees anything, and the freed size is capacity
		// + 1 to cover the terminator. With _Built false, only the fields are reset.
		if (_Built && 16u <= (uint)(*(int*)((nint)self + 24)))
		{
			AllocatorDeallocate((std.allocator*)self, StringPtr(self), (uint)(*(int*)((nint)self + 24) + 1));
		}
		*(int*)((nint)self + 24) = 15;
		StringSetLength(self, 0u);
	}

	public unsafe static std._String_val* StringValConstruct(std._String_val* self, std.allocator* _Al)
	{
		AllocatorConstruct((std.allocator*)self, _Al);
		return self;
	}

	/// <summary>
	/// allocator has no state, so both constructors return self unchanged.
	/// </summary>
	public unsafe static std.allocator* AllocatorConstruct(std.allocator* self)
	{
		return self;
	}

	public unsafe static std.allocator* AllocatorConstruct(std.allocator* self, std.allocator* other)
	{
		return self;
	}

	public unsafe static sbyte* IteratorPtr(std._String_iterator* self)
	{
		// The iterator's only field is the character pointer in its first int.
		return (sbyte*)(*(int*)self);
	}

	/// <summary>
	/// Debug-heap twin of StringAppend with the same layout and limit logic, using DebugStringNpos as its limit.
	/// </summary>
	public unsafe static std._DebugHeapBasicString* DebugStringAppend(std._DebugHeapBasicString* self, uint _Count, sbyte _Ch)
	{
		if ((uint)((int)DebugStringNpos - *(int*)((nint)self + 20)) <= _Count)
		{
			StringLengthError((std._String_base*)self);
		}
		if (0u < _Count)
		{
			uint newSize = (uint)(*(int*)((nint)self + 20)) + _Count;
			if (DebugStringGrow(self, newSize, false))
			{
				CharAssign((sbyte*)((nint)DebugStringPtr(self) + *(int*)((nint)self + 20)), _Count, _Ch);
				DebugStringSetLength(self, newSize);
			}
		}
		return self;
	}

	/// <summary>
	/// Mirrors StringAssign's substring form, including self-assignment by two erases, but uses the
	/// debug-heap helpers.
	/// </summary>
	public unsafe static std._DebugHeapBasicString* DebugStringAssign(std._DebugHeapBasicString* self, std._DebugHeapBasicString* _Right, uint _Roff, uint _Count)
	{
		if (DebugStringSize(_Right) < _Roff)
		{
			StringRangeError((std._String_base*)self);
		}
		uint count = DebugStringSize(_Right) - _Roff;
		if (_Count < count)
		{
			count = _Count;
		}
		if (self == _Right)
		{
			DebugStringErase(self, _Roff + count, DebugStringNpos);
			DebugStringErase(self, 0u, _Roff);
		}
		else if (DebugStringGrow(self, count, true))
		{
			CharCopy(DebugStringPtr(self), (sbyte*)((nint)DebugStringConstPtr(_Right) + (int)_Roff), count);
			DebugStringSetLength(self, count);
		}
		return self;
	}

	public unsafe static std._DebugHeapBasicString* DebugStringAssign(std._DebugHeapBasicString* self, sbyte* _Ptr)
	{
		// _Ptr must be NUL-terminated; its strlen length goes to the length-taking overload.
		return DebugStringAssign(self, _Ptr, CharLength(_Ptr));
	}

	/// <summary>
	/// Same clip-and-shift logic as StringErase, applied to the debug-heap layout.
	/// </summary>
	public unsafe static std._DebugHeapBasicString* DebugStringErase(std._DebugHeapBasicString* self, uint _Off, uint _Count)
	{
		if ((uint)(*(int*)((nint)self + 20)) < _Off)
		{
			StringRangeError((std._String_base*)self);
		}
		if ((uint)(*(int*)((nint)self + 20) - (int)_Off) < _Count)
		{
			_Count = (uint)(*(int*)((nint)self + 20)) - _Off;
		}
		if (0u < _Count)
		{
			CharMove((sbyte*)((nint)DebugStringPtr(self) + (int)_Off), (sbyte*)((nint)DebugStringPtr(self) + (int)_Off + (int)_Count), (uint)(*(int*)((nint)self + 20)) - _Off - _Count);
			uint newSize = (uint)(*(int*)((nint)self + 20)) - _Count;
			if (DebugStringGrow(self, newSize, false))
			{
				DebugStringSetLength(self, newSize);
			}
		}
		return self;
	}

	public unsafe static std._String_iterator* DebugStringBegin(std._DebugHeapBasicString* self, std._String_iterator* result)
	{
		IteratorConstruct(result, DebugStringPtr(self));
		return result;
	}

	public unsafe static std._String_iterator* DebugStringEnd(std._DebugHeapBasicString* self, std._String_iterator* result)
	{
		IteratorConstruct(result, (sbyte*)((nint)DebugStringPtr(self) + *(int*)((nint)self + 20)));
		return result;
	}

	public unsafe static uint DebugStringSize(std._DebugHeapBasicString* self)
	{
		return (uint)(*(int*)((nint)self + 20));
	}

	public unsafe static sbyte* DebugStringConstPtr(std._DebugHeapBasicString* self)
	{
		if (16u <= (uint)(*(int*)((nint)self + 24)))
		{
			return (sbyte*)(*(int*)((nint)self + 4));
		}
		return (sbyte*)((nint)self + 4);
	}

	/// <summary>
	/// Frees through DebugAllocatorDeallocate, which ends in free, whereas StringTidy's buffer goes
	/// through delete. The two string kinds must not exchange buffers.
	/// </summary>
	public unsafe static void DebugStringTidy(std._DebugHeapBasicString* self, [MarshalAs(UnmanagedType.U1)] bool _Built)
	{
		if (_Built && 16u <= (uint)(*(int*)((nint)self + 24)))
		{
			DebugAllocatorDeallocate((std._DebugHeapAllocator*)self, DebugStringPtr(self), (uint)(*(int*)((nint)self + 24) + 1));
		}
		*(int*)((nint)self + 24) = 15;
		DebugStringSetLength(self, 0u);
	}

	public unsafe static std._DebugHeapString_val* DebugStringValConstruct(std._DebugHeapString_val* self, std._DebugHeapAllocator* _Al)
	{
		DebugAllocatorConstruct((std._DebugHeapAllocator*)self, _Al);
		return self;
	}

	public unsafe static void IosClear(std.basic_ios* self, int _State, [MarshalAs(UnmanagedType.U1)] bool _Except)
	{
		// A stream with no buffer at +40 always gets bit 4 added, so clearing it to 0 leaves state
		// 4 rather than good. With a buffer, _State passes through unchanged.
		int state = *(int*)((nint)self + 40) == 0 ? (_State | 4) : _State;
		IosBaseClear((std.ios_base*)self, state, _Except);
	}

	/// <summary>
	/// Builds a position from an offset only, with the file position set to _Fpz and the state set
	/// to FposInitialState.
	/// </summary>
	public unsafe static std.fpos* FposConstruct(std.fpos* self, int _Off)
	{
		*(int*)self = _Off;
		*(long*)((nint)self + 8) = _Fpz;
		*(int*)((nint)self + 16) = FposInitialState;
		return self;
	}

	/// <summary>
	/// This form zeroes the offset and takes the state and file position as given, so FposOffset
	/// then equals the file position.
	/// </summary>
	public unsafe static std.fpos* FposConstruct(std.fpos* self, int _State, long _Fileposition)
	{
		*(int*)self = 0;
		*(long*)((nint)self + 8) = _Fileposition;
		*(int*)((nint)self + 16) = _State;
		return self;
	}

	public unsafe static int FposState(std.fpos* self)
	{
		return *(int*)((nint)self + 16);
	}

	public unsafe static long FposSeekpos(std.fpos* self)
	{
		return *(long*)((nint)self + 8);
	}

	public unsafe static int FposOffset(std.fpos* self)
	{
		// The offset is the stored int plus the file position truncated to int: offset 5 with file
		// position 100 gives 105.
		return *(int*)self + (int)(*(long*)((nint)self + 8));
	}

	public unsafe static void StreambufLock(std.basic_streambuf* self)
	{
		// The mutex sits at +4. Each StreambufLock must be paired with a StreambufUnlock on the
		// same object.
		MutexLock((std._Mutex*)((nint)self + 4));
	}

	/// <summary>
	/// Both directions consume nothing: _Mid1 and _Mid2 are set to the starts of their ranges. They
	/// return 3, noconv in codecvt_base's result order, which agrees with AlwaysNoConversion.
	/// </summary>
	public unsafe static int CodecvtIn(std.codecvt* self, int* _State, sbyte* _First1, sbyte* _Last1, sbyte** _Mid1, sbyte* _First2, sbyte* _Last2, sbyte** _Mid2)
	{
		*(int*)_Mid1 = (int)_First1;
		*(int*)_Mid2 = (int)_First2;
		return 3;
	}

	public unsafe static int CodecvtOut(std.codecvt* self, int* _State, sbyte* _First1, sbyte* _Last1, sbyte** _Mid1, sbyte* _First2, sbyte* _Last2, sbyte** _Mid2)
	{
		*(int*)_Mid1 = (int)_First1;
		*(int*)_Mid2 = (int)_First2;
		return 3;
	}

	/// <summary>
	/// A stateless encoding has nothing to unshift, so this also returns 3.
	/// </summary>
	public unsafe static int CodecvtUnshift(std.codecvt* self, int* _State, sbyte* _First2, sbyte* _Last2, sbyte** _Mid2)
	{
		return 3;
	}

	/// <summary>
	/// Returns the smaller of _Count and the input span: a 10-byte span gives 4 for a _Count of 4
	/// and 10 for a _Count of 20.
	/// </summary>
	public unsafe static int CodecvtLength(std.codecvt* self, int* _State, sbyte* _First1, sbyte* _Last1, uint _Count)
	{
		nint length = (nint)_Last1 - (nint)_First1;
		if (_Count < (nuint)length)
		{
			return (int)_Count;
		}
		return (int)length;
	}

	/// <summary>
	/// A _Count equal to StringNpos raises a length error before any growth.
	/// </summary>
	public unsafe static std.basic_string* StringAssign(std.basic_string* self, uint _Count, sbyte _Ch)
	{
		if (_Count == StringNpos)
		{
			StringLengthError((std._String_base*)self);
		}
		// Trim growth discards the old text. For a _Count of 0, StringGrow tidies the string to
		// empty and returns false, so nothing is filled.
		if (StringGrow(self, _Count, true))
		{
			CharAssign(StringPtr(self), _Count, _Ch);
			StringSetLength(self, _Count);
		}
		return self;
	}

	public unsafe static std.basic_string* StringErase(std.basic_string* self, uint _Off, uint _Count)
	{
		// An _Off equal to the size is allowed and erases nothing.
		if ((uint)(*(int*)((nint)self + 20)) < _Off)
		{
			StringRangeError((std._String_base*)self);
		}
		// A count past the end is clipped, so StringNpos erases everything from _Off onward.
		if ((uint)(*(int*)((nint)self + 20) - (int)_Off) < _Count)
		{
			_Count = (uint)(*(int*)((nint)self + 20)) - _Off;
		}
		if (0u < _Count)
		{
			// memmove shifts the tail left over the gap. Size 10, _Off 2 and _Count 3 moves 5
			// bytes from index 5 to index 2 and leaves size 7.
			CharMove((sbyte*)((nint)StringPtr(self) + (int)_Off), (sbyte*)((nint)StringPtr(self) + (int)_Off + (int)_Count), (uint)(*(int*)((nint)self + 20)) - _Off - _Count);
			uint newSize = (uint)(*(int*)((nint)self + 20)) - _Count;
			// A shrink never exceeds the capacity, so StringGrow does not reallocate here. It
			// returns false only for a new size of 0, after setting the length itself.
			if (StringGrow(self, newSize, false))
			{
				StringSetLength(self, newSize);
			}
		}
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool StringGrow(std.basic_string* self, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim)
	{
		if (StringMaxSize(self) < _Newsize)
		{
			StringLengthError((std._String_base*)self);
		}
		// Reallocation keeps the first size-at-+20 characters, unless _Trim is set, in which case
		// none are kept.
		if ((uint)(*(int*)((nint)self + 24)) < _Newsize)
		{
			StringReallocate(self, _Newsize, _Trim ? 0u : (uint)(*(int*)((nint)self + 20)));
		}
		else if (_Trim && _Newsize < 16u)
		{
			// With enough capacity, a trimmed request under 16 drops any heap buffer and returns
			// to the inline one, losing the current text.
			StringTidy(self, true);
		}
		else if (_Newsize == 0u)
		{
			StringSetLength(self, 0u);
		}
		// The result says whether the caller has text to write; callers skip copying and length
		// updates on false.
		return 0u < _Newsize;
	}

	/// <summary>
	/// Writable counterpart of StringConstPtr, using the same capacity test.
	/// </summary>
	public unsafe static sbyte* StringPtr(std.basic_string* self)
	{
		if (16u <= (uint)(*(int*)((nint)self + 24)))
		{
			return (sbyte*)(*(int*)((nint)self + 4));
		}
		return (sbyte*)((nint)self + 4);
	}

	public unsafe static void AllocatorDeallocate(std.allocator* self, sbyte* _Ptr, uint _Count)
	{
		// _Count is ignored. The block is released with delete, matching the @new used by
		// AllocateChars.
		delete(_Ptr);
	}

	public unsafe static std._String_iterator* IteratorConstruct(std._String_iterator* self, sbyte* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	/// <summary>
	/// Follows the same rules as StringGrow, using DebugStringReallocate and DebugStringTidy.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool DebugStringGrow(std._DebugHeapBasicString* self, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim)
	{
		if (DebugStringMaxSize(self) < _Newsize)
		{
			StringLengthError((std._String_base*)self);
		}
		if ((uint)(*(int*)((nint)self + 24)) < _Newsize)
		{
			DebugStringReallocate(self, _Newsize, _Trim ? 0u : (uint)(*(int*)((nint)self + 20)));
		}
		else if (_Trim && _Newsize < 16u)
		{
			DebugStringTidy(self, true);
		}
		else if (_Newsize == 0u)
		{
			DebugStringSetLength(self, 0u);
		}
		return 0u < _Newsize;
	}

	public unsafe static sbyte* DebugStringPtr(std._DebugHeapBasicString* self)
	{
		if (16u <= (uint)(*(int*)((nint)self + 24)))
		{
			return (sbyte*)(*(int*)((nint)self + 4));
		}
		return (sbyte*)((nint)self + 4);
	}

	public unsafe static void DebugAllocatorDeallocate(std._DebugHeapAllocator* self, sbyte* _Ptr, uint _Count)
	{
		// The sbyte pointer selects DebugHeapDelete's void* overload, which ignores null and
		// otherwise calls free.
		DebugHeapDelete(_Ptr);
	}

	public unsafe static std.basic_ostream* IosTie(std.basic_ios* self)
	{
		// The tied output stream pointer is at +44; IosInit sets it to 0.
		return (std.basic_ostream*)(*(int*)((nint)self + 44));
	}

	public unsafe static void IosInit(std.basic_ios* self, std.basic_streambuf* _Strbuf, [MarshalAs(UnmanagedType.U1)] bool _Isstd)
	{
		*(int*)((nint)self + 40) = (int)_Strbuf;
		*(int*)((nint)self + 44) = 0;
		*(sbyte*)((nint)self + 48) = WidenChar(32, null);
		// The byte at +48 is set to 32 before IosBaseInit runs. The null-buffer check comes after
		// it, so a missing _Strbuf leaves bit 4 set once the base initialisation is done.
		IosBaseInit((std.ios_base*)self);
		if (*(int*)((nint)self + 40) == 0)
		{
			IosSetState(self, 4, false);
		}
		// Only streams flagged _Isstd are registered through IosBaseAddStd.
		if (_Isstd)
		{
			IosBaseAddStd((std.ios_base*)self);
		}
	}

	public unsafe static std.locale* StreambufGetLoc(std.basic_streambuf* self, std.locale* result)
	{
		// Like IosGetLoc, the copy adds a reference to the locale held at +56, and the caller
		// releases result with LocaleDestroy.
		LocaleConstruct(result, (std.locale*)(*(int*)((nint)self + 56)));
		return result;
	}

	public unsafe static void StreambufUnlock(std.basic_streambuf* self)
	{
		MutexUnlock((std._Mutex*)((nint)self + 4));
	}

	/// <summary>
	/// Points all six get/put pointer slots at the object's own inner fields, then clears them
	/// through StreambufSetPutArea and StreambufSetGetArea, so the slots are never left dangling before a FILE is attached.
	/// </summary>
	public unsafe static void StreambufInit(std.basic_streambuf* self)
	{
		*(int*)((nint)self + 16) = (int)((nint)self + 8);
		*(int*)((nint)self + 20) = (int)((nint)self + 12);
		*(int*)((nint)self + 32) = (int)((nint)self + 24);
		*(int*)((nint)self + 36) = (int)((nint)self + 28);
		*(int*)((nint)self + 48) = (int)((nint)self + 40);
		*(int*)((nint)self + 52) = (int)((nint)self + 44);
		StreambufSetPutArea(self, null, null);
		StreambufSetGetArea(self, null, null, null);
	}

	/// <summary>
	/// Sets the byte at +84 to true only when _Which is 1 and clears the byte at +76. It stores the
	/// FILE at +92, where FilebufSetbuf reads it back, gives both state words FilebufInitialState
	/// and zeroes +60.
	/// </summary>
	public unsafe static void FilebufInit(std.basic_filebuf* self, _iobuf* _File, int _Which)
	{
		*(bool*)((nint)self + 84) = _Which == 1;
		*(sbyte*)((nint)self + 76) = 0;
		// Starts from the self-pointing default layout; when a FILE is given, the six slots are
		// repointed at it.
		StreambufInit((std.basic_streambuf*)self);
		if (_File != null)
		{
			// Both the get and put areas use the FILE's own fields: the next-character pointer at
			// offset 0, the count at +4 and the base at +8. Reads and writes therefore share the
			// runtime's buffer directly.
			sbyte** bufferBase = (sbyte**)((nint)_File + 8);
			sbyte** bufferNext = (sbyte**)_File;
			int* bufferCount = (int*)((nint)_File + 4);
			StreambufInit((std.basic_streambuf*)self, bufferBase, bufferNext, bufferCount, bufferBase, bufferNext, bufferCount);
		}
		*(int*)((nint)self + 92) = (int)_File;
		*(int*)((nint)self + 80) = FilebufInitialState;
		*(int*)((nint)self + 64) = FilebufInitialState;
		*(int*)((nint)self + 60) = 0;
	}

	/// <summary>
	/// Subtracting one from the allocator limit leaves room for the terminator. With
	/// AllocatorMaxSize returning uint.MaxValue, the result is 4294967294.
	/// </summary>
	public unsafe static uint StringMaxSize(std.basic_string* self)
	{
		uint max = AllocatorMaxSize((std.allocator*)self);
		return max <= 1u ? 1u : max - 1u;
	}

	public unsafe static uint DebugStringMaxSize(std._DebugHeapBasicString* self)
	{
		uint max = AllocatorMaxSize((std.allocator*)self);
		return max <= 1u ? 1u : max - 1u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool DebugStringInside(std._DebugHeapBasicString* self, sbyte* _Ptr)
	{
		// True only for pointers in the half-open range from the buffer start to start plus size,
		// so the end pointer itself counts as outside.
		return DebugStringPtr(self) <= _Ptr && _Ptr < DebugStringPtr(self) + *(int*)((nint)self + 20);
	}

	/// <summary>
	/// Stores pointer-to-pointer slots in alternating get/put order: first pointers at +16 and +20,
	/// next pointers at +32 and +36, counts at +48 and +52. These are the same slots the
	/// one-argument StreambufInit fills.
	/// </summary>
	public unsafe static void StreambufInit(std.basic_streambuf* self, sbyte** _Gf, sbyte** _Gn, int* _Gc, sbyte** _Pf, sbyte** _Pn, int* _Pc)
	{
		*(int*)((nint)self + 16) = (int)_Gf;
		*(int*)((nint)self + 20) = (int)_Pf;
		*(int*)((nint)self + 32) = (int)_Gn;
		*(int*)((nint)self + 36) = (int)_Pn;
		*(int*)((nint)self + 48) = (int)_Gc;
		*(int*)((nint)self + 52) = (int)_Pc;
	}

	public unsafe static sbyte* AllocatorAllocate(std.allocator* self, uint _Count, void* _Hint)
	{
		// _Hint is ignored. Storage comes from @new through AllocateChars, and AllocatorDeallocate
		// releases it with delete.
		return AllocateChars(_Count, null);
	}

	public unsafe static uint AllocatorMaxSize(std.allocator* self)
	{
		// max is never zero, so the guard always yields uint.MaxValue.
		uint max = uint.MaxValue;
		return 0u < max ? max : 1u;
	}

	public unsafe static void DebugHeapDelete(std.locale* _Ptr)
	{
		if (_Ptr != null)
		{
			// Flags 0 runs LocaleDestroy without deleting, which leaves the block to free. Passing
			// 1 would release the same block twice.
			LocaleDestroyAndDelete(_Ptr, 0u);
			free(_Ptr);
		}
	}

	public unsafe static void DebugHeapDelete(std._DebugHeapString* _Ptr)
	{
		if (_Ptr != null)
		{
			// Same pattern as the locale overload: destroy with flags 0, then free once.
			DebugHeapStringDestroyAndDelete(_Ptr, 0u);
			free(_Ptr);
		}
	}

	public unsafe static void DebugHeapDelete(void* _Ptr)
	{
		// Null is ignored; any other block goes straight to free, and no destructor runs.
		if (_Ptr != null)
		{
			free(_Ptr);
		}
	}

	public unsafe static sbyte WidenChar(sbyte _Ch, sbyte* _Unused)
	{
		// Widening is an identity for single-byte char; _Unused is never read.
		return _Ch;
	}

	public unsafe static sbyte* AllocateChars(uint _Count, sbyte* _Unused)
	{
		return (sbyte*)@new(_Count);
	}

	public unsafe static void* LocaleDestroyAndDelete(std.locale* self, uint flags)
	{
		LocaleDestroy(self);
		// Bit 1 of flags decides whether the object's storage is deleted after destruction; self
		// is returned either way.
		if ((flags & 1u) != 0u)
		{
			delete(self);
		}
		return self;
	}

	public unsafe static void* DebugHeapStringDestroyAndDelete(std._DebugHeapString* self, uint flags)
	{
		// Same destroy-then-optional-delete pattern as LocaleDestroyAndDelete, applied to
		// debug-heap strings.
		DebugHeapStringDestroy(self);
		if ((flags & 1u) != 0u)
		{
			delete(self);
		}
		return self;
	}

	public unsafe static void DebugHeapStringDestroy(std._DebugHeapString* self)
	{
		DebugStringDestroy((std._DebugHeapBasicString*)self);
	}

	public unsafe static std._DebugHeapString* DebugHeapStringAssign(std._DebugHeapString* self, std._DebugHeapString* _Right)
	{
		// The chain runs through DebugStringCopyAssign to DebugStringAssign with offset 0 and
		// count uint.MaxValue, which the substring form clips to the whole of _Right.
		DebugStringCopyAssign((std._DebugHeapBasicString*)self, (std._DebugHeapBasicString*)_Right);
		return self;
	}

	public unsafe static std._DebugHeapBasicString* DebugStringCopyAssign(std._DebugHeapBasicString* self, std._DebugHeapBasicString* _Right)
	{
		return DebugStringAssign(self, _Right);
	}

	public unsafe static std._DebugHeapBasicString* DebugStringAssign(std._DebugHeapBasicString* self, std._DebugHeapBasicString* _Right)
	{
		return DebugStringAssign(self, _Right, 0u, uint.MaxValue);
	}
}
