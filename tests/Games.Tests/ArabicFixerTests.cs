using ArabicSupport;
using Xunit;

// Expected strings are Unicode Arabic presentation forms (FExx), in left-to-right drawing order.
public class ArabicFixerTests {
	[Fact]
	public void LettersTakeTheirFormFromTheirNeighbours () {
		// beh initial, yeh medial, teh final
		Assert.Equal ("\uFE96\uFEF4\uFE91", ArabicFixer.Fix ("\u0628\u064A\u062A"));
		// alef joins only to the right, so the last beh stands isolated
		Assert.Equal ("\uFE8F\uFE8E\uFE91", ArabicFixer.Fix ("\u0628\u0627\u0628"));
	}

	[Fact]
	public void LamAlefBecomesALigature () {
		Assert.Equal ("\uFEFB", ArabicFixer.Fix ("\u0644\u0627"));
		Assert.Equal ("\uFEF7", ArabicFixer.Fix ("\u0644\u0623"));
		// seen initial, lam-alef final, meem isolated
		Assert.Equal ("\uFEE1\uFEFC\uFEB3", ArabicFixer.Fix ("\u0633\u0644\u0627\u0645"));
	}

	[Fact]
	public void LatinAndDigitRunsKeepTheirOrder () {
		Assert.Equal ("\uFEF2\uFE91\uFEAE\uFECB abc 123", ArabicFixer.Fix ("abc 123 \u0639\u0631\u0628\u064A"));
		Assert.Equal ("!hello world \uFE8E\uFE92\uFEA3\uFEAE\uFEE3", ArabicFixer.Fix ("\u0645\u0631\u062D\u0628\u0627 hello world!"));
		Assert.Equal ("\uFEF2\uFE91\uFEAE\uFECB\nabc", ArabicFixer.Fix ("\u0639\u0631\u0628\u064A\nabc"));
	}

	[Fact]
	public void TextWithoutArabicIsUnchanged () {
		Assert.Equal ("Hello 123 (x)", ArabicFixer.Fix ("Hello 123 (x)"));
		Assert.Equal ("Hello 123", ArabicFixer.Fix ("Hello 123", false, true));
	}

	[Fact]
	public void FlagsKeepOrDropTashkeelAndWriteHinduDigits () {
		string word = "\u0628\u064E\u064A\u062A 12"; // beh with fatha, yeh, teh, then 12
		Assert.Equal ("12 \uFE96\uFEF4\uFE91\u064E", ArabicFixer.Fix (word));
		Assert.Equal ("12 \uFE96\uFEF4\uFE91\u064E", ArabicFixer.Fix (word, true, false));
		Assert.Equal ("\u0661\u0662 \uFE96\uFEF4\uFE91", ArabicFixer.Fix (word, false, true));
	}
}
