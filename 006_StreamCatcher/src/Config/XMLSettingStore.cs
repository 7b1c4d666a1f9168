/*
 * Keeps named string settings in memory, sorted into groups, and moves them to and from one XML
 * file. Callers read and write through the nested dictionaries, and nothing reaches disk until
 * SaveSettings. LoadSettings discards all values held in memory before it reads the file. The file
 * has a settings root with group elements, each with a name attribute and setting children that
 * carry name and value attributes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

namespace StreamCatcher.Config
{
    internal class XMLSettingStore : ISettingsStore
    {
        /// <summary>
        /// the filename where xml store all values
        /// </summary>
        private String mXMLFileName;

        /// <summary>
        /// a table of dictionaries. keys are the group names,  
        /// values are dictionaries of group names and values
        /// </summary>
        private Dictionary<String, Dictionary<String, String>> mDictionariesByGroupName;

        /// <summary>
        /// Starts with an empty store; the file is not read until LoadSettings is called.
        /// </summary>
        public XMLSettingStore(String xmlFileName)
        {
            mXMLFileName = xmlFileName;
            mDictionariesByGroupName
                = new Dictionary<string, Dictionary<string, string>>();
        }

        /// <summary>
        /// Adds or overwrites one value and creates the group on first use; removing an existing
        /// key first lets Add replace it without throwing on a duplicate.
        /// </summary>
        public void WriteString(String group, String name, String val)
        {
            Dictionary<string, string> settingValues;

            if (mDictionariesByGroupName.ContainsKey(group))
            {
                settingValues = mDictionariesByGroupName[group];
            }
            else
            {
                settingValues = new Dictionary<string, string>();
                mDictionariesByGroupName[group] = settingValues;
            }

            if (settingValues.ContainsKey(name))
            {
                settingValues.Remove(name);
            }
            settingValues.Add(name, val);
        }

        /// <summary>
        /// Returns null when either the group or the name is unknown.
        /// </summary>
        public String ReadString(String group, String name)
        {
            String returnValue = null;

            if (mDictionariesByGroupName.ContainsKey(group))
            {
                Dictionary<string, string> settingValues
                    = mDictionariesByGroupName[group];

                if (settingValues.ContainsKey(name))
                {
                    returnValue = settingValues[name];
                }
            }

            return returnValue;
        }

        public void LoadSettings()
        {
            try
            {
                // The dictionary is replaced rather than cleared, so a dictionary handed out
                // earlier by GetGroupedSettings keeps its old contents.
                mDictionariesByGroupName
                    = new Dictionary<string, Dictionary<string, string>>();

                XmlDocument xDoc = new XmlDocument();
                // With no resolver set, external entities or DTDs that the file references are not
                // fetched.
                xDoc.XmlResolver = null;
                // A missing file leaves the document empty, so no groups are found and the store
                // ends up empty instead of failing.
                if (File.Exists(mXMLFileName))
                {
                    xDoc.Load(mXMLFileName);
                }
                // GetElementsByTagName matches group elements at any depth, not only the direct
                // children of the root.
                XmlNodeList xGroupNodes = xDoc.GetElementsByTagName("group");
                foreach (XmlNode xGroupNode in xGroupNodes)
                {
                    XmlElement xGroupNodeAsElement = xGroupNode as XmlElement;
                    if (xGroupNodeAsElement != null)
                    {
                        String groupName = xGroupNodeAsElement.GetAttribute("name");
                        Dictionary<string, string> settingValues;
                        // Groups repeated under the same name are merged into one dictionary.
                        if (mDictionariesByGroupName.ContainsKey(groupName))
                        {
                            settingValues = mDictionariesByGroupName[groupName];
                        }
                        else
                        {
                            settingValues = new Dictionary<string, string>();
                            mDictionariesByGroupName[groupName] = settingValues;
                        }

                        // This search also covers descendants, so setting elements nested deeper
                        // inside a group still count for that group.
                        XmlNodeList xSettingNodes = xGroupNodeAsElement.GetElementsByTagName("setting");
                        foreach (XmlNode xSettingNode in xSettingNodes)
                        {
                            XmlElement xSettingElement = xSettingNode as XmlElement;
                            if (xSettingElement != null)
                            {
                                String settingName = xSettingElement.GetAttribute("name");
                                String settingValue = xSettingElement.GetAttribute("value");
                                // When a setting name repeats, the later element wins: with value
                                // a first and value b second, b is kept.
                                if (settingValues.ContainsKey(settingName))
                                {
                                    settingValues.Remove(settingName);
                                }
                                settingValues.Add(settingName, settingValue);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while loading or parsing is rethrown as a plain Exception that
                // carries the file name and the inner message.
                throw new Exception("Error while parsing file '" + mXMLFileName + "'!\n" + e.Message);
            }
        }

        public void SaveSettings()
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.AppendChild(xDoc.CreateXmlDeclaration("1.0", "utf-8", ""));
                XmlNode root = xDoc.CreateElement("settings");
                xDoc.AppendChild(root);

                foreach (String groupName in mDictionariesByGroupName.Keys)
                {
                    XmlElement group = xDoc.CreateElement("group");
                    group.SetAttribute("name", groupName);
                    root.AppendChild(group);

                    Dictionary<string, string> settingValues
                        = mDictionariesByGroupName[groupName];

                    foreach (String name in settingValues.Keys)
                    {
                        String value = settingValues[name];
                        XmlElement setting = xDoc.CreateElement("setting");
                        setting.SetAttribute("name", name);
                        setting.SetAttribute("value", value);
                        group.AppendChild(setting);
                    }
                }

                // Overwrites the whole file, so only groups held in memory at this moment end up
                // on disk.
                xDoc.Save(mXMLFileName);
            }
            catch (Exception e)
            {
                throw new Exception("Error while saving file '" + mXMLFileName + "'!\n" + e.Message);
            }
        }


        /// <summary>
        /// Returns the stored dictionary itself, so the caller's edits change the store; an unknown
        /// group yields a new empty dictionary that is not added.
        /// </summary>
        public Dictionary<String, String> GetGroupedSettings(String group)
        {
            if (mDictionariesByGroupName.ContainsKey(group))
                return mDictionariesByGroupName[group];

            return new Dictionary<String, String>();
        }
    }
}
