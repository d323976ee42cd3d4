/*
 * Checks the unit chosen for sizes. Three times 1024 to the fifth power bytes gives 3 PB, and
 * SetMegaBytes, which takes megabytes, turns 1536 into 1.5 GB and 2·1024⁴ into 2 EB.
 */
using System.Globalization;
using System.Threading;
using View;
using View.Structures;
using Xunit;

namespace Tests
{
    public class HelperClassTests
    {
        [Fact]
        public void SizesAreShownInTheUnitTheirValueReaches()
        {
            ulong value;
            BYTES_FORMAT unit;
            HelperClass.ConvertBytes(1024UL * 1024 * 1024 * 1024 * 1024 * 3, out value, out unit);
            Assert.Equal(3UL, value);
            Assert.Equal(BYTES_FORMAT.PB, unit);

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The invariant culture makes the decimal separator a dot, and the finally block
            // restores the culture so that other tests keep theirs.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal("1.5 GB", HelperClass.SetMegaBytes(1536));
                Assert.Equal("2 EB", HelperClass.SetMegaBytes(2UL * 1024 * 1024 * 1024 * 1024));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
