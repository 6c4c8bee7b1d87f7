/*
 * Checks that a SkewCorrectionMode value is written by Json.NET as its quoted name, "Fast", and
 * reads back unchanged.
 */
using Newtonsoft.Json;
using Xunit;

namespace Jalnetro.Components.Tests
{
    public class CommonTests
    {
        [Fact]
        public void OptionEnumIsWrittenAndReadByName()
        {
            string json = JsonConvert.SerializeObject(SkewCorrectionMode.Fast);

            Assert.Equal("\"Fast\"", json);
            Assert.Equal(SkewCorrectionMode.Fast, JsonConvert.DeserializeObject<SkewCorrectionMode>(json));
        }
    }
}
