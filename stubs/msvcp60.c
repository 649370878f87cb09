/* Stand-in for Microsoft's C++ runtime (msvcp60.dll): the members of its standard library that the
   program reaches, for one thread (nothing to lock). What the program keeps in 32-bit fields (the
   locale, its facets, an exception's message) comes from the msvcr70 stand-in's new. */
#include <stdint.h>
#include <string.h>

/* The codecvt's locale::id, as Module.CodecvtId has it. */
#define CODECVT_ID 1

#define FIELD(object, offset) (*(int *)((char *)(object) + (offset)))
#define POINTER(value) ((int *)(intptr_t)(value))

void *new(unsigned size);
void _CxxThrowException(void *object, void *info);

/* The classic _Locimp: references +4, facet table +8, facet count +12. */
static int *classic;

void *LockitConstruct(void *self, int kind)
{
	return self;
}

void LockitDestroy(void *self)
{
}

void MutexLock(void *self)
{
}

void MutexUnlock(void *self)
{
}

void MutexDestroy(void *self)
{
}

/* An exception (bad_cast, length_error, ...): its own copy of the message at +4. */
void *BadCastConstruct(void *self, const char *message)
{
	char *copy = strcpy(new(strlen(message) + 1), message);
	FIELD(self, 0) = 0;
	FIELD(self, 4) = (int)(intptr_t)copy;
	FIELD(self, 8) = 1;
	return self;
}

static void throw_error(const char *message)
{
	char error[12];
	_CxxThrowException(BadCastConstruct(error, message), NULL);
}

void StringLengthError(void *self)
{
	throw_error("string too long");
}

void StringRangeError(void *self)
{
	throw_error("invalid string position");
}

/* The default locale: the classic _Locimp, whose facet table holds a codecvt (a facet: references
   +4) under the codecvt's id. The runtime keeps a reference of its own. */
void *LocaleConstruct(void *self)
{
	if (!classic) {
		int *facets = new(4 * (CODECVT_ID + 1)), *codecvt = new(8);
		codecvt[1] = 1;
		facets[CODECVT_ID] = (int)(intptr_t)codecvt;
		classic = new(16);
		classic[1] = 1;
		classic[2] = (int)(intptr_t)facets;
		classic[3] = CODECVT_ID + 1;
	}
	classic[1]++;
	FIELD(self, 0) = (int)(intptr_t)classic;
	return self;
}

void *LocaleGetFacet(void *self, unsigned id)
{
	int *imp = POINTER(FIELD(self, 0));
	return id < (unsigned)imp[3] ? POINTER(POINTER(imp[2])[id]) : NULL;
}

/* ios_base: state +4, exception mask +8, flags +12 (skipws 0x1 | dec 0x200), precision +16,
   width +20, locale pointer +32. */
void IosBaseInit(void *self)
{
	memset((char *)self + 4, 0, 36);
	FIELD(self, 12) = 0x201;
	FIELD(self, 16) = 6;
	FIELD(self, 32) = (int)(intptr_t)LocaleConstruct(new(4));
}

/* Stores the state (eof 1, fail 2, bad 4, hard failure 16); one that the exception mask asks for
   is thrown. */
void IosBaseClear(void *self, int state, int reraise)
{
	FIELD(self, 4) = state & 0x17;
	if (FIELD(self, 4) & FIELD(self, 8))
		throw_error("ios_base::failure");
}

/* The stand-in never tears the standard streams down, so it has none to count. */
void IosBaseAddStd(void *self)
{
}

/* Drops the stream's reference on its locale's _Locimp; the memory stays with new's region. */
void IosBaseDestroy(void *self)
{
	int *locale = POINTER(FIELD(self, 32));
	if (locale)
		POINTER(locale[0])[1]--;
}
