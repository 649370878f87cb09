/* Stand-in for Windows' user32.dll on X11: the window class, windows, message queue and message box
   the program calls. A window is a real X window on $DISPLAY with a GLX visual (RGBA, depth buffer,
   double-buffered); X events become messages. It holds the window state that the gdi32 and
   opengl32 stand-ins share. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <X11/keysym.h>
#include <GL/glx.h>
#include "windows.h"

enum { WM_CREATE = 1, WM_SIZE = 5, WM_CLOSE = 16, WM_QUIT = 18, WM_KEYDOWN = 256, WM_KEYUP = 257 };

Display *display;
static Atom delete_window;
static struct { char *name; WNDPROC proc; } classes[8];
static int class_count;
static HWND windows[16];
static int window_count;
static MSG queue[256];
static int head, count;

static void post(HWND hwnd, unsigned message, unsigned wParam, int lParam)
{
	if (count < 256)
		queue[(head + count++) % 256] = (MSG){ hwnd, message, wParam, lParam };
}

/* Escape, letters and digits as Windows' virtual-key codes; 0 for the keys the program has no code for. */
static unsigned virtual_key(XKeyEvent *event)
{
	KeySym sym = XLookupKeysym(event, 0);
	if (sym == XK_Escape)
		return 0x1B;
	if (sym >= XK_a && sym <= XK_z)
		return sym - XK_a + 'A';
	return sym >= XK_0 && sym <= XK_9 ? sym : 0;
}

/* Turns the X events that have come in into messages. */
static void pump(void)
{
	XEvent event;
	while (display && XPending(display)) {
		XNextEvent(display, &event);
		HWND w = NULL;
		for (int i = 0; i < window_count; i++)
			if (windows[i]->xwin == event.xany.window)
				w = windows[i];
		if (!w)
			continue;
		if (event.type == KeyPress || event.type == KeyRelease) {
			unsigned key = virtual_key(&event.xkey);
			if (key)
				post(w, event.type == KeyPress ? WM_KEYDOWN : WM_KEYUP, key, 0);
		} else if (event.type == ConfigureNotify
			&& (event.xconfigure.width != w->width || event.xconfigure.height != w->height)) {
			w->width = event.xconfigure.width;
			w->height = event.xconfigure.height;
			post(w, WM_SIZE, 0, w->width | w->height << 16);
		} else if (event.type == ClientMessage && (Atom)event.xclient.data.l[0] == delete_window) {
			post(w, WM_CLOSE, 0, 0);
		}
	}
}

unsigned short RegisterClassA(const WNDCLASSA *wc)
{
	if (class_count == 8)
		return 0;
	classes[class_count].name = strdup(wc->lpszClassName);
	classes[class_count].proc = wc->lpfnWndProc;
	return ++class_count;
}

HWND CreateWindowExA(unsigned ex_style, const char *class_name, const char *title, unsigned style,
	int x, int y, int width, int height, HWND parent, void *menu, void *instance, void *param)
{
	static int attributes[] = { GLX_RGBA, GLX_DOUBLEBUFFER, GLX_DEPTH_SIZE, 16, None };
	WNDPROC proc = NULL;
	for (int i = class_count; i-- > 0 && !proc;)
		if (!strcmp(classes[i].name, class_name))
			proc = classes[i].proc;
	if (!proc || window_count == 16 || (!display && !(display = XOpenDisplay(NULL))))
		return NULL;
	XVisualInfo *visual = glXChooseVisual(display, DefaultScreen(display), attributes);
	if (!visual)
		return NULL;
	XSetWindowAttributes wa = { 0 };
	Window root = RootWindow(display, visual->screen);
	wa.colormap = XCreateColormap(display, root, visual->visual, AllocNone);
	wa.event_mask = KeyPressMask | KeyReleaseMask | StructureNotifyMask;
	HWND w = calloc(1, sizeof *w);
	w->xwin = XCreateWindow(display, root, x, y, width, height, 0, visual->depth, InputOutput,
		visual->visual, CWColormap | CWEventMask | CWBorderPixel, &wa);
	w->visual = visual;
	w->proc = proc;
	w->width = width;
	w->height = height;
	XStoreName(display, w->xwin, title);
	delete_window = XInternAtom(display, "WM_DELETE_WINDOW", False);
	XSetWMProtocols(display, w->xwin, &delete_window, 1);
	windows[window_count++] = w;
	proc(w, WM_CREATE, 0, 0);
	return w;
}

static Bool is_mapped(Display *d, XEvent *event, XPointer xwin)
{
	return event->type == MapNotify && event->xmap.window == *(Window *)xwin;
}

int ShowWindow(HWND w, int show)
{
	XEvent event;
	XMapRaised(display, w->xwin);
	XIfEvent(display, &event, is_mapped, (XPointer)&w->xwin);
	w->proc(w, WM_SIZE, 0, w->width | w->height << 16);
	return 0;
}

int UpdateWindow(HWND w)
{
	return 1;
}

HWND SetFocus(HWND w)
{
	XSetInputFocus(display, w->xwin, RevertToParent, CurrentTime);
	return NULL;
}

HDC GetDC(HWND w)
{
	return w;
}

int ReleaseDC(HWND w, HDC dc)
{
	return 1;
}

int GetClientRect(HWND w, RECT *rect)
{
	*rect = (RECT){ 0, 0, w->width, w->height };
	return 1;
}

/* X shows its own cursor; the handle is the cursor's resource id. */
void *LoadCursorA(void *instance, const char *name)
{
	return (void *)name;
}

int PeekMessageA(MSG *msg, HWND w, unsigned min, unsigned max, unsigned remove)
{
	pump();
	if (!count)
		return 0;
	*msg = queue[head];
	if (remove & 1) {
		head = (head + 1) % 256;
		count--;
	}
	return 1;
}

int GetMessageA(MSG *msg, HWND w, unsigned min, unsigned max)
{
	XEvent event;
	for (pump(); !count; pump())
		XPeekEvent(display, &event);
	PeekMessageA(msg, w, min, max, 1);
	return msg->message != WM_QUIT;
}

int TranslateMessage(const MSG *msg)
{
	return 0;
}

int DispatchMessageA(const MSG *msg)
{
	return msg->hwnd ? msg->hwnd->proc(msg->hwnd, msg->message, msg->wParam, msg->lParam) : 0;
}

int SendMessageA(HWND w, unsigned message, unsigned wParam, int lParam)
{
	return w->proc(w, message, wParam, lParam);
}

void PostQuitMessage(int code)
{
	post(NULL, WM_QUIT, code, 0);
}

int DefWindowProcA(HWND w, unsigned message, unsigned wParam, int lParam)
{
	return 0;
}

/* No dialog: the caption and text go to stderr, and the answer is IDOK. */
int MessageBoxA(HWND w, const char *text, const char *caption, unsigned type)
{
	fprintf(stderr, "%s: %s\n", caption, text);
	return 1;
}

/* The X screen stays as it is. */
int ChangeDisplaySettingsA(DEVMODEA *mode, unsigned flags)
{
	return 0;
}
