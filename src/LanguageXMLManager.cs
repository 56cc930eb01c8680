/*
 * This reads an XML text asset from Resources/XML into SavedItems. The root element is Languages,
 * and it holds a SavedTexts array of StringItem elements, each read as a LanguageXMLColumns row. A
 * missing asset logs an error and returns null, so callers must check the result.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("Languages")]
public class LanguageXMLManager : ScriptableObject
{
    /// <summary>
    /// XmlSerializer only handles public members, so these private fields are never filled from the
    /// XML.
    /// </summary>
    private TextAsset xmlDefinition;
    private string fileName;

    [XmlArray("SavedTexts")]
    [XmlArrayItem("StringItem")]
    public List<LanguageXMLColumns> SavedItems = new List<LanguageXMLColumns>();

    public static LanguageXMLManager Load(string xmlName)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(LanguageXMLManager));
        // The path is relative to a Resources folder and has no extension, so "Strings" loads
        // Resources/XML/Strings.xml.
        TextAsset _xml = Resources.Load<TextAsset>("XML/" + xmlName);
        if (_xml)
        {
            StringReader reader = new StringReader(_xml.text);
            // Malformed XML makes Deserialize throw, and the as cast gives null if the root does
            // not map to this type.
            LanguageXMLManager deserializedXML = serializer.Deserialize(reader) as LanguageXMLManager;
            reader.Dispose();
            return deserializedXML;
        }
        else
        {
            Debug.Log("ERROR!!! " + xmlName + " was not found in Resources/XML");
            return null;
        }
    }
}
