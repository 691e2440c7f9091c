namespace TorvaDor.Service.Core
{
    /// <summary>
    /// Puts text on the device's clipboard; the platform project registers its implementation.
    /// </summary>
    public interface IClipboardProvider
    {
        void ClipText(string text);
    }
}
