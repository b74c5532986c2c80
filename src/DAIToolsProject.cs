/*
 * Holds one parsed project with its name, description and branches; automatic updates start
 * disabled until a caller turns them on.
 */
using System.Collections.Generic;

namespace DAIToolsSuite_Loader {
    public class DAIToolsProject {

        public string Name { get; set; }

        public string Description { get; set; }

        public List<DAIToolsProjectBranch> Branches { get; private set; }

        public bool AllowAutoUpdates { get; set; }

        public DAIToolsProject() {
            AllowAutoUpdates = false;
            Branches = new List<DAIToolsProjectBranch>();
        }

    }
}
