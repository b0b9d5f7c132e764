/*
 * Checks that CleanInput trims, escapes quotes and angle brackets, turns single quotes into
 * spaces, cuts to the given length and returns empty for null.
 */
using Logistics.BusinessFacade;
using Xunit;

namespace Logistics.Tests
{
    public class CleanStringTests
    {
        [Fact]
        public void CleanInput_TrimsCutsAndEscapesUserInput()
        {
            Assert.Equal("a&quot;b&lt;c&gt; d", CleanString.CleanInput("  a\"b<c>'d  ", 100));
            Assert.Equal("abc", CleanString.CleanInput("abcdef", 3));
            Assert.Equal("", CleanString.CleanInput(null, 10));
        }
    }
}
