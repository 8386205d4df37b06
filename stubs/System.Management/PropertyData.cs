// Stand-in for WMI's PropertyData (Mono's System.Management throws): a property's name and value.
namespace System.Management
{
    internal class PropertyData
    {
        public PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }
}
