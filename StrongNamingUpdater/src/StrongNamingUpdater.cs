/*
 * Rewrites assembly binding redirects in an XML config file from the command line. The first
 * argument names the file, and each following pair gives an assembly name and the version to
 * redirect it to. Main copies the file to a ".OLD" backup, loads it once into an XmlDocument and
 * passes that document to UpdateFileName for each pair in order. UpdateFileName finds the
 * bindingRedirect's newVersion attribute for the name, cloning an existing dependentAssembly entry
 * when none matches, then sets the version and saves. Names reach the XPath queries through
 * XPathLiteral, which handles apostrophes.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Xml.XPath;
using System.Reflection;

namespace StrongNamingUpdater
{
    public class StrongNamingUpdater
    {
        [STAThread]
        static void Main(string[] args)
        {
            ArrayList fileEntries = new ArrayList();
            string strongnamingFile = string.Empty;

            // An odd count leaves the rest of the arguments after the file name as whole
            // name/version pairs; for example, 5 arguments give the file plus two pairs.
            if (args.Length >= 0 && args.Length % 2 != 0)
            {
                int i = 0;
                strongnamingFile = args[i++];

                // The i + 1 check keeps the version read inside the array, so every complete pair
                // is taken.
                while (i + 1 < args.Length)
                {
                    FileEntryInformation fileEntry = new FileEntryInformation();
                    fileEntry.FileName = args[i++];
                    fileEntry.Version = args[i++];
                    fileEntries.Add(fileEntry);
                }
                
                // A lone file name gives no pairs, so nothing is backed up or changed.
                if (fileEntries.Count > 0)
                {
                    // A read-only flag on an earlier backup is cleared first so that Delete and
                    // the overwriting Copy can replace it; XOR clears the flag here because the
                    // test has just shown it is set.
                    if (File.Exists(strongnamingFile + ".OLD") && 
                        ((File.GetAttributes(strongnamingFile + ".OLD") & FileAttributes.ReadOnly)
                        == FileAttributes.ReadOnly))
                    {
                        File.SetAttributes(strongnamingFile + ".OLD",
                            File.GetAttributes(strongnamingFile + ".OLD") ^ FileAttributes.ReadOnly);
                    }
                    File.Delete(strongnamingFile + ".OLD");
                    File.Copy(strongnamingFile, strongnamingFile + ".OLD", true);

                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(strongnamingFile);
                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                    // Binding elements sit in the assembly binding namespace, so every ns: step in
                    // the queries needs this prefix or it matches nothing.
                    nsmgr.AddNamespace("ns", "urn:schemas-microsoft-com:asm.v1");
                    int counter = 0;
                    bool bResult = true;
                    // The loop stops at the first name UpdateFileName cannot resolve, and the
                    // final save is then skipped, although earlier names were already written by
                    // their own calls.
                    for (counter = 0; bResult && counter < fileEntries.Count; counter++)
                    {
                        FileEntryInformation fileEntryInformation = fileEntries[counter] as FileEntryInformation;
                        bResult = UpdateFileName(xmlDoc, nsmgr, strongnamingFile, fileEntryInformation.FileName, fileEntryInformation.Version);
                    }
                    if (bResult)
                    {
                        try
                        {
                            xmlDoc.Save(strongnamingFile);
                            Console.WriteLine(strongnamingFile + " was updated to use the new version numbers.  A copy of the original version of the file was saved with the name:  \"" + strongnamingFile + ".OLD\"");
                        }
                        catch (Exception)
                        {
                            Console.WriteLine("An error occured during the saving process of the XML doc.");
                        }
                    }
                }
            }
            else
            {
                Console.WriteLine("Invalid number of arguments passed.");
            }
        }

        public static bool UpdateFileName(XmlDocument xmlDoc, XmlNamespaceManager nsmgr, 
            string strongNamingFileName, string entryName, string newVersion)
        {
            bool bResult = false;

            bool bNeedToAdd = false;
            XmlNode valueToUpdate = null;
            try
            {
                // The name goes into the XPath as a quoted string literal, so a quote in it
                // still matches the entry of that name.
                valueToUpdate = xmlDoc.DocumentElement.SelectSingleNode(
                    string.Format("/configuration/runtime/ns:assemblyBinding/ns:dependentAssembly[ns:assemblyIdentity/@name={0}]/ns:bindingRedirect/@newVersion", XPathLiteral(entryName)), nsmgr);
                // A missing attribute and a query the XPath parser rejects both lead to adding a
                // new entry.
                bNeedToAdd = (null == valueToUpdate);
            }
            catch (XPathException)
            {
                bNeedToAdd = true;
            }

            if (bNeedToAdd)
            {
                XmlNode xmlNode = xmlDoc.DocumentElement.SelectSingleNode("/configuration/runtime/ns:assemblyBinding", nsmgr);
                if (null != xmlNode)
                {
                    XmlNode cloneableNode = xmlDoc.DocumentElement.SelectSingleNode(
                        "/configuration/runtime/ns:assemblyBinding/ns:dependentAssembly", nsmgr);
                    if (null != cloneableNode)
                    {
                        // The first existing dependentAssembly serves as a template, so the new
                        // entry keeps its children, including its bindingRedirect, and only the
                        // name and, where possible, the token change; its first child is taken to
                        // be the identity element.
                        XmlNode clonedNode = cloneableNode.Clone();
                        XmlNode assembly = clonedNode.FirstChild;
                        if (null != assembly)
                        {
                            XmlAttribute assemblyNameAttr = assembly.Attributes["name"];
                            assemblyNameAttr.InnerText = entryName;

                            try
                            {
                                // The name is also tried as a file path; the token bytes become
                                // hex without dashes, e.g. {0xB7, 0x7A} gives "B7-7A" then "B77A";
                                // if loading fails the template's token stays.
                                Assembly assemblyAdded = Assembly.ReflectionOnlyLoadFrom(entryName);
                                if (null != assemblyAdded)
                                {
                                    assemblyNameAttr = assembly.Attributes["publicKeyToken"];
                                    AssemblyName assemblyName = assemblyAdded.GetName();
                                    assemblyNameAttr.InnerText = BitConverter.ToString(assemblyName.GetPublicKeyToken()).Replace("-", "");
                                }
                            }
                            catch
                            {
                                // didn't load, moving on
                            }

                            xmlNode.AppendChild(clonedNode);
                            // The same path is queried again so that the newly appended entry's
                            // newVersion attribute is found just as an existing one would be.
                            valueToUpdate = xmlDoc.DocumentElement.SelectSingleNode(
                                string.Format("/configuration/runtime/ns:assemblyBinding/ns:dependentAssembly[ns:assemblyIdentity/@name={0}]/ns:bindingRedirect/@newVersion", XPathLiteral(entryName)), nsmgr);
                        }
                    }
                }
            }

            // False when no attribute was found or created, e.g. when there is no assemblyBinding
            // or no dependentAssembly to copy.
            if (null == valueToUpdate)
            {
                return bResult;
            }

            valueToUpdate.InnerText = newVersion;
            try
            {
                // The file is written after each name, and a failed save is only reported, so the
                // method still returns true.
                xmlDoc.Save(strongNamingFileName);
                Console.WriteLine("Strong naming was updated to use the version number " + newVersion + " for the '" + entryName + "' file.");
            }
            catch (Exception)
            {
                Console.WriteLine("An error occured during the saving process of the XML doc.");
            }

            bResult = true;
            return bResult;
        }

        // A name holding an apostrophe is joined with concat(), since an XPath literal cannot escape it.
        private static string XPathLiteral(string value)
        {
            // For "a'b" the replace gives a',"'",'b, which wraps to concat('a',"'",'b'); a name
            // without an apostrophe is just put in single quotes.
            return value.Contains("'") ? "concat('" + value.Replace("'", "',\"'\",'") + "')" : "'" + value + "'";
        }
    }
}
