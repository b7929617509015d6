/*
 * Tests the DallaTo program end to end by invoking its entry point with command-line switches and
 * capturing what it prints. Split builds a fresh five-page PDF whose page widths encode page
 * numbers, runs the program on it, and reports each written part with its pages, so each case
 * compares printed text and files as plain strings. Argument errors must print a message and the
 * usage text; split errors must print a message and leave no parts.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

public class ProgramTests
{
	static string Run(params string[] args)
	{
		StringWriter output = new StringWriter();
		// Redirecting the console first lets the returned string hold everything the entry point
		// printed.
		Console.SetOut(output);
		Assembly.Load("DallaTo").EntryPoint.Invoke(null, new object[] { args });
		return output.ToString();
	}

	// Runs the program on a new 5-page PDF, page n being n*100 points wide, in a folder whose name has a
	// space; gives what it printed, and each file it wrote as "name:page,page".
	static string Split(string[] args, out string files)
	{
		// The space in the folder name checks that the quoted /pdf and /out paths survive argument
		// parsing.
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + " x");
		Directory.CreateDirectory(dir);
		PdfDocument doc = new PdfDocument();
		for (int i = 1; i <= 5; ++i)
			doc.AddPage().Width = XUnit.FromPoint(i * 100);
		doc.Save(Path.Combine(dir, "in.pdf"));
		string output = Run(new[] { "/pdf:\"" + dir + "/in.pdf\"", "/out:\"" + dir + "/part.pdf\"" }.Concat(args).ToArray());
		// Sorting by path keeps the part order stable, so the expected strings can list part_1
		// before part_2.
		files = string.Join(" ", Directory.GetFiles(dir).Where(f => !f.EndsWith("in.pdf")).OrderBy(f => f).Select(f =>
			Path.GetFileName(f) + ":" + string.Join(",", PdfReader.Open(f, PdfDocumentOpenMode.Import).Pages.Cast<PdfPage>().Select(p => p.Width.Point / 100))));
		return output;
	}

	/// <summary>
	/// With startpage 4 and repeatcount 9, only pages 4 and 5 remain, so just two parts are
	/// expected.
	/// </summary>
	[Theory]
	[InlineData("part_1.pdf:2,3,4 part_2.pdf:5", "/startpage:2", "/splitsize:3")]
	[InlineData("part_1.pdf:2 part_2.pdf:3", "/startpage:2", "/repeatcount:2")]
	[InlineData("part_1.pdf:4 part_2.pdf:5", "/startpage:4", "/repeatcount:9")]
	[InlineData("part.pdf:1,2", "/splitsize:2", "/repeatcount:1")]
	public void WritesTheParts(string expected, params string[] args)
	{
		// A successful split prints nothing.
		Assert.Equal("", Split(args, out string files));
		Assert.Equal(expected, files);
	}

	[Theory]
	[InlineData("")]
	[InlineData("Invalid source pdf file name.", "/pdf:")]
	[InlineData("Invalid start page number.", "/startpage:x")]
	[InlineData("Invalid split size.", "/splitsize:x")]
	[InlineData("Invalid repeat count.", "/repeatcount:x")]
	[InlineData("The source pdf file is not specified.", "/out:a.pdf")]
	public void PrintsArgumentErrorsAndUsage(string message, params string[] args)
	{
		string output = Run(args);
		Assert.StartsWith(message, output);
		Assert.Contains("Usage: DallaTo.exe /pdf:", output);
	}

	[Theory]
	[InlineData("not found: nothere.pdf", "/pdf:nothere.pdf")]
	[InlineData("Invalid start page 0", "/startpage:0")]
	[InlineData("Invalid start page 6", "/startpage:6")]
	[InlineData("Invalid split size 0", "/splitsize:0")]
	[InlineData("Invalid repeat count 0", "/repeatcount:0")]
	public void PrintsSplitErrorsAndWritesNothing(string message, params string[] args)
	{
		Assert.Contains(message, Split(args, out string files));
		// A failed split must not leave even a partial part file.
		Assert.Equal("", files);
	}
}
