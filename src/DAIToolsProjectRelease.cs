/*
 * Describes one downloadable release, reading its attributes from the reader's current element,
 * and maps it to a relative install folder built from the project, branch and release names.
 */
using System;
using System.Xml;

namespace DAIToolsSuite_Loader {
    public class DAIToolsProjectRelease {

        public string Name { get; set; }

        public string Version { get; set; }

        public string ReleaseDate { get; set; }

        public string Path { get; set; }

        public string ReleaseNotes { get; set; }

        public bool Downloaded { get; set; }

        public bool OutOfDate { get; set; }

        public DAIToolsProjectBranch Parent { get; private set; }

        public DAIToolsProjectRelease(DAIToolsProjectBranch parent, XmlReader reader) {
            Parent = parent;

            Downloaded = false;
            OutOfDate = false;

            Name = reader.GetAttribute("Name");
            Version = reader.GetAttribute("Version");
            ReleaseDate = reader.GetAttribute("ReleaseDate");
            Path = reader.GetAttribute("Path");
        }

        public string GetInstallPath() {
            // For example, project Tools, branch Main and release 1.0 give Tools\Main\1.0; each
            // name is checked first, so a bad one throws before formatting.
            return string.Format("{0}\\{1}\\{2}", FolderName(Parent.Parent.Name), FolderName(Parent.Name), FolderName(Name));
        }

        private static string FolderName(string name) {
            // Rejecting dot names and invalid file-name characters keeps each name a single folder
            // level; null passes through unchanged.
            if (name != null && (name == "." || name == ".." || name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0))
                throw new System.IO.InvalidDataException("Invalid folder name in project list: " + name);
            return name;
        }

    }
}
