/*
 * Splits a source PDF by reading switch-style command-line arguments and passing them to the
 * ExpertPdf split manager. Main checks every argument against each known prefix and keeps a
 * default for any value not given. It prints usage through InvalidArguments when the source is
 * missing or a value can't be used. RemoveQuotes strips surrounding quotes from file-name values
 * before they are trimmed.
 */
using System;



namespace SplitPdfDemo
{
	class Program
	{

		static void Main(string[] args)
		{


			if (args.Length == 0)
			{
				InvalidArguments();
			}
			else
			{
				// default parameters which can be changed through command line operations
				string sOutputFile = "SplitDocument.pdf";
				string sSourcePdfFile = null;

				int nStartPage = 1;
				int nSplitSize = 1;
				bool bRepeatToEnd = true;
				int nRepeatCount = 1;


				// Each argument is tested against every prefix, and arguments that match none are
				// ignored; if a switch repeats, its last occurrence wins.
				for (int i = 0; i < args.Length; ++i)
				{
					string sArg = args[i];

					if (sArg.StartsWith("/pdf:"))
					{
						string sTmp = sArg.Substring("/pdf:".Length, sArg.Length - "/pdf:".Length);
						// Quotes are removed before trimming, so /pdf:"a b.pdf" yields a b.pdf,
						// but a quote that follows a leading space stays.
						sTmp = RemoveQuotes(sTmp).Trim();
						if (sTmp != null && sTmp.Length > 0)
							sSourcePdfFile = sTmp;
						else
						{
							Console.WriteLine("Invalid source pdf file name.");
							InvalidArguments();
							return;
						}
					}
					if (sArg.StartsWith("/out:"))
					{
						string sTmp = sArg.Substring("/out:".Length, sArg.Length - "/out:".Length);
						sTmp = RemoveQuotes(sTmp).Trim();
						// An empty /out: value keeps the default output name instead of failing.
						if (sTmp != null && sTmp.Length > 0)
							sOutputFile = sTmp;
					}
					if (sArg.StartsWith("/startpage:"))
					{
						string sTmp = sArg.Substring("/startpage:".Length, sArg.Length - "/startpage:".Length);
						// Int32.Parse throws on non-numeric or out-of-range text, which is
						// reported and ends the run.
						try
						{
							nStartPage = Int32.Parse(sTmp);
						}
						catch (Exception e)
						{
							Console.WriteLine("Invalid start page number.");
							InvalidArguments();
							return;
						}
					}
					if (sArg.StartsWith("/splitsize:"))
					{
						string sTmp = sArg.Substring("/splitsize:".Length, sArg.Length - "/splitsize:".Length);
						try
						{
							nSplitSize = Int32.Parse(sTmp);
						}
						catch (Exception e)
						{
							Console.WriteLine("Invalid split size.");
							InvalidArguments();
							return;
						}
					}

					if (sArg.StartsWith("/repeatcount:"))
					{
						string sTmp = sArg.Substring("/repeatcount:".Length, sArg.Length - "/repeatcount:".Length);
						try
						{
							nRepeatCount = Int32.Parse(sTmp);
						}
						catch (Exception e)
						{
							Console.WriteLine("Invalid repeat count.");
							InvalidArguments();
							return;
						}
						// Any /repeatcount, wherever it appears, turns off repeating to the end.
						bRepeatToEnd = false;
					}
				}

				if (sSourcePdfFile == null)
				{
					Console.WriteLine("The source pdf file is not specified.");
					InvalidArguments();
				}
				else
				{
					ExpertPdf.PDFSplit.PDFSplitManager manager = new ExpertPdf.PDFSplit.PDFSplitManager();

					// Without /repeatcount the overload taking true is used; otherwise the parsed
					// count is passed.
					try
					{
						// split the file
						if (bRepeatToEnd)
							manager.ExtractPagesFromFileToFile(sSourcePdfFile, sOutputFile, nStartPage, nSplitSize, true);
						else
							manager.ExtractPagesFromFileToFile(sSourcePdfFile, sOutputFile, nStartPage, nSplitSize, nRepeatCount);
					}
					catch (Exception e)
					{
						// Split failures are only printed, so Main still returns normally.
						Console.WriteLine(e.Message);
					}

				}

			}


		}



		/// <summary>
		/// Removes at most one leading and one trailing double quote; a lone quote becomes an empty
		/// string, and the argument must not be null.
		/// </summary>
		public static string RemoveQuotes(string quotedString)
		{
			string sRes = quotedString;
			if (sRes.StartsWith("\""))
			{
				sRes = sRes.Substring(1, sRes.Length - 1);
			}
			if (sRes.EndsWith("\""))
			{
				sRes = sRes.Substring(0, sRes.Length - 1);
			}

			return sRes;

		}




		private static void InvalidArguments()
		{
			Console.WriteLine("");
			Console.WriteLine(@"Usage: DallaTo.exe /pdf:source_pdf_file [/startpage:start_page_number] [/splitsize:split_page_count] [/repeatcount:repeat_count] /out:out_file");

			Console.WriteLine("");
			Console.WriteLine(string.Format(@"By default it starts from the first page, the split size is 1 page and repeats to end."));
			Console.WriteLine("");
			Console.WriteLine(string.Format(@"Example: DallaTo.exe /pdf:source_pdf_file.pdf /startpage:1 /splitsize:1 /out:SplitDocument.pdf"));

			Console.WriteLine("");


		}



	}

}
