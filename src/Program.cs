/*
 * Runs a Win32 OpenGL viewer that loads a textured OBJ model and spins it. Main calls WinMain,
 * which has CreateGLWindow register the class and create the window. CreateWindowExA delivers
 * WM_CREATE to WndProc inside the call, so CreateGLContext fills hDC and hRC and loads the texture
 * and model into the static arrays before hWnd is even assigned. WinMain then loops, draining
 * messages and drawing one frame per pass, until WM_QUIT arrives. WndProc keeps keys current and
 * tears the GL state down on close.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Three floats, reached by index 0 to 2 through GetVertex and SetVertex; LoadModel fills x, y and
/// z in that order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct TVertex { }

/// <summary>u, v and w.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct TTexture { }

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct TNormals { }

/// <summary>Four corners, each a vertex, texture-coordinate and normal index (0-based).</summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct Tfaces { }

internal partial class Module
{
	/// <summary>
	/// Assigned only after CreateWindowExA returns, so code run from WM_CREATE uses WndProc's own
	/// hWnd argument instead.
	/// </summary>
	public unsafe static HWND__* hWnd;

	public unsafe static HDC__* hDC;

	public unsafe static HGLRC__* hRC;

	/// <summary>
	/// Indexed by virtual-key code, set on key down and cleared on key up; WinMain polls entry 27,
	/// Escape, once per frame.
	/// </summary>
	public static bool[] keys = new bool[256];

	public static uint texture;

	/// <summary>
	/// Degrees about the y axis; DrawGLScene adds one per frame.
	/// </summary>
	public static float rotation;

	public unsafe static TVertex* VertexXYZ;

	public unsafe static TTexture* TextureXYZ;

	public unsafe static TNormals* NormalXYZ;

	public unsafe static Tfaces* Faces;

	/// <summary>
	/// Reset to zero by every LoadModel and raised once per parsed line of their kind; DrawGLScene
	/// walks FaceCount faces.
	/// </summary>
	public static int VertexCount;

	public static int TextureCount;

	public static int NormalCount;

	public static int FaceCount;

	public unsafe static int Main()
	{
		return WinMain(null, null, null, 1);
	}

	/// <summary>
	/// The address of a UTF-8 literal, which lives in the assembly's image and never moves.
	/// </summary>
	public unsafe static sbyte* CString(ReadOnlySpan<byte> text)
	{
		// Every caller passes a literal ending in \0, since the Win32 and C functions read up to
		// the terminating zero.
		return (sbyte*)Unsafe.AsPointer(ref MemoryMarshal.GetReference(text));
	}

	public unsafe static int WinMain(HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpCmdLine, int nCmdShow)
	{
		if (!CreateGLWindow(hInstance, nCmdShow))
		{
			return 0;
		}
		tagMSG msg;
		while (true)
		{
			// PeekMessageA without a remove flag only tests for a message; GetMessageA then takes
			// it and returns 0 only for WM_QUIT, whose wParam is the code given to
			// PostQuitMessage.
			while (PeekMessageA(&msg, null, 0u, 0u, 0u) != 0)
			{
				if (GetMessageA(&msg, null, 0u, 0u) == 0)
				{
					return (int)msg.wParam;
				}
				TranslateMessage(&msg);
				DispatchMessageA(&msg);
			}
			// A frame is drawn on every pass, with or without messages, so the model keeps turning
			// while idle.
			DrawGLScene();
			SwapBuffers(hDC);
			// Escape sends WM_CLOSE synchronously; WndProc's teardown posts WM_QUIT, which a later
			// GetMessageA returns.
			if (keys[27])
			{
				SendMessageA(hWnd, 16u, 0u, 0);
			}
		}
	}

	/// <summary>
	/// Registers the class, creates the 640x480 popup window (its WM_CREATE sets up GL), switches the
	/// display to its size and shows it.
	/// </summary>
	public unsafe static bool CreateGLWindow(HINSTANCE__* hInstance, int nCmdShow)
	{
		tagWNDCLASSA wc;
		memset(&wc, 0, (uint)sizeof(tagWNDCLASSA));
		wc.style = 35u;
		// WndProc is [UnmanagedCallersOnly], so its address can be stored as the unmanaged pointer
		// Windows calls.
		wc.lpfnWndProc = &WndProc;
		wc.hInstance = hInstance;
		wc.hCursor = LoadCursorA(null, (sbyte*)32512);
		wc.lpszClassName = CString("OpenGL\0"u8);
		if (RegisterClassA(&wc) == 0)
		{
			MessageBoxA(null, CString("Failed To Register The Window Class.\0"u8), CString("ERROR\0"u8), 48u);
			return false;
		}
		// WM_CREATE runs inside this call; its load failures post WM_QUIT but still let creation
		// succeed, so this check only catches a failed CreateWindowExA.
		hWnd = CreateWindowExA(0u, wc.lpszClassName, CString("Model Viewer\0"u8), 2248146944u, 0, 0, 640, 480, null, null, hInstance, null);
		if (hWnd == null)
		{
			MessageBoxA(null, CString("Window Creation Error.\0"u8), CString("ERROR\0"u8), 48u);
			return false;
		}
		_devicemodeA dm;
		memset(&dm, 0, (uint)sizeof(_devicemodeA));
		dm.dmSize = (ushort)sizeof(_devicemodeA);
		dm.dmPelsWidth = 640u;
		dm.dmPelsHeight = 480u;
		dm.dmFields = 1572864u;
		ChangeDisplaySettingsA(&dm, 4u);
		ShowWindow(hWnd, nCmdShow);
		UpdateWindow(hWnd);
		SetFocus(hWnd);
		return true;
	}

	[UnmanagedCallersOnly]
	public unsafe static int WndProc(HWND__* hWnd, uint uMsg, uint wParam, int lParam)
	{
		switch (uMsg)
		{
		case 1u:
			return CreateGLContext(hWnd);
		// WM_SIZE packs the client width in lParam's low 16 bits and the height in the high 16:
		// 200 | 100 << 16 gives 200 by 100.
		case 5u:
			ReSizeGLScene(lParam & 0xFFFF, (lParam >> 16) & 0xFFFF);
			return 0;
		case 256u:
			keys[wParam] = true;
			return 0;
		case 257u:
			keys[wParam] = false;
			return 0;
		// WM_DESTROY and WM_CLOSE share one teardown: restore the display mode, release the
		// context before deleting it, free the DC, then post WM_QUIT with code 0; neither reaches
		// DefWindowProcA.
		case 2u:
		case 16u:
			ChangeDisplaySettingsA(null, 0u);
			wglMakeCurrent(hDC, null);
			wglDeleteContext(hRC);
			ReleaseDC(hWnd, hDC);
			PostQuitMessage(0);
			return 0;
		}
		return DefWindowProcA(hWnd, uMsg, wParam, lParam);
	}

	/// <summary>
	/// WM_CREATE: an RGBA, double-buffered, depth-buffered pixel format and a current GL context,
	/// then InitGL, the texture and the model. A step that fails shows why and posts quit.
	/// </summary>
	public unsafe static int CreateGLContext(HWND__* hWnd)
	{
		hDC = GetDC(hWnd);
		tagPIXELFORMATDESCRIPTOR pfd;
		memset(&pfd, 0, (uint)sizeof(tagPIXELFORMATDESCRIPTOR));
		pfd.nSize = (ushort)sizeof(tagPIXELFORMATDESCRIPTOR);
		pfd.nVersion = 1;
		pfd.dwFlags = 37u;
		pfd.cColorBits = 24;
		pfd.cDepthBits = 16;
		int format = ChoosePixelFormat(hDC, &pfd);
		if (format == 0 || SetPixelFormat(hDC, format, &pfd) == 0)
		{
			return Fail(hWnd, CString("Can't Set The PixelFormat.\0"u8));
		}
		// The context is made current on the calling thread, so every later GL call must run on
		// this thread.
		hRC = wglCreateContext(hDC);
		if (hRC == null || wglMakeCurrent(hDC, hRC) == 0)
		{
			return Fail(hWnd, CString("Can't Activate The GL Rendering Context.\0"u8));
		}
		tagRECT rect;
		GetClientRect(hWnd, &rect);
		InitGL(rect.right, rect.bottom);
		// The texture loads before the model; the first failure returns, so later loads don't run.
		if (!LoadGLTextures())
		{
			return Fail(hWnd, CString("Can't Load Data/texture.bmp.\0"u8));
		}
		if (!LoadModel())
		{
			return Fail(hWnd, CString("Can't Load Data/model.obj.\0"u8));
		}
		return 0;
	}

	/// <summary>
	/// Returning 0 from WM_CREATE with quit posted means the process still exits with code 0 after
	/// a failed load.
	/// </summary>
	public unsafe static int Fail(HWND__* hWnd, sbyte* text)
	{
		MessageBoxA(hWnd, text, CString("ERROR\0"u8), 48u);
		PostQuitMessage(0);
		return 0;
	}

	public unsafe static bool LoadGLTextures()
	{
		_AUX_RGBImageRec* image = auxDIBImageLoadA(CString("Data/texture.bmp\0"u8));
		if (image == null)
		{
			return false;
		}
		uint name;
		glGenTextures(1, &name);
		texture = name;
		glBindTexture(3553u, texture);
		glTexParameteri(3553u, 10241u, 9729);
		glTexParameteri(3553u, 10240u, 9729);
		glTexImage2D(3553u, 0, 3, image->sizeX, image->sizeY, 0, 6407u, 5121u, image->data);
		// glTexImage2D copies the pixels into GL, so the loader's buffer and record can be freed
		// right after.
		free(image->data);
		free(image);
		return true;
	}

	/// <summary>
	/// Reads Data/model.obj: v, vt (w optional) and vn lines, and f lines of 3 or 4 v/vt/vn corners,
	/// a triangle's fourth corner repeating its third. Other lines are skipped.
	/// </summary>
	public unsafe static bool LoadModel()
	{
		AllocateVertices();
		AllocateTextureCoords();
		AllocateNormals();
		AllocateFaces();
		VertexCount = TextureCount = NormalCount = FaceCount = 0;
		_iobuf* file = OpenFile(CString("Data/model.obj\0"u8), 1);
		if (file == null)
		{
			return false;
		}
		std.basic_string* word = (std.basic_string*)@new((uint)sizeof(std.basic_string));
		StringTidy(word, false);
		sbyte ch;
		// Each pass starts a line: newlines are skipped, so blank lines cost nothing, and any
		// other character is put back for ReadWord.
		while (FileGetChar(&ch, file))
		{
			if (ch == '\n')
			{
				continue;
			}
			FileUngetChar(&ch, file);
			ReadWord(file, word);
			sbyte* key = StringCStr(word);
			if (key[0] == 'v' && key[1] == 0)
			{
				for (int i = 0; i < 3; i++)
				{
					// A missing number reads as 0, so "vt 0.25 0.75" stores (0.25, 0.75, 0).
					SetVertex(VertexXYZ + VertexCount, i, ReadFloat(file, word));
				}
				VertexCount++;
			}
			else if (key[0] == 'v' && key[1] == 't' && key[2] == 0)
			{
				for (int i = 0; i < 3; i++)
				{
					SetTextureCoord(TextureXYZ + TextureCount, i, ReadFloat(file, word));
				}
				TextureCount++;
			}
			else if (key[0] == 'v' && key[1] == 'n' && key[2] == 0)
			{
				for (int i = 0; i < 3; i++)
				{
					SetNormal(NormalXYZ + NormalCount, i, ReadFloat(file, word));
				}
				NormalCount++;
			}
			else if (key[0] == 'f' && key[1] == 0)
			{
				// Each corner takes three slots: corner*3 the vertex index, +1 the texture index,
				// +2 the normal index.
				Tfaces* face = Faces + FaceCount;
				for (int corner = 0; corner < 4; corner++)
				{
					// A three-corner line leaves the fourth corner empty, which copies the third's
					// indices into it.
					if (!ReadWord(file, word))
					{
						for (int i = 0; i < 3; i++)
						{
							SetFace(face, corner * 3 + i, GetFace(face, (corner - 1) * 3 + i));
						}
						continue;
					}
					sbyte* index = StringCStr(word);
					for (int i = 0; i < 3; i++)
					{
						// atoi stops at the first '/' and the while moves index past it, so
						// "3/2/1" gives 2, 1, 0 after the 1-based shift; a bare "5" leaves index
						// on its NUL, giving 4, -1, -1.
						SetFace(face, corner * 3 + i, atoi(index) - 1);
						while (*index != 0 && *(index++) != '/')
						{
						}
					}
				}
				FaceCount++;
			}
			// Drains the line's remaining words, leaving its newline for the outer loop; comment
			// lines and unknown keys such as "o" are skipped this way.
			while (ReadWord(file, word))
			{
			}
		}
		fclose(file);
		StringDestroy(word);
		delete(word);
		return true;
	}

	/// <summary>
	/// Reads the next blank-separated word of the current line into word; false, with the line's end
	/// left unread, when the line has no more.
	/// </summary>
	public unsafe static bool ReadWord(_iobuf* file, std.basic_string* word)
	{
		sbyte ch;
		StringErase(word, 0u, StringNpos);
		while (FileGetChar(&ch, file))
		{
			if (ch == '\n')
			{
				// The newline is put back, so every later ReadWord on this line also sees it and
				// returns false.
				FileUngetChar(&ch, file);
				break;
			}
			// Space, tab and carriage return all separate words, so CRLF lines parse like LF ones.
			if (ch != ' ' && ch != '\t' && ch != '\r')
			{
				StringAppend(word, 1u, ch);
			}
			else if (StringSize(word) != 0)
			{
				break;
			}
		}
		return StringSize(word) != 0;
	}

	public unsafe static float ReadFloat(_iobuf* file, std.basic_string* word)
	{
		return ReadWord(file, word) ? (float)atof(StringCStr(word)) : 0f;
	}

	public unsafe static void DrawGLScene()
	{
		glClear(16640u);
		glLoadIdentity();
		gluLookAt(0.0, 2.0, 5.0, 0.0, 0.0, 0.0, 0.0, 1.0, 0.0);
		glRotatef(rotation, 0f, 1f, 0f);
		rotation += 1f;
		glBindTexture(3553u, texture);
		// All faces go in one block of four-corner quads, which is why triangles carry a repeated
		// fourth corner.
		glBegin(7u);
		glColor3f(1f, 1f, 1f);
		for (int i = 0; i < FaceCount; i++)
		{
			for (int corner = 0; corner < 4; corner++)
			{
				// Only the texture coordinate's u and v are sent.
				TTexture* coord = TextureXYZ + GetFace(Faces + i, corner * 3 + 1);
				TVertex* vertex = VertexXYZ + GetFace(Faces + i, corner * 3);
				glTexCoord2f(GetTextureCoord(coord, 0), GetTextureCoord(coord, 1));
				glVertex3f(GetVertex(vertex, 0), GetVertex(vertex, 1), GetVertex(vertex, 2));
			}
		}
		glEnd();
	}
}
