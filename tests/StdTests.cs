/*
 * Exercises the program's string, stream, locale and character helpers on raw memory, reading
 * results back through the same fixed offsets Module uses. Objects are zeroed blocks from the
 * runtime's new, and strings are built one appended character at a time. Each test builds a case
 * whose expected value follows from one rule of the code under test.
 */
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

/// <summary>
/// The rules of the program's std pieces, through its own code and the C++ runtime's. Objects whose
/// addresses the code keeps in 32-bit fields come from the runtime's new, as the program's do.
/// </summary>
public unsafe class StdTests
{
	static T* New<T>(int size = 0) where T : unmanaged
	{
		// size gives a byte count for arrays or larger blocks, 0 meaning sizeof(T); zeroing makes
		// untouched fields read as 0.
		uint bytes = (uint)(size == 0 ? sizeof(T) : size);
		return (T*)Module.memset(Module.@new(bytes), 0, bytes);
	}

	static sbyte* Text(string text)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(text + "\0");
		sbyte* copy = New<sbyte>(bytes.Length);
		Marshal.Copy(bytes, 0, (nint)copy, bytes.Length);
		return copy;
	}

	static string Read(std.basic_string* s) => new string(Module.StringCStr(s));

	static string Read(std._DebugHeapBasicString* s) => new string(Module.DebugStringConstPtr(s));

	static std.basic_string* String(string text)
	{
		std.basic_string* s = New<std.basic_string>();
		Module.StringTidy(s, false);
		foreach (char c in text)
		{
			Module.StringAppend(s, 1u, (sbyte)c);
		}
		return s;
	}

	[Fact]
	public void StringGrowsPastFifteenKeepingItsContent()
	{
		std.basic_string* s = String("abcdefghij");
		Module.StringAppend(s, 10u, (sbyte)'k');
		Assert.Equal("abcdefghijkkkkkkkkkk", Read(s));
		// 31 is 20 | 15, StringReallocate's rounding for the 20 characters after the append.
		Assert.Equal(31, *(int*)((nint)s + 24));
	}

	[Fact]
	public void StringEraseClampsTheCountToWhatRemains()
	{
		std.basic_string* s = String("0123456789");
		// Offset 7 leaves 3 characters, so a count of 5 erases only those; at offset 7, now the
		// size, nothing more is erased.
		Module.StringErase(s, 7u, 5u);
		Assert.Equal("0123456", Read(s));
		Module.StringErase(s, 7u, 1u);
		Assert.Equal(7u, Module.StringSize(s));
	}

	[Fact]
	public void StringSelfAssignmentKeepsTheRangeErasingTailThenHead()
	{
		std.basic_string* s = String("abcdefghijklmnopqrst");
		// Self-assignment at offset 2 for 5 keeps "cdefg"; the second copies from offset 1 to the
		// end, "defg".
		Module.StringAssign(s, s, 2u, 5u);
		Assert.Equal("cdefg", Read(s));
		std.basic_string* t = String("xyz");
		Module.StringAssign(t, s, 1u, Module.StringNpos);
		Assert.Equal("defg", Read(t));
	}

	[Fact]
	public void DebugStringConstructorsAndAssignFromInside()
	{
		std._DebugHeapBasicString* empty = Module.DebugStringConstruct(New<std._DebugHeapBasicString>());
		std._DebugHeapBasicString* text = Module.DebugStringConstruct(New<std._DebugHeapBasicString>(), Text("a debug-heap string"));
		std._DebugHeapBasicString* copy = Module.DebugStringConstruct(New<std._DebugHeapBasicString>(), text);
		Assert.Equal("", Read(empty));
		Assert.Equal("a debug-heap string", Read(text));
		Assert.Equal("a debug-heap string", Read(copy));
		Assert.NotEqual((nint)Module.DebugStringPtr(text), (nint)Module.DebugStringPtr(copy));
		// The pointer lies inside copy, so its offset 2 is used: characters 2 to 6 of "a
		// debug-heap string" are "debug"; erasing 9 at 1 then clamps to the 4 left, leaving "d".
		Module.DebugStringAssign(copy, Module.DebugStringPtr(copy) + 2, 5u);
		Assert.Equal("debug", Read(copy));
		Module.DebugStringErase(copy, 1u, 9u);
		Assert.Equal("d", Read(copy));
	}

	[Fact]
	public void IosWithoutABufferStaysBadAndFailMasksOnlyFailAndBad()
	{
		std.basic_ios* ios = New<std.basic_ios>();
		// With no buffer the state is 4 and clearing keeps it 4; once a buffer sits at +40, state
		// 1 is not fail but 1 | 2 = 3 is.
		Module.IosInit(ios, null, false);
		Assert.Equal(4, Module.IosRdstate((std.ios_base*)ios));
		Module.IosClear(ios, 0, false);
		Assert.Equal(4, Module.IosRdstate((std.ios_base*)ios));
		Assert.True(Module.IosFail((std.ios_base*)ios));
		*(int*)((nint)ios + 40) = (int)New<std.basic_filebuf>();
		Module.IosClear(ios, 1, false);
		Assert.False(Module.IosGood((std.ios_base*)ios));
		Assert.False(Module.IosFail((std.ios_base*)ios));
		Module.IosSetState(ios, 2, false);
		Assert.Equal(3, Module.IosRdstate((std.ios_base*)ios));
		Assert.True(Module.IosFail((std.ios_base*)ios));
		Module.IosClear(ios, 0, false);
		Assert.True(Module.IosGood((std.ios_base*)ios));
	}

	[Fact]
	public void FposOffsetAddsTheTruncatedFilePositionAndSeekingTheBaseBufferFails()
	{
		std.fpos pos;
		// FposOffset keeps the low 32 bits of 0x1_0000_0007, giving 7; the base seekoff, given a
		// null buffer, sets -1.
		Module.FposConstruct(&pos, 0, 0x1_0000_0007L);
		Assert.Equal(7, Module.FposOffset(&pos));
		Module.StreambufSeekoff(null, &pos, 3, 0, 1);
		Assert.Equal(-1, Module.FposOffset(&pos));
	}

	[Fact]
	public void FilebufInitWithoutAFileClearsItsOwnAreas()
	{
		std.basic_filebuf* buffer = New<std.basic_filebuf>();
		// Filling with 0x55 first shows each zero below was written by FilebufInit; without a
		// file, +16 and +52 point at the filebuf's own +8 and +44.
		Module.memset(buffer, 0x55, 96u);
		Module.FilebufInit(buffer, null, 0);
		Assert.False(*(bool*)((nint)buffer + 84));
		Assert.Equal(0, *(int*)((nint)buffer + 92));
		Assert.Equal((int)((nint)buffer + 8), *(int*)((nint)buffer + 16));
		Assert.Equal((int)((nint)buffer + 44), *(int*)((nint)buffer + 52));
		foreach (int offset in new[] { 8, 12, 24, 28, 40, 44 })
		{
			Assert.Equal(0, *(int*)((nint)buffer + offset));
		}
		Assert.Equal(0, *(int*)((nint)buffer + 60));
	}

	[Fact]
	public void FilebufOnAFileBuffersAsSetbufChooses()
	{
		string path = Path.GetTempFileName();
		_iobuf* file = Module.OpenFile(Text(path), 2);
		Assert.True(file != null);
		std.basic_filebuf* buffer = New<std.basic_filebuf>();
		Module.FilebufInit(buffer, file, 1);
		Assert.True(*(bool*)((nint)buffer + 84));
		Assert.Equal((int)file, *(int*)((nint)buffer + 92));
		// With a file, the get slot at +16 points into the FILE at +8, so area changes reach the C
		// stream's own fields.
		Assert.Equal((int)((nint)file + 8), *(int*)((nint)buffer + 16));

		// Unbuffered, 'a' reaches disk at once; with a 64-byte buffer 'b' waits for fclose. A
		// filebuf without a file returns null.
		Assert.True(Module.FilebufSetbuf(buffer, null, 0) == buffer);
		Module.FilePutChar((sbyte)'a', file);
		Assert.Equal(1, new FileInfo(path).Length);
		Assert.True(Module.FilebufSetbuf(buffer, New<sbyte>(64), 64) == buffer);
		Module.FilePutChar((sbyte)'b', file);
		Assert.Equal(1, new FileInfo(path).Length);
		Module.fclose(file);
		Assert.Equal("ab", File.ReadAllText(path));
		Assert.True(Module.FilebufSetbuf(New<std.basic_filebuf>(), null, 0) == null);
	}

	[Fact]
	public void ImbueKeepsNoCodecvtThatNeverConverts()
	{
		std.basic_filebuf* buffer = New<std.basic_filebuf>();
		std.locale* locale = Module.LocaleConstruct(New<std.locale>());
		*(int*)((nint)buffer + 60) = 1;
		Module.FilebufImbue(buffer, locale);
		Assert.Equal(0, *(int*)((nint)buffer + 60));
		Assert.True(Module.UseCodecvtFacet(locale) != null);
	}

	static int References(std.locale* locale) => *(int*)(*(int*)locale + 4);

	[Fact]
	public void LocaleCopyAssignAndDestroyKeepTheReferenceCount()
	{
		std.locale* first = Module.LocaleConstruct(New<std.locale>());
		int references = References(first);
		std.locale* copy = Module.LocaleConstruct(New<std.locale>(), first);
		Assert.Equal(references + 1, References(first));
		Module.LocaleAssign(copy, copy);
		Assert.Equal(references + 1, References(first));

		// A fake 8-byte _Locimp with count 1: assigning first over it drops it to 0 and gives
		// first one more reference.
		int* other = New<int>(8);
		other[1] = 1;
		std.locale* second = New<std.locale>();
		*(int*)second = (int)other;
		Module.LocaleAssign(second, first);
		Assert.Equal(0, other[1]);
		Assert.Equal(references + 2, References(first));
		Module.LocaleDestroy(second);
		Module.LocaleDestroy(copy);
		Assert.Equal(references, References(first));
	}

	[Fact]
	public void CodecvtLengthIsTheSmallerAndNoConversionConsumesNothing()
	{
		sbyte* text = Text("0123456789");
		// The smaller of count and range: min(4, 10) = 4, min(20, 10) = 10.
		Assert.Equal(4, Module.CodecvtLength(null, null, text, text + 10, 4u));
		Assert.Equal(10, Module.CodecvtLength(null, null, text, text + 10, 20u));
		sbyte** mids = (sbyte**)New<nint>(16);
		sbyte* to = New<sbyte>(16);
		// 3 is the no-conversion result: nothing is consumed, so both next pointers stay at their
		// range starts.
		Assert.Equal(3, Module.CodecvtIn(null, null, text, text + 10, mids, to, to + 16, mids + 1));
		Assert.Equal((nint)text, (nint)mids[0]);
		Assert.Equal((nint)to, (nint)mids[1]);
	}

	[Fact]
	public void CtypeConvertsARangeInPlace()
	{
		std.ctype* ctype = New<std.ctype>();
		sbyte* text = Text("Mixed Case 9!");
		// A zeroed ctype suffices; only letters change, and ToLower over the first 5 changes only
		// "MIXED".
		Assert.True(Module.CtypeToUpper(ctype, text, text + 13) == text + 13);
		Assert.Equal("MIXED CASE 9!", new string(text));
		Module.CtypeToLower(ctype, text, text + 5);
		Assert.Equal("mixed CASE 9!", new string(text));
	}

	[Fact]
	public void CharTraitsKeepHighCharactersApartFromEof()
	{
		sbyte high = -1;
		int eof = -1;
		int seven = 7;
		// Char -1 widens to 255, so a 0xFF byte is never taken for EOF; NotEof maps EOF to 0 and
		// passes others through.
		Assert.Equal(255, Module.CharToInt(&high));
		Assert.Equal(0, Module.NotEof(&eof));
		Assert.Equal(7, Module.NotEof(&seven));
	}

	[Fact]
	public void FileGetAndUngetCharReadAHighCharacterAsOne()
	{
		string path = Path.GetTempFileName();
		File.WriteAllBytes(path, new byte[] { (byte)'A', 0xFF });
		_iobuf* file = Module.OpenFile(Text(path), 1);
		sbyte ch;
		Assert.True(Module.FileGetChar(&ch, file));
		Assert.Equal((sbyte)'A', ch);
		Assert.True(Module.FileGetChar(&ch, file));
		// 0xFF reads as -1 yet FileGetChar still returns true; only the real end returns false.
		Assert.Equal(-1, ch);
		Assert.True(Module.FileUngetChar(&ch, file));
		Assert.True(Module.FileGetChar(&ch, file));
		Assert.Equal(-1, ch);
		Assert.False(Module.FileGetChar(&ch, file));
		Module.fclose(file);
	}
}
