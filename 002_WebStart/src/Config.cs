/*
 * Reads an XML application description from a URL or a local path, keeps its raw text, and indexes
 * its file entries by path. Both factories start with an empty Config and replace it only when
 * reading and parsing succeed. On any exception they log the message and return the empty
 * instance, whose name and version are null and whose file map is empty. Parsing runs in the
 * reading constructor, which walks ParseXML, ProcessApp and ProcessFile, each reading child
 * element text through GetNodeValue.
 */
using System;
using System.IO;
using System.Net;
using System.Collections;
using System.Xml.XPath;
using System.Xml;

namespace WebStart
{
	public class Config
	{
		protected Config() {
			fileInfoMap = new Hashtable();		
		}
		
		/// <summary>
		/// The whole text is read first so that ConfigBody holds exactly what was parsed; a parse
		/// error propagates to the calling factory.
		/// </summary>
		protected Config(TextReader reader) : this() {
			configBody = reader.ReadToEnd();
			ParseXML(new StringReader(configBody));
			reader.Close();			
		}

		public static Config CreateRemoteConfig(string configUrl) {
			Config config = new Config();
			
			if ( configUrl != null ) {
				WebResponse response = null;
			
				try
				{
					WebRequest request = WebRequest.Create(configUrl);
					response = request.GetResponse();
					TextReader reader = new StreamReader(response.GetResponseStream());	
					
					config = new Config(reader);
					reader.Close();
				}
				catch (Exception e)
				{
					// The logged initiator is the still-empty default Config, which is also what
					// the method returns.
					Logger.log(config, e.Message);
					// NOTE (2005/01/26): Use default middle atstacht in case of exception.
				}
				finally
				{
					if ( response != null ) {
						response.Close();
					}
				}
			}
			
			return config;
		}

		public static Config CreateLocalConfig(string configPath) {
			Config config = new Config();

			if ( configPath != null ) {
				TextReader reader = null;

				try
				{
					reader = new StreamReader(configPath);
					config = new Config(reader);
				}
				catch (Exception e)
				{
					Logger.log(config, e.Message);
				}
				finally
				{
					if ( reader != null) {
						reader.Close();
					}
				}

			}
			return config;
		}

		#region properties
		public string ConfigBody {
			get {
				return configBody;
			}
		}
		
		public string ApplicationName {
			get {
				return applicationName;
			}
		}
		
		public string ApplicationVersion {
			get {
				return applicationVersion;
			}
		}

		#endregion
		
		#region public section
		
		public ICollection FilePaths {
			get {
				return fileInfoMap.Keys;
			}
		}

		public FileInfo GetFileInfo(string path)
		{
			// Returns null for a path that the XML did not list.
			return (FileInfo) fileInfoMap[path];
		}
		
		#endregion
		
		#region private section
		private void ParseXML(StringReader reader) {
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTDs are skipped, and with no resolver no external entities or schemas are fetched.
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			XPathDocument document = new XPathDocument(XmlReader.Create(reader, settings));
			XPathNavigator navigator = document.CreateNavigator();
			// Matches only a document element named app; if the root has another name, nothing is
			// parsed and the name and version stay null.
			XPathNodeIterator iterator = navigator.Select("app");
			
			if ( iterator.MoveNext() ) {
				ProcessApp(iterator.Current);
			}
		}

		private void ProcessApp(XPathNavigator navigator) {
			applicationName = GetNodeValue(navigator, "name");
			applicationVersion = GetNodeValue(navigator, "version");

			XPathNodeIterator iterator = navigator.Select("file");
			
			while ( iterator.MoveNext() ) {
				ProcessFile(iterator.Current);
			}
		}

		private void ProcessFile(XPathNavigator navigator) {
			string path = GetNodeValue(navigator, "path");		
			string version = GetNodeValue(navigator, "version");
			
			// A duplicate path overwrites the earlier entry, and a file with no path element is
			// stored under the empty-string key.
			fileInfoMap[path] = new FileInfo(path, version);			
		}

		private string GetNodeValue(XPathNavigator navigator, string nodeName)
		{
			XPathNodeIterator iterator = navigator.Select(nodeName);
			
			if ( ! iterator.MoveNext() ) {
				return "";
			} 
			
			// Value is the concatenated text of the first matching child, so nested markup is
			// flattened into one string.
			return iterator.Current.Value;
		}
		
		#endregion
		
		#region private section
		private string applicationName;
		private string applicationVersion;
		
		private Hashtable fileInfoMap;
		
		private string configBody;
		#endregion
	}

	public class FileInfo {
		public FileInfo(string path, string version) {
			this.path = path;
			this.version = version;
		}
		
		#region properties
		public string Path {
			get { 
				return path;
			}
		}

		public string Version {
			get { 
				return version;
			}
		}

		#endregion

		#region private section
		private string path;
		private string version;
		#endregion
	}
	
}
