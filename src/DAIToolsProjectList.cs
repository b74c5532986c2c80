/*
 * Parses a project-list XML stream into projects, branches and releases in a single forward pass,
 * also picking up root attributes and announcement text. Nesting is not tracked: each branch
 * attaches to the most recently seen project and each release to the most recent branch, so
 * document order decides ownership. Release notes go to whichever release was parsed last.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DAIToolsSuite_Loader {
    public class DAIToolsProjectList {

        public List<DAIToolsProject> Projects { get; private set; }
        public string Announcements { get; set; }
        public string LoaderVersion { get; set; }
        public string LoaderPath { get; set; }

        public DAIToolsProjectList(Stream stream) {
            Projects = new List<DAIToolsProject>();

            // These hold the most recent element at each level; a child element met before any
            // parent fails its guard and is skipped.
            DAIToolsProject Project = null;
            DAIToolsProjectBranch Branch = null;
            DAIToolsProjectRelease Release = null;
            // A null XmlResolver stops the reader from fetching external entities or DTDs.
            using (XmlReader reader = new XmlTextReader(stream) { XmlResolver = null }) {
                // True after ReadInnerXml, which already leaves the reader on the next node, so the
                // loop handles that node without reading past it.
                bool positioned = false;
                while (positioned || reader.Read()) {
                    positioned = false;
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;
                    if (reader.Name == "DAIToolsProjectList") {
                        // GetAttribute returns null for an absent attribute, so these stay null
                        // when the root omits them.
                        LoaderVersion = reader.GetAttribute("LoaderVersion");
                        LoaderPath = reader.GetAttribute("LoaderPath");
                    } else if (reader.Name == "Announcements") {
                        Announcements = reader.ReadInnerXml();
                        positioned = true;
                    } else if (reader.Name == "DAIToolsProject") {
                        Project = new DAIToolsProject();
                        Projects.Add(Project);
                        Project.Name = reader.GetAttribute("Name");
                        Project.Description = reader.GetAttribute("Description");
                    } else if (Project != null && reader.Name == "DAIToolsProjectBranch") {
                        Branch = new DAIToolsProjectBranch(Project);
                        Branch.Name = reader.GetAttribute("Name");
                        Project.Branches.Add(Branch);
                    } else if (Branch != null && reader.Name == "Alpha") {
                        Release = new DAIToolsProjectRelease(Branch, reader);
                        // A later Alpha element in the same branch replaces this one; stable
                        // releases instead accumulate in document order.
                        Branch.Alpha = Release;
                    } else if (Branch != null && reader.Name == "Beta") {
                        Release = new DAIToolsProjectRelease(Branch, reader);
                        Branch.Beta = Release;
                    } else if (Branch != null && reader.Name == "StableRelease") {
                        Release = new DAIToolsProjectRelease(Branch, reader);
                        Branch.StableReleases.Add(Release);
                    } else if (Release != null && reader.Name == "ReleaseNotes") {
                        Release.ReleaseNotes = reader.ReadInnerXml();
                        positioned = true;
                    }
                }
            }
        }

    }
}
