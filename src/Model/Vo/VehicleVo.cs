/*
 * A vehicle definition read from a Vehicle XML element: id, name, price, fuel burn rate, mass and
 * upgrade list. UpdrageMap is not read from XML; VehicleModel.LoadData fills it from UpdrageList
 * by type.
 */
namespace Assets.Scripts.Model.Vo {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Assets.Scripts.Enum;

    [XmlRoot("Vehicle")]
    public class VehicleVo {

        [XmlElement("Id")]
        public int Id;

        [XmlElement("Name")]
        public string Name;

        [XmlElement("Price")]
        public int Price;

        [XmlElement("FuelBurnRate")]
        public float FuelBurnRate;

        [XmlElement("Mass")]
        public int Mass;

        [XmlArray("UpdrageList")]
        [XmlArrayItem("item")]
        public List<UpgradeVo> UpdrageList = new List<UpgradeVo>();

        /// <summary>
        /// Starts empty, so looking up a type before LoadData fills the map throws
        /// KeyNotFoundException.
        /// </summary>
        [XmlIgnore]
        public Dictionary<UpgradeType, UpgradeVo> UpdrageMap = new Dictionary<UpgradeType, UpgradeVo>();

        public VehicleVo() {
            
        }
    }
}
