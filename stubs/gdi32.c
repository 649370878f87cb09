/* Stand-in for Windows' gdi32.dll: the pixel format and buffer swap the program calls, on the GLX
   visual that the user32 stand-in made the window with, its one pixel format. */
#include <GL/glx.h>
#include "windows.h"

/* Format 1 for a descriptor that asks for an RGBA window (PFD_DRAW_TO_WINDOW) with OpenGL
   (PFD_SUPPORT_OPENGL); 0 for any other. */
int ChoosePixelFormat(HDC dc, const PIXELFORMATDESCRIPTOR *pfd)
{
	return (pfd->dwFlags & 0x24) == 0x24 && pfd->iPixelType == 0;
}

int SetPixelFormat(HDC dc, int format, const PIXELFORMATDESCRIPTOR *pfd)
{
	return format == 1;
}

int SwapBuffers(HDC dc)
{
	glXSwapBuffers(display, dc->xwin);
	return 1;
}
