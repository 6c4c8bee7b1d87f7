using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Common.Text;

namespace Jalnetro.Components.Documents.Documents
{
	public class DocumentBase
	{
		/// <summary>
		/// Matches one word or number with any punctuation around it. Hyphens and apostrophes may
		/// join letters, and a dot or comma may sit inside a number.
		/// </summary>
		internal const string BookmarkItemPattern = @"\p{P}*\p{L}+(?:[-'’]\p{L}+)*\p{P}*|\p{P}*\p{N}+(?:[.,]\p{N}+)?\p{P}*";

		/// <summary>
		/// The words that get a bookmark, in order: matches of BookmarkItemPattern, less lone
		/// punctuation.
		/// </summary>
		internal static IEnumerable<Match> BookmarkedWords(string text)
		{
			foreach (Match item in Regex.Matches(text ?? string.Empty, BookmarkItemPattern))
			{
				if (item.Length == 1 && !char.IsLetter(item.Value[0]) && !char.IsDigit(item.Value[0]))
				{
					continue;
				}
				yield return item;
			}
		}

		/// <summary>
		/// The word that bookmark wordNumber (counted from 1) marks in text, or null.
		/// </summary>
		internal static Match FindBookmarkedWord(string text, int wordNumber)
		{
			return BookmarkedWords(text).ElementAtOrDefault(wordNumber - 1);
		}

		/// <summary>
		/// Where the next or previous word or sentence of text starts, seen from position; null at
		/// the edge of the text.
		/// </summary>
		internal static int? SectionStartFrom(string text, int position, TextSectionType sectionType, Direction direction)
		{
			var split = new DocumentBase();
			var starts = (sectionType == TextSectionType.Word ? split.GetWordInfoFromText(text) : split.GetSentenceInfoFromText(text)).Select(section => section.StartIndex);
			var next = direction == Direction.Next ? starts.Where(start => start > position) : starts.Where(start => start < position).Reverse();
			return next.Any() ? next.First() : (int?)null;
		}

		/// <summary>
		/// A word may start with a currency sign and end with a percent sign, as in "$5" or "20%".
		/// </summary>
		private string singleWordRegex = @"(\p{Sc})?\b\w\S*\b%?";


		public Func<string> GetHighlightBackColorFn { get; set; }

		public DocumentBase()
		{

		}

		protected SpeechIntegrationFeatures AllowedSpeechFeatures { get; set; }

		public bool IsFeatureAllowed(SpeechIntegrationFeatures feature)
		{
			return (AllowedSpeechFeatures & feature) == feature;
		}

		protected virtual TextData GetTextInfo(string text)
		{
			return new TextData()
			{
				Text = text,
				Words = GetWordInfoFromText(text),
				Sentences = GetSentenceInfoFromText(text)
			};
		}

		public static bool ContainsLetter(string text)
		{
			return !(string.IsNullOrEmpty(text)) && text.Any(char.IsLetterOrDigit);
		}

		private List<TextSectionInfo> GetSentenceInfoFromText(string sText)
		{
			List<TextSectionInfo> sentencesInText = new List<TextSectionInfo>();
			if (string.IsNullOrWhiteSpace(sText))
			{
				return sentencesInText;
			}

			if (string.IsNullOrWhiteSpace(RemoveControlChars(sText)))
			{
				return sentencesInText;
			}

			// A sentence ends at ".", "!" or "?" unless the dot belongs to a listed abbreviation.
			// Otherwise it runs to a line break or to the end of the text.
			Regex sentenceReg = new Regex(
											@"((?:(?:" + abbreviationsRegex + @")|[^\r\n.!?])+[.!?])|([^\r\n]+[\r\n]+)|([^\r\n]+$)",
										// Using RegexOptions.Singleline means '.' == '[.\r\n]' which breaks the regex
										RegexOptions.None);

			MatchCollection sentenceMatches = sentenceReg.Matches(sText);

			TextSectionInfo item = null;

			int i = 1;
			foreach (Match match in sentenceMatches)
			{
				string sSentence = match.Value.TrimEnd();
				// Ignore sentences containing only control or whitespace chars
				if (string.IsNullOrWhiteSpace(RemoveControlChars(sSentence)))
				{
					continue;
				}

				// We need to find the first visiual character in the string
				int j = match.Index;
				while (j < sText.Length && !IsVisibleChar(sText[j]))
				{
					j++;
				}

				// Leading characters skipped in the match, used to cut them off the sentence text.
				int diff = j - match.Index;		// Length of control characters at the start of the sentence
				if (diff < sSentence.Length)
				{
					string sOutputSentence = sSentence.Substring(diff);
					if (!string.IsNullOrWhiteSpace(RemoveControlChars(sOutputSentence)))
					{
						item = new TextSectionInfo()
						{
							Text = sOutputSentence,
							Length = sOutputSentence.Length,
							StartIndex = j,
							Id = i++,
							IsWord = false
						};
						sentencesInText.Add(item);
					}
				}
			}

			return sentencesInText;
		}

		/// <summary>
		/// Each word keeps its own index in the text. When an abbreviation match starts at the same
		/// index, the abbreviation replaces it, so "Mr.Jones" stays one word.
		/// </summary>
		internal List<TextSectionInfo> GetWordInfoFromText(string sText)
		{
			List<TextSectionInfo> wordsInText = new List<TextSectionInfo>();
			if (!string.IsNullOrEmpty(sText))
			{
				Regex wordReg = new Regex(singleWordRegex);
				MatchCollection wordMatches = wordReg.Matches(sText);
				// Match things like "Mr.Jones" as one word.
				Regex abbreviationsReg = new Regex(abbreviationsRegex + @"\w*");
				MatchCollection abbreviationsMatches = abbreviationsReg.Matches(sText);

				TextSectionInfo item = null;
				int wordCount = 1;
				Match currentAbbreviation = null;
				foreach (Match match in wordMatches)
				{
					// Scans every abbreviation match for each word, so the cost grows with words
					// times abbreviations.
					var possibleMatchInAbbreviations = from m in abbreviationsMatches.Cast<Match>() where m.Index == match.Index select m;
					if (possibleMatchInAbbreviations.Count() == 0)
					{
						currentAbbreviation = match;
					}
					else
					{
						currentAbbreviation = possibleMatchInAbbreviations.First();
					}
					item = new TextSectionInfo()
					{
						Id = wordCount++,
						StartIndex = currentAbbreviation.Index,
						Text = currentAbbreviation.Value,
						Length = currentAbbreviation.Length,
						IsWord = true
					};
					wordsInText.Add(item);
				}
			}
			return wordsInText;
		}

		private string RemoveControlChars(string input)
		{
			return new string(input.Where(IsVisibleChar).ToArray());
		}

		/// <summary>
		/// Control, whitespace, format, U+FFFC and U+FFFD characters count as invisible. They are
		/// used to skip empty sentences and the leading characters of a sentence.
		/// </summary>
		private bool IsVisibleChar(char c)
		{
			if (Char.IsControl(c)) return false;
			if (Char.IsWhiteSpace(c)) return false;
			// Format character should all be control characters, but don't reach this far
			if (char.GetUnicodeCategory(c) == UnicodeCategory.Format) return false;
			// Object replacement and replacement characters are invisible
			const ushort FFFC = 65532;
			const ushort FFFD = 65533;
			if (c == FFFC || c == FFFD) return false;
			return true;
		}

		// Authors debated whether we need an external ref to any of these.  The only one that really
		// seems to matter is "Mr." but decided to leave these in for completeness
		private static readonly string[] AbbreviationList = new[]
		{
			"Mr", "Mrs", "Ms", "Dr", "St", "Prof", "Capt", "Gen", "Sen", "Rev",
			@"i\.e", // Should match "i.e."
			@"e\.g", // Should match "e.g."
			@"esp",
			@"N\.B", // Should match "N.B."
			@"NB",
			@"ext",
			@"vs",
			@"Ltd",
			@"plc",
			@"U\.S", // " U.S.A." should match
			@"U\.K",// "U.K." should match
			@"U\.S\.A",// /"U.S.A." should match
			@"N\.Y", // Should match "New York"
			@"N\.E", // Should match "north east"
			@"S\.E", // Should match "south east"
			@"S\.W", // Should match "south west"
			@"N\.W", // Should match "north west"
			@"a\.m",
			@"p\.m",
			@"A\.D",
			@"B\.C",
			@"Fr",
			@"Jan",
			@"Feb",
			@"Mar",
			@"Apr",
			@"Jun",
			@"Jul",
			@"Aug",
			@"Sep",
			@"Oct",
			@"Nov",
			@"Dec"
		};

		/// <summary>
		/// Each entry must be followed by a dot and then a word character, so "Mr. Jones" with a
		/// space does not match, but "Mr.Jones" does.
		/// </summary>
		private static readonly string abbreviationsRegex = @"\b(?:" + string.Join(@"|", AbbreviationList) + @")\.\b";
	}
}
