/*
 * Holds four name-keyed lookup tables (pages, links, regex patterns and cultures) and fills them
 * from the child elements of one XML element. ProcessConfig walks those children. It hands each
 * page, link and culture element to a new object's own ProcessConfig, then stores the object under
 * its Name. Pattern elements are stored directly as name-to-text pairs. Callers read the tables
 * through the Get methods or the exposed Hashtables, which are the live instances, so changes made
 * through them are seen by the Get methods.
 */
using System;
using System.Xml.XPath;
using System.Collections;

namespace BrivoNia.Core.Config {

    class MySpaceConfig {
        
        /// <summary>
        /// Maps page name to MySpacePage; links, patterns and cultures follow the same
        /// name-to-value layout.
        /// </summary>
        private Hashtable pages;
        private Hashtable links;
        private Hashtable patterns;
        private Hashtable cultures;

        public MySpaceConfig() {
            pages = new Hashtable();
            links = new Hashtable();
            patterns = new Hashtable();
            cultures = new Hashtable();
        }

        public Hashtable Pages {
            get {
                return pages; 
            }
        }

        public void AddPage(MySpacePage page) {
            // Hashtable.Add throws ArgumentException on a duplicate name. It throws
            // ArgumentNullException when Name is null, which happens for a page element that has
            // no attributes at all.
            pages.Add(page.Name, page);
        }

        public void RemovePage(MySpacePage page) {
            pages.Remove(page.Name);
        }

        public MySpacePage GetPage(string name) {
            // The indexer returns null for an unknown name rather than throwing, so callers must
            // null-check the result.
            return (MySpacePage)pages[name];
        }

        public Hashtable Links {
            get {
                return links; 
            }
        }

        public void AddLink(MySpaceLink link) {
            links.Add(link.Name, link);
        }

        public void RemoveLink(MySpaceLink link) {
            links.Remove(link.Name);
        }

        public MySpaceLink GetLink(string name) {
            // Also returns null for an unknown name, and callers that dereference the result
            // without checking will fail there.
            return (MySpaceLink)links[name];
        }

        public Hashtable Patterns {
            get {
                return patterns; 
            }
        }

        public void AddPattern(string name, string pattern) {
            // A second pattern with the same name throws, so pattern names must be unique within
            // one configuration element.
            patterns.Add(name, pattern);
        }

        public void RemovePattern(string name) {
            patterns.Remove(name);
        }

        public string GetPattern(string name) {
            return (string)patterns[name];
        }

        public Hashtable Cultures {
            get {
                return cultures; 
            }
        }

        public void AddCulture(MySpaceCulture culture) {
            cultures.Add(culture.Name, culture);
        }

        public void RemoveCulture(MySpaceCulture culture) {
            cultures.Remove(culture.Name);
        }

        public MySpaceCulture GetCulture(string name) {
            return (MySpaceCulture)cultures[name];
        }

        public void ProcessConfig(XPathNavigator myspace) {
            // Only direct element children are visited; elements with any other name are skipped
            // without error.
            XPathNodeIterator iterator = myspace.SelectChildren(XPathNodeType.Element);
            while (iterator.MoveNext()) {                
                string name = iterator.Current.Name;
                if (name.Equals("page")) {
                    MySpacePage page = new MySpacePage();
			        page.ProcessConfig(iterator.Current);
                    AddPage(page);
                }
                else if (name.Equals("link")) {
                    MySpaceLink link = new MySpaceLink();
			        link.ProcessConfig(iterator.Current);
                    AddLink(link);
                }
                else if (name.Equals("pattern")) {
                    // A pattern element with no attributes is dropped. One that has attributes but
                    // no name attribute is stored under the empty string, because GetAttribute
                    // returns "" when the attribute is missing.
                    if (iterator.Current.HasAttributes) {
                        string patternName = iterator.Current.GetAttribute("name", "");
                        // Value is the element's full text content, which later serves as a
                        // regular expression.
                        AddPattern(patternName, iterator.Current.Value);
                    }
                }
                else if (name.Equals("culture")) {
                    MySpaceCulture culture = new MySpaceCulture();
			        culture.ProcessConfig(iterator.Current);
                    AddCulture(culture);
                }
            }
        }

    }
}
