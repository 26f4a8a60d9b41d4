using Suica.Model.Extensions;
using Xunit;

namespace Suica.Tests.SuicaModel;

public class StringExtensionsTests
{
    [Fact]
    public void UnmappableCharactersAreReplacedByTheirFullWidthForms()
    {
        // 〜, − and ¢ each become their full-width form; the kanji pass through unchanged.
        Assert.Equal("山田～太郎－￠", "山田〜太郎−¢".ReplaceUnmappingChar());
    }

    [Fact]
    public void SplitCutsIntoPiecesOfCountCharacters()
    {
        // The last piece keeps the remainder: 7 characters in threes give 3, 3 and 1.
        Assert.Equal(["abc", "def", "g"], "abcdefg".Split(3));
    }
}
