/*
 * Replacement for the ArabicSupport plug-in (no package registry serves it), written from Unicode's
 * Arabic presentation forms tables and from its callers in src/, not from the plug-in's source.
 * Fix shapes each Arabic letter into its isolated, initial, medial or final presentation form,
 * joins lam and alef into their ligature and reverses each line for left-to-right drawing,
 * keeping runs of Latin letters and digits in their own order. Lines without Arabic letters
 * come back unchanged.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ArabicSupport {
	public class ArabicFixer {
		// Letter, its isolated presentation form, and how many forms it has: 1 joins neither side,
		// 2 joins only the letter before it (isolated, final), 4 joins both sides (isolated, final,
		// initial, medial); the forms follow one another from the isolated one.
		static readonly int[,] Letters = {
			{0x0621,0xFE80,1}, {0x0622,0xFE81,2}, {0x0623,0xFE83,2}, {0x0624,0xFE85,2},
			{0x0625,0xFE87,2}, {0x0626,0xFE89,4}, {0x0627,0xFE8D,2}, {0x0628,0xFE8F,4},
			{0x0629,0xFE93,2}, {0x062A,0xFE95,4}, {0x062B,0xFE99,4}, {0x062C,0xFE9D,4},
			{0x062D,0xFEA1,4}, {0x062E,0xFEA5,4}, {0x062F,0xFEA9,2}, {0x0630,0xFEAB,2},
			{0x0631,0xFEAD,2}, {0x0632,0xFEAF,2}, {0x0633,0xFEB1,4}, {0x0634,0xFEB5,4},
			{0x0635,0xFEB9,4}, {0x0636,0xFEBD,4}, {0x0637,0xFEC1,4}, {0x0638,0xFEC5,4},
			{0x0639,0xFEC9,4}, {0x063A,0xFECD,4}, {0x0641,0xFED1,4}, {0x0642,0xFED5,4},
			{0x0643,0xFED9,4}, {0x0644,0xFEDD,4}, {0x0645,0xFEE1,4}, {0x0646,0xFEE5,4},
			{0x0647,0xFEE9,4}, {0x0648,0xFEED,2}, {0x0649,0xFEEF,2}, {0x064A,0xFEF1,4},
			{0x0671,0xFB50,2}, {0x067E,0xFB56,4}, {0x0686,0xFB7A,4}, {0x0698,0xFB8A,2},
			{0x06A9,0xFB8E,4}, {0x06AF,0xFB92,4}, {0x06CC,0xFBFC,4},
		};
		const char Lam = '\u0644', Tatweel = '\u0640';
		static Dictionary<char, int> row;

		public static string Fix (string str) {
			return Fix (str, true, false);
		}

		// showTashkeel keeps the Arabic marks (dropped when false); useHinduNumbers writes the
		// digits 0-9 as Arabic-Indic ones.
		public static string Fix (string str, bool showTashkeel, bool useHinduNumbers) {
			if (string.IsNullOrEmpty (str)) return str;
			string[] lines = str.Split ('\n');
			for (int i = 0; i < lines.Length; i++) {
				string line = lines[i];
				bool cr = line.EndsWith ("\r");
				if (cr) line = line.Substring (0, line.Length - 1);
				if (HasLetter (line)) lines[i] = Reorder (Shape (line, showTashkeel, useHinduNumbers)) + (cr ? "\r" : "");
			}
			return string.Join ("\n", lines);
		}

		// Number of forms of c: 0 for anything that is not a letter of the table (tatweel joins both sides).
		static int Forms (char c) {
			if (c == Tatweel) return 4;
			return Row (c) < 0 ? 0 : Letters[Row (c), 2];
		}

		static int Row (char c) {
			if (row == null) {
				var r = new Dictionary<char, int> ();
				for (int i = 0; i < Letters.GetLength (0); i++) r[(char)Letters[i, 0]] = i;
				row = r;
			}
			int k;
			return row.TryGetValue (c, out k) ? k : -1;
		}

		static bool HasLetter (string line) {
			foreach (char c in line) if (Row (c) >= 0) return true;
			return false;
		}

		static bool IsMark (char c) {
			return CharUnicodeInfo.GetUnicodeCategory (c) == UnicodeCategory.NonSpacingMark;
		}

		static bool IsTashkeel (char c) {
			return IsMark (c) && c >= '\u0610' && c <= '\u06FF';
		}

		// Arabic script other than digits: it breaks a left-to-right run.
		static bool IsArabic (char c) {
			return !char.IsDigit (c) && (c >= '\u0600' && c <= '\u06FF' || c >= '\u0750' && c <= '\u077F'
				|| c >= '\uFB50' && c <= '\uFDFF' || c >= '\uFE70' && c <= '\uFEFF');
		}

		static bool IsLtr (char c) {
			return char.IsDigit (c) || char.IsLetter (c) && !IsArabic (c);
		}

		// The nearest character before (step -1) or after (step 1) position i that is not a mark, or '\0'.
		static char Neighbour (string s, int i, int step) {
			for (i += step; i >= 0 && i < s.Length; i += step) if (!IsMark (s[i])) return s[i];
			return '\0';
		}

		static int Ligature (char alef) {
			switch (alef) {
			case '\u0622': return 0xFEF5;
			case '\u0623': return 0xFEF7;
			case '\u0625': return 0xFEF9;
			case '\u0627': return 0xFEFB;
			}
			return 0;
		}

		// Gives each letter its presentation form, in logical order.
		static string Shape (string s, bool showTashkeel, bool useHinduNumbers) {
			var sb = new StringBuilder ();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (IsTashkeel (c)) {
					if (showTashkeel) sb.Append (c);
					continue;
				}
				if (useHinduNumbers && c >= '0' && c <= '9') c = (char)(c - '0' + '\u0660');
				int k = Row (c);
				if (k < 0) {
					sb.Append (c);
					continue;
				}
				int forms = Letters[k, 2], form = Letters[k, 1];
				bool joinPrev = forms > 1 && Forms (Neighbour (s, i, -1)) == 4;
				char next = Neighbour (s, i, 1);
				if (c == Lam && Ligature (next) != 0) {
					sb.Append ((char)(Ligature (next) + (joinPrev ? 1 : 0)));
					// the lam's own marks follow the ligature; the alef's are met by the loop
					for (i++; s[i] != next; i++) if (showTashkeel) sb.Append (s[i]);
					continue;
				}
				bool joinNext = forms == 4 && Forms (next) > 1;
				sb.Append ((char)(form + (joinPrev && joinNext ? 3 : joinNext ? 2 : joinPrev ? 1 : 0)));
			}
			return sb.ToString ();
		}

		// Reverses the line for left-to-right drawing. Units are a letter with its marks, or a run of
		// Latin letters and digits together with the spaces and punctuation inside it; a run stays in
		// its order, and a lone bracket is mirrored.
		static string Reorder (string s) {
			var units = new List<string> ();
			for (int i = 0; i < s.Length;) {
				int j = i + 1;
				if (IsLtr (s[i]))
					for (int k = j; k < s.Length && !IsArabic (s[k]); k++) if (IsLtr (s[k])) j = k + 1;
				while (j < s.Length && IsMark (s[j])) j++;
				units.Add (s.Substring (i, j - i));
				i = j;
			}
			var sb = new StringBuilder ();
			for (int i = units.Count - 1; i >= 0; i--) {
				string u = units[i];
				int m = u.Length == 1 ? "()[]{}<>«»".IndexOf (u[0]) : -1;
				sb.Append (m < 0 ? u : ")(][}{><»«"[m].ToString ());
			}
			return sb.ToString ();
		}
	}
}
