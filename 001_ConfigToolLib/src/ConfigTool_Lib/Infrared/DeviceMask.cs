/*
 * Deserializes each IRDevice XML element into an entry of Brands.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ConfigTool_Tools;
using System.Xml;

namespace ConfigTool_Lib.Infrared
{
    public class DeviceMask
    {
        [XmlElement("IRDevice")]
        public List<IRDevMaskBrand> Brands;
    }
}
