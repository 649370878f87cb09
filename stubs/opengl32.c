/* Stand-in for Windows' opengl32.dll: its wgl context calls on GLX. Every gl* call the program makes
   goes unchanged to Debian's Mesa libGL, which this library links. */
#include <GL/glx.h>
#include "windows.h"

GLXContext wglCreateContext(HDC dc)
{
	return glXCreateContext(display, dc->visual, NULL, True);
}

/* A null context releases the current one. */
int wglMakeCurrent(HDC dc, GLXContext context)
{
	return context ? glXMakeCurrent(display, dc->xwin, context) : glXMakeCurrent(display, None, NULL);
}

int wglDeleteContext(GLXContext context)
{
	if (!context)
		return 0;
	glXDestroyContext(display, context);
	return 1;
}
