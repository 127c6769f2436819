/*
 * When constructed, loads the XML file named by CONFIG_FILE from MainApp's AppPath and hands its
 * /config/myspace node to a new MySpaceConfig, which the property then returns.
 */
using System;
using System.IO;
using System.Xml.XPath;

namespace BrivoNia.Core.Config {

    /// <summary>
    /// Reads the site description file that ships beside the program.
    /// </summary>
    class AppConfig {

        public static readonly string CONFIG_FILE = "MySpaceConfig.xml";

        private MySpaceConfig mySpaceConfig;

        public AppConfig() {
            mySpaceConfig = new MySpaceConfig();
            // A missing or malformed file makes this throw out of the constructor.
            XPathNavigator root = new XPathDocument(Path.Combine(MainApp.Instance.AppPath, CONFIG_FILE)).CreateNavigator();
            mySpaceConfig.ProcessConfig(root.SelectSingleNode("/config/myspace"));
        }

        public MySpaceConfig MySpaceConfig {
            get {
                return mySpaceConfig; 
            }
        }

    }
}
