/*
 * Loads the weapon store tutorial XML from the streaming assets folder when the parser is built.
 * It then turns that XML into parallel lists of dialog text and element names.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.IO;

public class XMLParser 
{
    private const string _weaponStoreTutorial = "WeaponStoreTutorial";

    public TextAsset GameAsset;
    private XmlDocument xmlDoc;

    public XMLParser()
    {
        LoadXml(_weaponStoreTutorial);
    }

    /// <summary>
    /// Walks each UITutorialStore element two levels down and adds every grandchild's text to
    /// Dialogs and its name to Name at the same index:
    /// &lt;UITutorialStore&gt;&lt;Step&gt;&lt;Intro&gt;Hi&lt;/Intro&gt;&lt;/Step&gt;&lt;/UITutorialStore&gt;
    /// gives Dialogs ["Hi"] and Name ["Intro"].
    /// </summary>
    public TutorialShopData LoadTutorialDialogs()
    {
        TutorialShopData _tempDialog = new TutorialShopData();

        Debug.Log("Loading Dialog for Weapon Store Tutorial");

        XmlNodeList list = xmlDoc.GetElementsByTagName("UITutorialStore");
        foreach (XmlNode _node in list)
        {
            XmlNodeList dialogList = _node.ChildNodes;
            foreach (XmlNode _dialogNodes in dialogList)
            {
                foreach (XmlNode _dialogs in _dialogNodes)
                {
                    _tempDialog.Dialogs.Add(_dialogs.InnerText);
                    _tempDialog.Name.Add(_dialogs.Name);
                }
            }
        }
        return _tempDialog;
    }

    private void LoadXml(string xml)
    {
        xmlDoc = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the file are not fetched.
        xmlDoc.XmlResolver = null;
        string fileName = GetTextPath(xml);

        if (File.Exists(fileName))
        {
            System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fileName);
            xmlDoc.Load(reader);
            Debug.Log("Exist file in path " + fileName);
        }
        else
        {
            // When the file is absent, the document is filled from GameAsset only if that field is
            // set; otherwise it stays empty and the tutorial query finds nothing.
            if (GameAsset != null)
                xmlDoc.LoadXml(GameAsset.text);
            Debug.LogWarning("XML file doesnt exist in path " + fileName);
        }
    }

    private string GetTextPath(string xmlFile)
    {
        string returnString = GetTextFolderPath() + "/" + xmlFile + ".xml";
        return returnString;
    }

    private String GetTextFolderPath()
    {
        string url = Application.streamingAssetsPath;
        return url;
    }
}

public class TutorialShopData
{
    public List<string> Dialogs = new List<string>();
    public List<string> Name = new List<string>();
    public List<string> ID = new List<string>();
}
