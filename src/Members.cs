internal partial class Module
{
	/// <summary>
	/// npos for the string and the debug-heap string.
	/// </summary>
	public static uint dc = uint.MaxValue;

	public static uint ej = uint.MaxValue;

	public static int _BADOFF = -1;

	public static long _Fpz = 0L;

	/// <summary>
	/// The initial conversion state of fpos and of the filebuf.
	/// </summary>
	public static int ed = 0;

	public static int cb = 0;

	/// <summary>
	/// The codecvt's locale::id, as the C++ runtime numbers it in the default locale's facet table.
	/// </summary>
	public static uint CodecvtId = 1u;

	public unsafe static std.x* jl(std.x* self)
	{
		DebugStringTidy(self, false);
		return self;
	}

	public unsafe static std.x* jl(std.x* self, std.x* _Right)
	{
		DebugStringTidy(self, false);
		DebugStringAssign(self, _Right, 0u, ej);
		return self;
	}

	public unsafe static std.x* jl(std.x* self, sbyte* _Ptr)
	{
		DebugStringTidy(self, false);
		DebugStringAssign(self, _Ptr);
		return self;
	}

	/// <summary>
	/// A pointer inside the string itself assigns from its own offset, so the source is never freed
	/// by the growth below.
	/// </summary>
	public unsafe static std.x* lp(std.x* self, sbyte* _Ptr, uint _Count)
	{
		if (DebugStringInside(self, _Ptr))
		{
			return DebugStringAssign(self, self, (uint)(_Ptr - DebugStringPtr(self)), _Count);
		}
		if (DebugStringGrow(self, _Count, true))
		{
			CharCopy(DebugStringPtr(self), _Ptr, _Count);
			nn(self, _Count);
		}
		return self;
	}

	public unsafe static void nn(std.x* self, uint _Newsize)
	{
		sbyte nul = 0;
		*(int*)((nint)self + 20) = (int)_Newsize;
		CharAssign((sbyte*)((nint)DebugStringPtr(self) + (int)_Newsize), &nul);
	}

	public unsafe static void nj(std.k* self, uint _Newsize)
	{
		sbyte nul = 0;
		*(int*)((nint)self + 20) = (int)_Newsize;
		CharAssign((sbyte*)((nint)StringPtr(self) + (int)_Newsize), &nul);
	}

	/// <summary>
	/// Reallocates to _Newsize rounded up to a multiple of 16, less one, keeping the first _Oldlen
	/// characters.
	/// </summary>
	public unsafe static void nz(std.k* self, uint _Newsize, uint _Oldlen)
	{
		uint capacity = _Newsize | 15u;
		sbyte* ptr = AllocatorAllocate((std.v*)self, capacity + 1, null);
		if (0u < _Oldlen)
		{
			CharCopy(ptr, StringPtr(self), _Oldlen);
		}
		StringTidy(self, true);
		*(int*)((nint)self + 4) = (int)ptr;
		*(int*)((nint)self + 24) = (int)capacity;
		nj(self, _Oldlen);
	}

	public unsafe static void ob(std.x* self, uint _Newsize, uint _Oldlen)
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
		nn(self, _Oldlen);
	}

	public unsafe static void gw(std.locale._Locimp* self)
	{
		std._Lockit lockit;
		LockitConstruct(&lockit, 0);
		++*(int*)((nint)self + 4);
		LockitDestroy(&lockit);
	}

	/// <summary>
	/// Returns the facet once its last reference is dropped, for the caller to delete.
	/// </summary>
	public unsafe static std.locale.facet* gx(std.locale._Locimp* self)
	{
		std._Lockit lockit;
		LockitConstruct(&lockit, 0);
		int refs = --*(int*)((nint)self + 4);
		LockitDestroy(&lockit);
		return refs == 0 ? (std.locale.facet*)self : null;
	}

	public unsafe static void jt(std.p._Sentry_base* self)
	{
		std.z* buffer = IosRdbuf((std.y*)(*(int*)self + 8));
		if (buffer != null)
		{
			StreambufUnlock(buffer);
		}
	}

	/// <summary>
	/// The istream itself owns nothing; its basic_ios is ended by jo.
	/// </summary>
	public unsafe static void jr(std.p* self)
	{
	}

	public unsafe static void jo(std.y* self)
	{
		IosBaseDestroy((std.ios_base*)self);
	}

	/// <summary>
	/// Gets the ifstream's basic_ios, 96 bytes past its filebuf.
	/// </summary>
	public unsafe static void km(std.u* self)
	{
		std.ab* filebuf = (std.ab*)((nint)self - 96);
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

	public unsafe static void mz(std.ab* self, std.af* _Newpcvt)
	{
		*(int*)((nint)self + 60) = AlwaysNoConversion((std.codecvt_base*)_Newpcvt) ? 0 : (int)_Newpcvt;
	}

	public unsafe static std.af* oj(std.locale* _Loc)
	{
		std.locale.facet* facet = LocaleGetFacet(_Loc, CodecvtId);
		if (facet == null)
		{
			bad_cast error;
			BadCastConstruct(&error, CString("bad cast\0"u8));
			_CxxThrowException(&error, null);
		}
		return (std.af*)facet;
	}

	/// <summary>
	/// Sets the put area: its first and next slots to _First, its count to the room up to _Last.
	/// </summary>
	public unsafe static void od(std.z* self, sbyte* _First, sbyte* _Last)
	{
		*(int*)(*(int*)((nint)self + 20)) = (int)_First;
		*(int*)(*(int*)((nint)self + 36)) = (int)_First;
		*(int*)(*(int*)((nint)self + 52)) = (int)(_Last - _First);
	}

	/// <summary>
	/// Sets the get area: its first and next slots, and its count of what is left from _Next to
	/// _Last.
	/// </summary>
	public unsafe static void mp(std.z* self, sbyte* _First, sbyte* _Next, sbyte* _Last)
	{
		*(int*)(*(int*)((nint)self + 16)) = (int)_First;
		*(int*)(*(int*)((nint)self + 32)) = (int)_Next;
		*(int*)(*(int*)((nint)self + 48)) = (int)(_Last - _Next);
	}
}
