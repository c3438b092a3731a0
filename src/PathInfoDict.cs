/*
 * Holds a variable name paired with a path string; the constructor fills both, and both stay
 * settable afterward through the properties.
 */
using System;
using System.IO;

namespace obvalor
{
	class PathInfoDict
	{
		string varName;
		string path;

        public string VarName
        {
            get { return varName; }
            set { varName = value; }
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

		public PathInfoDict(String varName, String path)
		{
			this.VarName = varName;
			this.Path = path;
		}
	}
}
