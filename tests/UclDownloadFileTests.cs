/*
 * Checks the text GetFileSize gives for zero, bytes, kilobytes and megabytes.
 */
using System.Globalization;
using System.Threading;
using LORLAFEN.update.Controls;
using Xunit;

namespace LORLAFEN.update.Tests
{
    public class UclDownloadFileTests
    {
        [Fact]
        public void GetFileSizeShowsBytesKiloAndMega()
        {
            // This is set first because results such as 1.50K depend on the culture's decimal
            // separator.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal("0", UclDownloadFile.GetFileSize(0));
            Assert.Equal("1023B", UclDownloadFile.GetFileSize(1023));
            Assert.Equal("1.50K", UclDownloadFile.GetFileSize(1536));
            Assert.Equal("2.00M", UclDownloadFile.GetFileSize(2 * 1048576));
        }
    }
}
