/*
 * Reads a project list from the file named by the first command-line argument and prints the
 * loader details, the announcements and, for each project and branch, its alpha, beta and stable
 * releases.
 */
using System;
using System.IO;
using DAIToolsSuite_Loader;

DAIToolsProjectList list;
// The stream is disposed as soon as the constructor returns, so everything printed below comes
// from what the list kept in memory.
using (FileStream stream = File.OpenRead(args[0]))
    list = new DAIToolsProjectList(stream);
Console.WriteLine("Loader {0} at {1}", list.LoaderVersion, list.LoaderPath);
Console.WriteLine("Announcements: {0}", list.Announcements?.Trim());
foreach (DAIToolsProject project in list.Projects) {
    Console.WriteLine("{0}: {1}", project.Name, project.Description);
    foreach (DAIToolsProjectBranch branch in project.Branches) {
        Console.WriteLine("  Branch {0}", branch.Name);
        Print("Alpha", branch.Alpha);
        Print("Beta", branch.Beta);
        branch.StableReleases.ForEach(release => Print("Stable", release));
    }
}

static void Print(string kind, DAIToolsProjectRelease release) {
    // A branch may have no alpha or beta, so a null release prints nothing.
    if (release == null)
        return;
    Console.WriteLine("    {0} {1}: version {2}, released {3}, path {4}, install path {5}",
        kind, release.Name, release.Version, release.ReleaseDate, release.Path, release.GetInstallPath());
    Console.WriteLine("      Notes: {0}", release.ReleaseNotes?.Trim());
}
