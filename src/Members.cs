internal partial class Module
{
	/// <summary>
	/// npos for the string and the debug-heap string.
	/// </summary>
	public static uint StringNpos = uint.MaxValue;

	public static uint DebugStringNpos = uint.MaxValue;

	public static int _BADOFF = -1;

	public static long _Fpz = 0L;

	/// <summary>
	/// The initial conversion state of fpos and of the filebuf.
	/// </summary>
	public static int FposInitialState = 0;

	public static int FilebufInitialState = 0;

	/// <summary>
	/// The codecvt's locale::id, as the C++ runtime numbers it in the default locale's facet table.
	/// </summary>
	public static uint CodecvtId = 1u;

	public unsafe static std._DebugHeapBasicString* DebugStringConstruct(std._DebugHeapBasicString* self)
	{
		DebugStringTidy(self, false);
		return self;
	}

	public unsafe static std._DebugHeapBasicString* DebugStringConstruct(std._DebugHeapBasicString* self, std._DebugHeapBasicString* _Right)
	{
		DebugStringTidy(self, false);
		DebugStringAssign(self, _Right, 0u, DebugStringNpos);
		return self;
	}

	public unsafe static std._DebugHeapBasicString* DebugStringConstruct(std._DebugHeapBasicString* self, sbyte* _Ptr)
	{
		DebugStringTidy(self, false);
		DebugStringAssign(self, _Ptr);
		return self;
	}

	/// <summary>
	/// A pointer inside the string itself assigns from its own offset, so the source is never freed
	/// by the growth below.
	/// </summary>
	public unsafe static std._DebugHeapBasicString* DebugStringAssign(std._DebugHeapBasicString* self, sbyte* _Ptr, uint _Count)
	{
		if (DebugStringInside(self, _Ptr))
		{
			return DebugStringAssign(self, self, (uint)(_Ptr - DebugStringPtr(self)), _Count);
		}
		if (DebugStringGrow(self, _Count, true))
		{
			CharCopy(DebugStringPtr(self), _Ptr, _Count);
			DebugStringSetLength(self, _Count);
		}
		return self;
	}

	public unsafe static void DebugStringSetLength(std._DebugHeapBasicString* self, uint _Newsize)
	{
		sbyte nul = 0;
		*(int*)((nint)self + 20) = (int)_Newsize;
		CharAssign((sbyte*)((nint)DebugStringPtr(self) + (int)_Newsize), &nul);
	}

	public unsafe static void StringSetLength(std.basic_string* self, uint _Newsize)
	{
		sbyte nul = 0;
		*(int*)((nint)self + 20) = (int)_Newsize;
		CharAssign((sbyte*)((nint)StringPtr(self) + (int)_Newsize), &nul);
	}

	/// <summary>
	/// Reallocates to _Newsize rounded up to a multiple of 16, less one, keeping the first _Oldlen
	/// characters.
	/// </summary>
	public unsafe static void StringReallocate(std.basic_string* self, uint _Newsize, uint _Oldlen)
	{
		uint capacity = _Newsize | 15u;
		sbyte* ptr = AllocatorAllocate((std.allocator*)self, capacity + 1, null);
		if (0u < _Oldlen)
		{
			CharCopy(ptr, StringPtr(self), _Oldlen);
		}
		StringTidy(self, true);
		*(int*)((nint)self + 4) = (int)ptr;
		*(int*)((nint)self + 24) = (int)capacity;
		StringSetLength(self, _Oldlen);
	}

	public unsafe static void DebugStringReallocate(std._DebugHeapBasicString* self, uint _Newsize, uint _Oldlen)
	{
		uint capacity = _Newsize | 15u;
		sbyte* ptr = (sbyte*)@new(capacity + 1, null, null, 0);
		if (0u < _Oldlen)
		{
			CharCopy(ptr, DebugStringPtr(self), _Oldlen);
		}
		DebugStringTidy(self, true);
		*(int*)((nint)self + 4) = (int)ptr;
		*(int*)((nint)self + 24) = (int)capacity;
		DebugStringSetLength(self, _Oldlen);
	}

	public unsafe static void LocimpIncref(std.locale._Locimp* self)
	{
		std._Lockit lockit;
		LockitConstruct(&lockit, 0);
		++*(int*)((nint)self + 4);
		LockitDestroy(&lockit);
	}

	/// <summary>
	/// Returns the facet once its last reference is dropped, for the caller to delete.
	/// </summary>
	public unsafe static std.locale.facet* LocimpDecref(std.locale._Locimp* self)
	{
		std._Lockit lockit;
		LockitConstruct(&lockit, 0);
		int refs = --*(int*)((nint)self + 4);
		LockitDestroy(&lockit);
		return refs == 0 ? (std.locale.facet*)self : null;
	}

	public unsafe static void SentryBaseDestroy(std.basic_istream._Sentry_base* self)
	{
		std.basic_streambuf* buffer = IosRdbuf((std.basic_ios*)(*(int*)self + 8));
		if (buffer != null)
		{
			StreambufUnlock(buffer);
		}
	}

	/// <summary>
	/// The istream itself owns nothing; its basic_ios is ended by IosDestroy.
	/// </summary>
	public unsafe static void IstreamDestroy(std.basic_istream* self)
	{
	}

	public unsafe static void IosDestroy(std.basic_ios* self)
	{
		IosBaseDestroy((std.ios_base*)self);
	}

	/// <summary>
	/// Gets the ifstream's basic_ios, 96 bytes past its filebuf.
	/// </summary>
	public unsafe static void IfstreamDestroy(std.basic_ifstream* self)
	{
		std.basic_filebuf* filebuf = (std.basic_filebuf*)((nint)self - 96);
		_iobuf* file = (_iobuf*)(*(int*)((nint)filebuf + 92));
		if (*(bool*)((nint)filebuf + 84) && file != null && fclose(file) == 0)
		{
			FilebufInit(filebuf, null, 2);
		}
		if (*(int*)((nint)filebuf + 56) != 0)
		{
			LocaleDestroyAndDelete((std.locale*)(*(int*)((nint)filebuf + 56)), 1u);
		}
		MutexDestroy((std._Mutex*)((nint)filebuf + 4));
	}

	public unsafe static void FilebufInitCodecvt(std.basic_filebuf* self, std.codecvt* _Newpcvt)
	{
		*(int*)((nint)self + 60) = AlwaysNoConversion((std.codecvt_base*)_Newpcvt) ? 0 : (int)_Newpcvt;
	}

	public unsafe static std.codecvt* UseCodecvtFacet(std.locale* _Loc)
	{
		std.locale.facet* facet = LocaleGetFacet(_Loc, CodecvtId);
		if (facet == null)
		{
			bad_cast error;
			BadCastConstruct(&error, CString("bad cast\0"u8));
			_CxxThrowException(&error, null);
		}
		return (std.codecvt*)facet;
	}

	/// <summary>
	/// Sets the put area: its first and next slots to _First, its count to the room up to _Last.
	/// </summary>
	public unsafe static void StreambufSetPutArea(std.basic_streambuf* self, sbyte* _First, sbyte* _Last)
	{
		*(int*)(*(int*)((nint)self + 20)) = (int)_First;
		*(int*)(*(int*)((nint)self + 36)) = (int)_First;
		*(int*)(*(int*)((nint)self + 52)) = (int)(_Last - _First);
	}

	/// <summary>
	/// Sets the get area: its first and next slots, and its count of what is left from _Next to
	/// _Last.
	/// </summary>
	public unsafe static void StreambufSetGetArea(std.basic_streambuf* self, sbyte* _First, sbyte* _Next, sbyte* _Last)
	{
		*(int*)(*(int*)((nint)self + 16)) = (int)_First;
		*(int*)(*(int*)((nint)self + 32)) = (int)_Next;
		*(int*)(*(int*)((nint)self + 48)) = (int)(_Last - _Next);
	}
}
