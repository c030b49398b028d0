using Xunit;

namespace WpfApplication1.Tests
{
    public class LangTests
    {
        [Fact]
        public void EveryTableIsAsLongAsEnglish()
        {
            lang tables = new lang();

            // UpdateUI reads entries up to 39 from each table.
            Assert.Equal(40, tables.english.Length);
            Assert.Equal(tables.english.Length, tables.chinese.Length);
            Assert.Equal(tables.english.Length, tables.jplish.Length);
            Assert.Equal(tables.english.Length, tables.twchinese.Length);
            Assert.Equal(tables.english.Length, tables.valish.Length);
        }
    }
}
