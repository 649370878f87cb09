using System.Runtime.InteropServices;

// The C++ standard library types compiled into the program, kept opaque at their 32-bit sizes and
// read by offset, as Module does.
namespace std
{
	/// <summary>basic_string: chars inline from +4 up to 15, else a pointer at +4; size +20; capacity +24.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct basic_string { }

	/// <summary>The debug-heap basic_string, laid out as basic_string.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct _DebugHeapBasicString { }

	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct _DebugHeapString { }

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _String_val { }

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _DebugHeapString_val { }

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct allocator { }

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _DebugHeapAllocator { }

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct char_traits { }

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _String_base { }

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _DebugHeapTag_t { }

	/// <summary>A string iterator: the char pointer as an int.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct _String_iterator { }

	/// <summary>fpos: offset +0, file position (long) +8, conversion state +16.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct fpos { }

	/// <summary>State +4, exception mask +8, flags +12, locale pointer +32.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct ios_base { }

	/// <summary>basic_ios: an ios_base, then the stream buffer +40, tie +44 and fill +48.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 52)]
	internal struct basic_ios { }

	/// <summary>basic_streambuf: mutex +4, the get/put slots +8..+52, locale pointer +56.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 60)]
	internal struct basic_streambuf { }

	/// <summary>basic_filebuf: a streambuf, then codecvt +60, state0 +64, wrote +76, state +80, closef +84, FILE +92.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 96)]
	internal struct basic_filebuf { }

	/// <summary>basic_ifstream: the filebuf at +8, the basic_ios at +104.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 156)]
	internal struct basic_ifstream { }

	/// <summary>basic_istream: the basic_ios at +8.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 60)]
	internal struct basic_istream
	{
		/// <summary>The istream +0, ok +4.</summary>
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct sentry { }

		[StructLayout(LayoutKind.Sequential, Size = 4)]
		internal struct _Sentry_base { }
	}

	[StructLayout(LayoutKind.Sequential, Size = 56)]
	internal struct basic_ostream { }

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct _Mutex { }

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct _Lockit { }

	/// <summary>The _Locimp pointer as an int.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct locale
	{
		/// <summary>Reference count +4.</summary>
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct facet { }

		/// <summary>A facet (reference count +4) holding the facet table.</summary>
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct _Locimp { }

		[StructLayout(LayoutKind.Sequential, Size = 4)]
		internal struct id { }
	}

	internal struct _Locinfo { }

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct codecvt_base { }

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct codecvt { }

	/// <summary>ctype: its _Ctypevec at +8 (table +16, delete flag +20).</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct ctype { }

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct _Timevec { }

	/// <summary>The message string at +12.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct runtime_error { }
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _Ctypevec { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _Cvtvec { }

/// <summary>What the C runtime's exception holds: its message pointer at +4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct exception { }

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct bad_cast { }

internal struct _s__ThrowInfo { }

/// <summary>A C FILE, opaque.</summary>
internal struct _iobuf { }
