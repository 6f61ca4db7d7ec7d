/*
 * Tests Utility's key-value settings and the clip folder path built from them. The first two tests
 * use GUID-suffixed keys, so values stored by earlier runs can't interfere.
 */
using System;
using System.IO;
using DorraRaUtilities;
using Xunit;

namespace VideoEdge4.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void MissingKeyGivesItsDefaultAndWritesItBack()
        {
            string key = "Missing" + Guid.NewGuid().ToString("N");
            Assert.Equal("fallback", Utility.GetKeyValue(key, "fallback"));
            // The second default is ignored because the first call stored "fallback" under the
            // key.
            Assert.Equal("fallback", Utility.GetKeyValue(key, "other"));
        }

        [Fact]
        public void SetKeyValueWritesAndReplaces()
        {
            string key = "Set" + Guid.NewGuid().ToString("N");
            Utility.SetKeyValue(key, "one");
            Utility.SetKeyValue(key, "two");
            Assert.Equal("two", Utility.GetKeyValue(key));
        }

        [Fact]
        public void ClipsTempFolderKeepsRootedPathAndRootsRelativeOne()
        {
            string rooted = Path.Combine(Path.GetTempPath(), "clips");
            Utility.SetKeyValue("ClipsTempFolderPath", rooted);
            Assert.Equal(rooted, Utility.CreateClipsTempFolderPath());
            Utility.SetKeyValue("ClipsTempFolderPath", "Media");
            string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // A relative setting is appended to the common application data folder with a
            // backslash; a rooted one comes back unchanged.
            Assert.Equal(common + "\\Media", Utility.CreateClipsTempFolderPath());
        }
    }
}
