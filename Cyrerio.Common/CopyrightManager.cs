using System;
using System.Reflection;

namespace Cyrerio.Common
{
    public class CopyrightManager : Singleton<CopyrightManager>
    {
        private string _appTitle;
        private string _version;

        public string AppTitle
        {
            get
            {
                // An empty or whitespace-only cache counts as unset, so the assembly is queried
                // again in that case.
                if (string.IsNullOrWhiteSpace(this._appTitle))
                {
                    this._appTitle = Assembly.GetEntryAssembly().GetName().Name;
                }

                return this._appTitle;
            }
        }

        public string Version
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this._version))
                {
                    this._version = Assembly.GetEntryAssembly().GetName().Version.ToString(3);
                }

                return this._version;
            }
        }

        public string Copyright { get { return "Copyright © 2021 Example Labs Inc."; } }
        public string SupportLink { get { return "www.labelsupport.example"; } }
    }
}
