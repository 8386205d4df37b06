/*
 * An attribute for enum members whose text GetMyEnumDescription returns in place of the member
 * name.
 */
namespace ConfigTool_Tools
{
    using System;

    public class MyEnumDescription : Attribute
    {
        public string DescText;

        public MyEnumDescription(string desc)
        {
            this.DescText = desc;
        }
    }
}
