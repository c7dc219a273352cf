/*
 * XML-bound float list with one value per data element; VehicleModel indexes it by upgrade level.
 */
namespace Assets.Scripts.Model.Vo
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class PropertyListVo
    {
        public PropertyListVo()
        {
            
        }

        [XmlElement("data")]
        public List<float> List = new List<float>();
    }
}
