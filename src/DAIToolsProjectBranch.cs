/*
 * Groups one branch's releases under its owning project: at most one alpha and one beta, plus an
 * ordered list of stable releases.
 */
using System.Collections.Generic;

namespace DAIToolsSuite_Loader {
    public class DAIToolsProjectBranch {

        public string Name { get; set; }

        public DAIToolsProjectRelease Alpha { get; internal set; }

        public DAIToolsProjectRelease Beta { get; internal set; }

        public List<DAIToolsProjectRelease> StableReleases { get; private set; }

        public DAIToolsProject Parent { get; private set; }

        public DAIToolsProjectBranch(DAIToolsProject parent) {
            Parent = parent;
            StableReleases = new List<DAIToolsProjectRelease>();
        }
    }
}
