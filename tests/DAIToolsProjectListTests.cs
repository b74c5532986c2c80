/*
 * Tests build XML strings, feed them through an in-memory stream into the list constructor and
 * check the resulting tree: attributes, inner markup kept as text, which element wins when one
 * repeats, misplaced elements being ignored, external entities not being expanded, and install
 * paths built from project, branch and release names.
 */
using System;
using System.IO;
using System.Text;
using DAIToolsSuite_Loader;
using Xunit;

public class DAIToolsProjectListTests {

    static DAIToolsProjectList Parse(string xml) {
        return new DAIToolsProjectList(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
    }

    /// <summary>
    /// Builds the smallest document with one project, branch and stable release, so each name can
    /// be varied alone; names are pasted in unescaped, so they must not hold quotes or angle
    /// brackets.
    /// </summary>
    static DAIToolsProjectRelease ParsedRelease(string project, string branch, string release) {
        return Parse("<DAIToolsProjectList><DAIToolsProject Name=\"" + project + "\"><DAIToolsProjectBranch Name=\"" + branch
            + "\"><StableRelease Name=\"" + release + "\"/></DAIToolsProjectBranch></DAIToolsProject></DAIToolsProjectList>")
            .Projects[0].Branches[0].StableReleases[0];
    }

    [Fact]
    public void ReadsCatalogue() {
        DAIToolsProjectList list = Parse(@"<DAIToolsProjectList LoaderVersion=""1.2"" LoaderPath=""loader.zip"">
  <Announcements>Hi <b>all</b></Announcements>
  <DAIToolsProject Name=""Tool"" Description=""A tool"">
    <DAIToolsProjectBranch Name=""Main"">
      <Alpha Name=""a1"" Version=""0.1"" ReleaseDate=""2026-01-01"" Path=""a1.zip""/>
      <Beta Name=""b1""/>
      <Beta Name=""b2""><ReleaseNotes>Beta <i>notes</i></ReleaseNotes></Beta>
      <StableRelease Name=""1.0""/>
      <StableRelease Name=""1.1""/>
    </DAIToolsProjectBranch>
  </DAIToolsProject>
</DAIToolsProjectList>");
        Assert.Equal("1.2", list.LoaderVersion);
        Assert.Equal("loader.zip", list.LoaderPath);
        // Inner markup is kept as literal text, not stripped.
        Assert.Equal("Hi <b>all</b>", list.Announcements);
        DAIToolsProject project = Assert.Single(list.Projects);
        Assert.Equal("A tool", project.Description);
        DAIToolsProjectBranch branch = Assert.Single(project.Branches);
        Assert.Same(project, branch.Parent);
        Assert.Equal(new[] { "a1", "0.1", "2026-01-01", "a1.zip" },
            new[] { branch.Alpha.Name, branch.Alpha.Version, branch.Alpha.ReleaseDate, branch.Alpha.Path });
        // Of the two Beta elements the later one, b2, is what Beta holds, and its missing Version
        // attribute reads as null.
        Assert.Equal("b2", branch.Beta.Name);
        Assert.Null(branch.Beta.Version);
        Assert.Equal("Beta <i>notes</i>", branch.Beta.ReleaseNotes);
        Assert.Equal(new[] { "1.0", "1.1" }, branch.StableReleases.ConvertAll(r => r.Name));
    }

    [Fact]
    public void KeepsElementsDirectlyAfterInnerXml() {
        DAIToolsProjectList list = Parse("<DAIToolsProjectList LoaderVersion=\"1.2\"><Announcements>Hi <b>all</b></Announcements>"
            + "<DAIToolsProject Name=\"A\"><DAIToolsProjectBranch Name=\"Main\"><StableRelease Name=\"1.0\"/>"
            + "<ReleaseNotes>n</ReleaseNotes><StableRelease Name=\"1.1\"/></DAIToolsProjectBranch></DAIToolsProject></DAIToolsProjectList>");
        DAIToolsProjectBranch branch = Assert.Single(Assert.Single(list.Projects).Branches);
        Assert.Equal(new[] { "1.0", "1.1" }, branch.StableReleases.ConvertAll(r => r.Name));
        Assert.Equal("n", branch.StableReleases[0].ReleaseNotes);
    }

    [Fact]
    public void IgnoresElementsOutOfPlace() {
        // ReleaseNotes, Alpha and a branch placed directly under the list, and Alpha and
        // ReleaseNotes directly under a project, must create no branch.
        DAIToolsProjectList list = Parse("<DAIToolsProjectList><ReleaseNotes>n</ReleaseNotes><Alpha Name=\"a\"/><DAIToolsProjectBranch Name=\"B\"/>"
            + "<DAIToolsProject Name=\"Tool\"><Alpha Name=\"a\"/><ReleaseNotes>n</ReleaseNotes></DAIToolsProject></DAIToolsProjectList>");
        Assert.Empty(Assert.Single(list.Projects).Branches);
    }

    [Fact]
    public void DoesNotReadExternalEntities() {
        string secret = Path.GetTempFileName();
        File.WriteAllText(secret, "secret text");
        try {
            // The DTD points an entity at the temporary file through a file URI; parsing must
            // still succeed, and the file's text must not reach Announcements.
            DAIToolsProjectList list = Parse("<!DOCTYPE DAIToolsProjectList [<!ENTITY e SYSTEM \"" + new Uri(secret)
                + "\">]><DAIToolsProjectList><Announcements>&e;</Announcements></DAIToolsProjectList>");
            Assert.DoesNotContain("secret", list.Announcements);
        } finally {
            // Runs even when an assertion fails, so the temporary file is always removed.
            File.Delete(secret);
        }
    }

    [Fact]
    public void GivesInstallPath() {
        // Names are joined with backslashes: Tool, Main and 1.0 give Tool\Main\1.0.
        Assert.Equal("Tool\\Main\\1.0", ParsedRelease("Tool", "Main", "1.0").GetInstallPath());
    }

    [Fact]
    public void RefusesInstallPathThatLeavesItsFolder() {
        // Each of these names is tried as project, branch and release name in turn, nine cases,
        // and every one must throw InvalidDataException.
        foreach (string bad in new[] { ".", "..", "a/b" }) {
            foreach (DAIToolsProjectRelease release in new[] { ParsedRelease(bad, "Main", "1.0"), ParsedRelease("Tool", bad, "1.0"), ParsedRelease("Tool", "Main", bad) }) {
                Assert.Throws<InvalidDataException>(() => release.GetInstallPath());
            }
        }
    }
}
