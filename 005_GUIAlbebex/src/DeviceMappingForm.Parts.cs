public sealed partial class DeviceMappingForm
{
    /// <summary>
    /// Add builds a new mix device (ShowDeviceList), Edit works on a copy of an existing one
    /// (ShowRfMixDevice).
    /// </summary>
    public enum MappingMode
    {
        Add,
        Edit
    }
}
