/*
 * Checks the path and enum helpers. Relative paths resolve against the folder of a config file or
 * a given folder, URLs pass through unchanged, a path ending in a parent segment is rejected, and
 * enum names that do not match are skipped with a warning.
 */
using System;
using System.Collections.Generic;
using JALVIREX.Common.Utils;
using Xunit;

namespace Foundation.Tests
{
    public class CommonUtilsTests
    {
        [Fact]
        public void RelativePathsResolveAgainstTheRootFilesFolder()
        {
            Assert.Equal("/srv/cfg/sub/x.dll", PathExtension.GetAbsolutePath("/srv/cfg/app.config", "sub/x.dll"));
            // With false, the first argument is taken as the folder itself rather than as a file
            // inside it, so the result is the same.
            Assert.Equal("/srv/cfg/sub/x.dll", PathExtension.GetAbsolutePath("/srv/cfg", "sub/x.dll", false));
            Assert.Equal("http://host/x", PathExtension.GetAbsolutePath("/srv/cfg/app.config", "http://host/x"));
        }

        [Fact]
        public void PathEndingInParentFolderIsRejected()
        {
            var ex = Assert.Throws<ArgumentException>(() => PathExtension.GetAbsolutePath("/srv/cfg/app.config", "sub/.."));
            Assert.Contains("'path' contains an invalid path: sub/..", ex.Message);
            // The Try variant reports the same bad path by returning false instead of throwing.
            Assert.False(PathExtension.TryGetAbsolutePath("/srv/cfg/app.config", "sub/..", out string abs));
            Assert.Equal("", abs);
        }

        [Fact]
        public void StringsToEnumsSkipsUnknownNamesWithAWarning()
        {
            List<string> warnings = null;
            // "monday" still converts, so matching ignores case; warnings starts as null and the
            // call fills it with one message per skipped name.
            var days = new[] { "monday", "Funday", "Friday" }.StringsToEnums<DayOfWeek>(ref warnings);
            Assert.Equal(new List<DayOfWeek> { DayOfWeek.Monday, DayOfWeek.Friday }, days);
            Assert.Equal(new[] { "Unable to Convert Funday to System.DayOfWeek type" }, warnings);
        }
    }
}
