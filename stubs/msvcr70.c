/* Stand-in for Microsoft's C runtime (msvcr70.dll): what the program calls from it that libc lacks or
   means otherwise. The program keeps pointers in 32-bit fields, so new, NewArray and the debug new
   hand out memory below 2 GB (one region mapped low and handed out in order), and a FILE is kept
   behind a handle in that memory, the FILE calls the program makes going through it to libc.
   OpenFile opens one for an ios openmode, setvbuf takes Windows' mode numbers, and
   _CxxThrowException ends the program as an uncaught C++ exception does. The rest (memcpy, strlen,
   atof, ...) is libc's, which this library links. stdio.h is left out: this file declares its FILE
   calls over the handle. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <unistd.h>

#define LOW_HINT ((void *)0x10000000)
#define LOW_SIZE (64u << 20)

typedef struct iobuf {
	void *file;
} iobuf;

void *fopen(const char *name, const char *mode);
int fseek(void *file, long offset, int origin);

static char *low, *next;

/* libc's functions of the names this library defines, which its own ones hand on to; looked up
   once, when the library is loaded. */
static struct {
	void (*free)(void *);
	int (*fgetc)(void *);
	int (*fputc)(int, void *);
	int (*ungetc)(int, void *);
	int (*fclose)(void *);
	int (*setvbuf)(void *, char *, int, size_t);
} libc;

__attribute__((constructor)) static void find_libc(void)
{
	libc.free = dlsym(RTLD_NEXT, "free");
	libc.fgetc = dlsym(RTLD_NEXT, "fgetc");
	libc.fputc = dlsym(RTLD_NEXT, "fputc");
	libc.ungetc = dlsym(RTLD_NEXT, "ungetc");
	libc.fclose = dlsym(RTLD_NEXT, "fclose");
	libc.setvbuf = dlsym(RTLD_NEXT, "setvbuf");
}

static void fail(const char *what, const char *detail)
{
	write(2, what, strlen(what));
	write(2, detail, strlen(detail));
	write(2, "\n", 1);
	abort();
}

/* Calls by name from inside this library could reach another library's function of that name, so
   this library's own functions call the static ones below. */
static void *allocate(unsigned size)
{
	if (!low) {
		low = next = mmap(LOW_HINT, LOW_SIZE, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
		if (low == MAP_FAILED || (uintptr_t)low + LOW_SIZE > 0x80000000u)
			fail("msvcr70: ", "no memory below 2 GB");
	}
	size = (size + 15) & ~15u;
	if (size > (unsigned)(low + LOW_SIZE - next))
		fail("msvcr70: ", "out of memory below 2 GB");
	next += size;
	return next - size;
}

void *new(unsigned size)
{
	return allocate(size);
}

void *NewArray(unsigned size)
{
	return allocate(size);
}

/* Memory from new stays with its region; any other goes back to libc. */
static void release(void *pointer)
{
	if (pointer && !((char *)pointer >= low && (char *)pointer < low + LOW_SIZE))
		libc.free(pointer);
}

void free(void *pointer)
{
	release(pointer);
}

void delete(void *pointer)
{
	release(pointer);
}

void DeleteArray(void *pointer)
{
	release(pointer);
}

/* An ios openmode (in 1, out 2, ate 4, app 8, trunc 16, binary 32) as fopen's mode; another
   combination opens nothing. */
iobuf *OpenFile(const char *name, int mode)
{
	static const struct { int mode; const char *fopen_mode; } modes[] = {
		{ 1, "r" }, { 2, "w" }, { 2 | 16, "w" }, { 2 | 8, "a" }, { 1 | 2, "r+" }, { 1 | 2 | 16, "w+" }, { 1 | 2 | 8, "a+" },
	};
	for (unsigned i = 0; i < sizeof modes / sizeof *modes; i++) {
		if (modes[i].mode != (mode & ~(4 | 32)))
			continue;
		void *file = fopen(name, modes[i].fopen_mode);
		if (!file)
			return NULL;
		if ((mode & 4) && fseek(file, 0, SEEK_END) != 0) {
			libc.fclose(file);
			return NULL;
		}
		iobuf *handle = allocate(sizeof *handle);
		handle->file = file;
		return handle;
	}
	return NULL;
}

int fgetc(iobuf *handle)
{
	return libc.fgetc(handle->file);
}

int fputc(int ch, iobuf *handle)
{
	return libc.fputc(ch, handle->file);
}

int ungetc(int ch, iobuf *handle)
{
	return libc.ungetc(ch, handle->file);
}

int fclose(iobuf *handle)
{
	return libc.fclose(handle->file);
}

/* Windows' modes: full buffering 0, line 64, none 4. */
int setvbuf(iobuf *handle, char *buffer, int mode, unsigned size)
{
	int libc_mode = mode == 0 ? 0 : mode == 64 ? 1 : mode == 4 ? 2 : -1;
	if (libc_mode < 0)
		return -1;
	return libc.setvbuf(handle->file, buffer, libc_mode, size);
}

int _Tolower(int ch, const void *ctype)
{
	return ch >= 'A' && ch <= 'Z' ? ch + 32 : ch;
}

int _Toupper(int ch, const void *ctype)
{
	return ch >= 'a' && ch <= 'z' ? ch - 32 : ch;
}

/* An exception object holds its message, as a 32-bit pointer, at +4. */
void _CxxThrowException(void *object, void *info)
{
	fail("unhandled C++ exception: ", (const char *)(intptr_t)((int *)object)[1]);
}
