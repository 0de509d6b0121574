using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class describes an item of localisation dictionary
/// </summary>
public class LocalisationItem
{
    // Key - is an attribute that is stored in tag
    [XmlAttribute("key")]
    public string Key;
    // Value - is an item that is stored between opening and closing tag
    public string Value;
}

/// <summary>
/// This class describe localisation dictionary
/// </summary>
[XmlRoot("Localisation")]
public class LocalisationDictionary
{
    [XmlArray("LocalDictionary"), 
    XmlArrayItem("Text")]
    public List<LocalisationItem> Dictionary;
}

/// <summary>
/// The class is responsible for a loading of localisation dictonary and
/// for access to a value by key.
/// </summary>
public class Language
{
    private LocalisationDictionary dictionary;
    /// <summary>
    /// Default constructor.
    /// System language will be set as a current one. 
    /// Or, if the matching by name between system language and names of xml files was failed,
    /// English language will be set.
    /// </summary>
    private Language()
    {
        string language = Application.systemLanguage.ToString(); //Current System Language

        //If localisation not found use default language English
        TextAsset asset = Resources.Load("Locales/" + language) as TextAsset;

        if (asset == null)
        {
            asset = Resources.Load("Locales/English") as TextAsset;
        }
        string xmlString = (asset != null)
            ? asset.text
            : string.Empty;

        // Deserealize asset into LocalisationDictionary object
        XmlSerializer deseriealizer = new XmlSerializer(typeof(LocalisationDictionary));

        using (TextReader reader = new StringReader(xmlString))
        {
            dictionary = deseriealizer.Deserialize(reader) as LocalisationDictionary;
        }
    }

    #region Singleton
    private static Language _intance;
    public static Language Instance
    {
        get
        {
            if (_intance == null)
            {
                _intance = new Language();
            }

            return _intance;
        }
    }
    #endregion

    /// <summary>
    /// Return a text by key.
    /// </summary>
    /// <param name="key">Key to some text which is need</param>
    public string GetTextByKey(string key)
    {
        string value = string.Empty;

        foreach (var item in dictionary.Dictionary)
        {
            if (item.Key == key)
            {
                value = item.Value;
                break;
            }
        }

        if (value == string.Empty)
        {
            Debug.LogError(string.Format("No Value with key \"{0}\"", key));
        }

        return value;
    }

   
}
