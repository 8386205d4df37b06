public sealed partial class ModeImageButton
{
    /// <summary>
    /// Picks the image set of the button: Enabled shows BitmapResource41/42, Disabled
    /// BitmapResource43/44.
    /// </summary>
    public enum ButtonMode
    {
        Enabled,
        Disabled,
    }
}
