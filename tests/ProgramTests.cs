/*
 * Checks the viewer end to end. Two tests start Module.dll as its own process and watch its window
 * or error output; the rest call Module directly, opening the real window so WM_CREATE makes a GL
 * context current on the test thread, then closing it with WM_CLOSE. Data comes from the
 * repository's Data folder, found by walking up from the build output, or from a temporary folder
 * the test builds.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using Xunit;

// The tests change the working directory and share the program's static state and GL thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the program does on the X display that the test run provides: the GL ones on this thread
/// through the program's own window set-up, start and errors as the program itself.
/// </summary>
public unsafe class ProgramTests
{
	[DllImport("opengl32")]
	static extern void glReadPixels(int x, int y, int width, int height, uint format, uint type, byte* pixels);

	[DllImport("opengl32")]
	static extern void glGetIntegerv(uint name, int* values);

	[DllImport("opengl32")]
	static extern void glGetTexLevelParameteriv(uint target, int level, uint name, int* value);

	[DllImport("opengl32")]
	static extern void glGetTexImage(uint target, int level, uint format, uint type, byte* pixels);

	static readonly string Root = FindRoot();

	/// <summary>
	/// If no parent holds Data/model.obj, Parent becomes null and FullName throws, so Root's
	/// initialiser fails every test.
	/// </summary>
	static string FindRoot()
	{
		var dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(dir.FullName, "Data", "model.obj")))
		{
			dir = dir.Parent;
		}
		return dir.FullName;
	}

	/// <summary>
	/// Runs <paramref name="action"/> with <paramref name="dir"/> as the working directory, where the
	/// program finds its Data/ files.
	/// </summary>
	static void InDirectory(string dir, Action action)
	{
		// Restored in finally, so a failing action doesn't leave later tests in the wrong folder.
		string before = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(dir);
		try
		{
			action();
		}
		finally
		{
			Directory.SetCurrentDirectory(before);
		}
	}

	/// <summary>
	/// Creates the program's window in <paramref name="dir"/>, runs <paramref name="check"/> with its
	/// GL context current here, then closes it.
	/// </summary>
	static void InWindow(string dir, Action check)
	{
		InDirectory(dir, () =>
		{
			Assert.True(Module.CreateGLWindow(null, 1));
			try
			{
				check();
			}
			finally
			{
				// WM_CLOSE runs WndProc's teardown synchronously, deleting the context and
				// restoring the display before the next test.
				Module.SendMessageA(Module.hWnd, 16u, 0u, 0);
			}
		});
	}

	static string TempDataDir()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(Path.Combine(dir, "Data"));
		return dir;
	}

	static Process Start(string dir)
	{
		// Running in dir makes the program's relative Data paths resolve there; standard error is
		// captured for the error test.
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Module.dll"))
		{
			WorkingDirectory = dir,
			RedirectStandardError = true,
		};
		return Process.Start(start);
	}

	static string[] ViewerWindows()
	{
		// xdotool matches titles as a regular expression, so ^...$ takes only windows titled
		// exactly Model Viewer, one id per line.
		using var search = Process.Start(new ProcessStartInfo("xdotool", "search --name \"^Model Viewer$\"") { RedirectStandardOutput = true });
		string output = search.StandardOutput.ReadToEnd();
		search.WaitForExit();
		return output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void StartOpensTheWindowAndEscapeEndsItWithZero()
	{
		// Windows already open are noted first, so only the new process's window is picked; the
		// loop waits at most 300 × 100 ms = 30 s.
		string[] before = ViewerWindows();
		using Process program = Start(Root);
		string window = null;
		for (int i = 0; i < 300 && window == null; i++)
		{
			Thread.Sleep(100);
			window = ViewerWindows().Except(before).FirstOrDefault();
		}
		Assert.NotNull(window);
		// Escape's key-down sets keys[27], the main loop sends WM_CLOSE, and PostQuitMessage(0)
		// becomes exit code 0.
		Process.Start("xdotool", $"keydown --window {window} Escape").WaitForExit();
		Assert.True(program.WaitForExit(30000));
		Assert.Equal(0, program.ExitCode);
	}

	[Fact]
	public void DrawShowsTheClearColourAtACornerAndTheModelAtTheCentre()
	{
		InWindow(Root, () =>
		{
			byte* corner = stackalloc byte[3];
			byte* centre = stackalloc byte[3];
			// Nothing swaps buffers, so the pixels read are from the frame just drawn; (320, 240)
			// is the middle of 640 by 480.
			Module.DrawGLScene();
			glReadPixels(2, 2, 1, 1, 6407u, 5121u, corner);
			glReadPixels(320, 240, 1, 1, 6407u, 5121u, centre);
			AssertColour(corner, 0.3f, 0.6f, 0.9f);
			AssertColour(centre, 1f, 1f, 1f);
		});
	}

	static void AssertColour(byte* pixel, float red, float green, float blue)
	{
		// One step either side of the scaled value: 0.3 × 255 = 76.5 accepts 76 and 77.
		Assert.InRange(pixel[0], red * 255 - 1, red * 255 + 1);
		Assert.InRange(pixel[1], green * 255 - 1, green * 255 + 1);
		Assert.InRange(pixel[2], blue * 255 - 1, blue * 255 + 1);
	}

	[Fact]
	public void ResizeSetsTheViewportAndAZeroHeightGivesOne()
	{
		InWindow(Root, () =>
		{
			int* viewport = stackalloc int[4];
			Module.SendMessageA(Module.hWnd, 5u, 0u, 200 | 100 << 16);
			glGetIntegerv(2978u, viewport);
			Assert.Equal(new[] { 0, 0, 200, 100 }, new Span<int>(viewport, 4).ToArray());
			// 320 alone has height 0 in the high word, and the viewport is expected to come out
			// 320 by 1.
			Module.SendMessageA(Module.hWnd, 5u, 0u, 320);
			glGetIntegerv(2978u, viewport);
			Assert.Equal(new[] { 0, 0, 320, 1 }, new Span<int>(viewport, 4).ToArray());
		});
	}

	[Fact]
	public void TextureIsTheBmpInRgbBound()
	{
		string dir = TempDataDir();
		File.Copy(Path.Combine(Root, "Data", "model.obj"), Path.Combine(dir, "Data", "model.obj"));
		// 4x2 pixels, stored bottom row first as BGR: the first (10, 20, 30), the rest grey.
		byte[] pixels = Enumerable.Repeat((byte)128, 24).ToArray();
		pixels[0] = 30;
		pixels[1] = 20;
		pixels[2] = 10;
		// A 54-byte BMP header: data at 54, a 40-byte info header, width 4, height 2, one plane,
		// 24 bits; rows of 4 × 3 = 12 bytes need no padding.
		byte[] header = new byte[54];
		header[0] = (byte)'B';
		header[1] = (byte)'M';
		BitConverter.GetBytes(54).CopyTo(header, 10);
		BitConverter.GetBytes(40).CopyTo(header, 14);
		BitConverter.GetBytes(4).CopyTo(header, 18);
		BitConverter.GetBytes(2).CopyTo(header, 22);
		BitConverter.GetBytes((short)1).CopyTo(header, 26);
		BitConverter.GetBytes((short)24).CopyTo(header, 28);
		File.WriteAllBytes(Path.Combine(dir, "Data", "texture.bmp"), header.Concat(pixels).ToArray());
		InWindow(dir, () =>
		{
			int bound, width, height;
			byte* texels = stackalloc byte[24];
			glGetIntegerv(32873u, &bound);
			glGetTexLevelParameteriv(3553u, 0, 4096u, &width);
			glGetTexLevelParameteriv(3553u, 0, 4097u, &height);
			glGetTexImage(3553u, 0, 6407u, 5121u, texels);
			Assert.Equal((int)Module.texture, bound);
			Assert.Equal((4, 2), (width, height));
			// The first stored pixel, BGR 30, 20, 10, must come back first as RGB 10, 20, 30, then
			// the next pixel's grey.
			Assert.Equal(new[] { 10, 20, 30, 128 }, new int[] { texels[0], texels[1], texels[2], texels[3] });
		});
	}

	[Fact]
	public void ModelReadsVerticesCoordinatesNormalsAndFaces()
	{
		string dir = TempDataDir();
		// Covers a CRLF comment line, an unknown "o" key, a blank line, a two-value vt, a CRLF vn,
		// a three-corner face and a last line with no newline.
		File.WriteAllText(Path.Combine(dir, "Data", "model.obj"),
			"# a triangle and a quad\r\n" +
			"o shape\n" +
			"v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 -2.5\n\n" +
			"vt 0.25 0.75\n" +
			"vt 1 0 0.5\n" +
			"vn 0 0 1\r\n" +
			"f 1/1/1 2/2/1 3/2/1\n" +
			"f 1/1/1 2/2/1 3/2/1 4/1/1");
		InDirectory(dir, () => Assert.True(Module.LoadModel()));
		Assert.Equal((4, 2, 1, 2), (Module.VertexCount, Module.TextureCount, Module.NormalCount, Module.FaceCount));
		Assert.Equal(-2.5f, Module.GetVertex(Module.VertexXYZ + 3, 2));
		Assert.Equal(1f, Module.GetVertex(Module.VertexXYZ + 2, 1));
		Assert.Equal((0.25f, 0.75f, 0f), (Module.GetTextureCoord(Module.TextureXYZ, 0), Module.GetTextureCoord(Module.TextureXYZ, 1), Module.GetTextureCoord(Module.TextureXYZ, 2)));
		Assert.Equal(0.5f, Module.GetTextureCoord(Module.TextureXYZ + 1, 2));
		Assert.Equal(1f, *((float*)Module.NormalXYZ + 2));
		int[] triangle = Enumerable.Range(0, 12).Select(i => Module.GetFace(Module.Faces, i)).ToArray();
		int[] quad = Enumerable.Range(0, 12).Select(i => Module.GetFace(Module.Faces + 1, i)).ToArray();
		// The triangle's fourth corner repeats the third, (2, 1, 0); "4/1/1" becomes (3, 0, 0)
		// after the 0-based shift.
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 0, 2, 1, 0, 2, 1, 0 }, triangle);
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 0, 2, 1, 0, 3, 0, 0 }, quad);
	}

	[Fact]
	public void AMissingModelFileShowsItsMessageAndEndsWithoutACrash()
	{
		string dir = TempDataDir();
		// Only the texture is copied, so WM_CREATE fails at the model; its message is expected on
		// standard error and Fail's PostQuitMessage(0) gives exit code 0.
		File.Copy(Path.Combine(Root, "Data", "texture.bmp"), Path.Combine(dir, "Data", "texture.bmp"));
		using Process program = Start(dir);
		string errors = program.StandardError.ReadToEnd();
		Assert.True(program.WaitForExit(30000));
		Assert.Contains("Can't Load Data/model.obj.", errors);
		Assert.Equal(0, program.ExitCode);
	}
}
