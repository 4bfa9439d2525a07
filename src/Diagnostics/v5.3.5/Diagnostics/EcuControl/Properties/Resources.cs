namespace Vector.Diagnostics.EcuControl.Properties
{
    /// <summary>
    /// Names the messages of Properties/Resources.resx, which EcuControl reads through its ResourceManager.
    /// </summary>
    internal class Resources
    {
    }
}
