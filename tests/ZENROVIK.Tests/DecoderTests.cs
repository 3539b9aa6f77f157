using Xunit;
using ZENROVIK.Helpers;

namespace ZENROVIK.Tests
{
    public class DecoderTests
    {
        /// <summary>
        /// Utils.Decoder turns each "\u" escape of four hex digits into its character and leaves
        /// a "\u" followed by other letters as it is, instead of throwing.
        /// </summary>
        [Fact]
        public void Decoder_DecodesHexEscapesOnly()
        {
            Assert.Equal("A \\uzzzz", Utils.Decoder("\\u0041 \\uzzzz"));
        }
    }
}
