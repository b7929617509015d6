// Stand-in for the outside PDF split library that no registry serves: only the members that
// Program.cs calls, handing the page copying to PDFsharp.
using System;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace ExpertPdf.PDFSplit
{
	public class PDFSplitManager
	{
		public void ExtractPagesFromFileToFile(string sourceFile, string outFile, int startPage, int splitSize, bool repeatToEnd)
		{
			Extract(sourceFile, outFile, startPage, splitSize, repeatToEnd ? int.MaxValue : 1);
		}

		public void ExtractPagesFromFileToFile(string sourceFile, string outFile, int startPage, int splitSize, int repeatCount)
		{
			if (repeatCount < 1)
				throw new ArgumentException("Invalid repeat count " + repeatCount + ": it must be at least 1.");
			Extract(sourceFile, outFile, startPage, splitSize, repeatCount);
		}

		// Writes parts of splitSize pages from startPage on, at most maxParts of them; one part goes to
		// outFile itself, several to outFile's name with _1, _2, ... before its extension.
		private static void Extract(string sourceFile, string outFile, int startPage, int splitSize, int maxParts)
		{
			if (splitSize < 1)
				throw new ArgumentException("Invalid split size " + splitSize + ": it must be at least 1.");
			if (!File.Exists(sourceFile))
				throw new FileNotFoundException("The source pdf file was not found: " + sourceFile);
			using (PdfDocument source = PdfReader.Open(sourceFile, PdfDocumentOpenMode.Import))
			{
				int nPages = source.PageCount;
				if (startPage < 1 || startPage > nPages)
					throw new ArgumentException("Invalid start page " + startPage + ": the document has " + nPages + " pages.");
				int nParts = Math.Min(maxParts, (nPages - startPage) / splitSize + 1);
				for (int i = 0; i < nParts; ++i)
				{
					PdfDocument part = new PdfDocument();
					int nFirst = startPage - 1 + i * splitSize;
					for (int p = nFirst; p < nPages && p - nFirst < splitSize; ++p)
						part.AddPage(source.Pages[p]);
					string sName = Path.GetFileNameWithoutExtension(outFile) + "_" + (i + 1) + Path.GetExtension(outFile);
					part.Save(nParts == 1 ? outFile : Path.Combine(Path.GetDirectoryName(outFile), sName));
				}
			}
		}
	}
}
