/*
 * Holds a culture's name attribute, read from its XML node; Name stays null when the node has no
 * attributes.
 */
using System;
using System.Xml.XPath;

namespace BrivoNia.Core.Config {

    class MySpaceCulture {

        private string name;

        public string Name {
            get {
                return name; 
            }
        }

        public void ProcessConfig(XPathNavigator culture) {
            if (culture.HasAttributes) {
                name = culture.GetAttribute("name", "");
            }
        }

    }
}
