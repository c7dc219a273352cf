/*
 * One upgrade track of a vehicle read from XML: its type, its values under PropertyValues with one
 * float list per item, and its prices under PriceList. In XML the type is written as text through
 * TypeAsString.
 */
namespace Assets.Scripts.Model.Vo {

    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System;
    using Assets.Scripts.Enum;

    public class UpgradeVo {
        public UpgradeVo() {
            
        }

        /// <summary>
        /// Not written to XML itself, because TypeAsString carries the value as text.
        /// </summary>
        [XmlIgnore]
        public UpgradeType Type {
            get;
            set;
        }

        [XmlElement("Type")]
        public string TypeAsString {
            get {
                return Type.ToString();
            }
            // Empty or missing text gives Engine, and "Tires" gives UpgradeType.Tires. Enum.Parse
            // is case-sensitive here and throws ArgumentException for a name that is not in
            // UpgradeType.
            set {
                if(string.IsNullOrEmpty(value)) {
                    Type = UpgradeType.Engine;
                } else {
                    Type = (UpgradeType)Enum.Parse(typeof(UpgradeType), value);
                }
            }
        }

        [XmlArray("PropertyValues")]
        [XmlArrayItem("item")]
        public List<PropertyListVo> PropertyValues = new List<PropertyListVo>();

        [XmlArray("PriceList")]
        [XmlArrayItem("data")]
        public List<int> PriceList = new List<int>();
    }
}
