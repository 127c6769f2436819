/*
 * Reads one link description from its XML node: the name attribute plus the text of the child
 * elements containedText and linkText, which the properties return.
 */
using System;
using System.Xml.XPath;

namespace BrivoNia.Core.Config {

    class MySpaceLink {

        private string name;
        private string containedText;
        private string linkText;

        public string Name {
            get {
                return name; 
            }
        }

        public string ContainedText {
            get {
                return containedText; 
            }
        }

        public string LinkText {
            get {
                return linkText; 
            }
        }

        public void ProcessConfig(XPathNavigator link) {
            if (link.HasAttributes) {
                name = link.GetAttribute("name", "");
            }

            XPathNodeIterator iterator = link.SelectChildren(XPathNodeType.Element);
            while (iterator.MoveNext()) {
                // This local hides the name field within the loop, so the field is not touched
                // here. A repeated child element overwrites the earlier one, so the last wins;
                // other element names are ignored.
                string name = iterator.Current.Name;
                if (name.Equals("containedText")) {
                    containedText = iterator.Current.Value;
                }
                else if (name.Equals("linkText")) {
                    linkText = iterator.Current.Value;
                }
            }
        }

    }
}
