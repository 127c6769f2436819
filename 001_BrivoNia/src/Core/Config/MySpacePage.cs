/*
 * Describes one configured page: its name, its URL and a table of named string parameters, all
 * read from one XML element. ProcessConfig takes the name attribute, the url child's text and each
 * named entry under a parameters child. Callers can then read or overwrite parameters, or blank
 * them all with ClearParameters.
 */
using System;
using System.Xml.XPath;
using System.Collections;

namespace BrivoNia.Core.Config {

    class MySpacePage {

        public static readonly string LOGIN = "Login";
        public static readonly string ALL_FRIENDS = "AllFriends";
        public static readonly string SEND_MESSAGE = "SendMessage";
        public static readonly string COMMENT = "Comment";

        private string name;
        private string url;
        /// <summary>
        /// Maps parameter name to its string value; a value may be null after ClearParameters.
        /// </summary>
        private Hashtable parameters;

        public MySpacePage() {
            name = null;
            url = null;
            parameters = new Hashtable();
        }

        public string Name {
            get {
                return name; 
            }
            set {
                name = value; 
            }
        }

        public string Url {
            get {
                return url; 
            }
            set {
                url = value; 
            }
        }

        public void AddParameter(string name, string value) {
            // Add throws on a name that already exists, whereas SetParameter overwrites an
            // existing entry or inserts a new one.
            parameters.Add(name, value);
        }

        public void SetParameter(string name, string value) {
            parameters[name] = value;
        }

        public string GetParameter(string name) {
            return (string)parameters[name];
        }
                
        public Hashtable Parameters {
            get {
                return parameters; 
            }
        }

        public void ClearParameters() {
            // The keys are copied first because each indexer assignment changes the table, which
            // would invalidate an enumerator over the live Keys collection. Keys are kept with
            // null values, not removed.
            foreach (string param in new ArrayList(parameters.Keys)) {
                SetParameter(param, null);
            }
        }

        public void ProcessConfig(XPathNavigator page) {
            // With no attributes the name field keeps its current value, null on a new instance.
            // With attributes but no name attribute it becomes "".
            if (page.HasAttributes) {
                name = page.GetAttribute("name", "");
            }

            XPathNodeIterator iterator = page.SelectChildren(XPathNodeType.Element);
            while (iterator.MoveNext()) {
                // Inside the loop, name is the child element's name; it is not the page's name
                // field set above.
                string name = iterator.Current.Name;
                if (name.Equals("url")) {
                    // If several url elements appear, the last one wins.
                    url = iterator.Current.Value;
                }
                else if (name.Equals("parameters")) {
                    // Parameters are added to any already present, so a repeated parameter name
                    // throws.
                    ProcessParameters(iterator.Current);
                }
            }
        }

        private void ProcessParameters(XPathNavigator parameters) {
            XPathNodeIterator iterator = parameters.SelectChildren(XPathNodeType.Element);
            while (iterator.MoveNext()) {
                // Parameter elements without attributes are skipped.
                if (iterator.Current.HasAttributes) {
                    string paramName = iterator.Current.GetAttribute("name", "");
                    AddParameter(paramName, iterator.Current.Value);
                }
            }
        }

    }
}
