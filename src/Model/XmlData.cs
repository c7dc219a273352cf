/*
 * Reads a Resources/Data text asset and deserializes each element child of its root separately as
 * a T, so the root element may have any name.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace Assets.Scripts.Model
{
    /// <summary>
    /// Reads a data file from Resources/Data whose root element holds one element per item.
    /// </summary>
    public static class XmlData
    {
        public static List<T> Load<T>(string name, string itemName) where T : class
        {
            var list = new List<T>();
            var textAsset = Resources.Load<TextAsset>("Data/" + name);
            if (textAsset == null)
            {
                Debug.LogError("Missing data file: " + name);
                // A missing file logs an error and returns an empty list; RewardModel then uses a
                // new RewardData.
                return list;
            }
            var document = new XmlDocument { XmlResolver = null };
            document.LoadXml(textAsset.text);
            // itemName replaces T's own element name, so "Level" items fill LevelVo.
            var serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(itemName));
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element) continue;
                using (var reader = new StringReader(node.OuterXml))
                {
                    list.Add((T)serializer.Deserialize(reader));
                }
            }
            return list;
        }
    }
}
