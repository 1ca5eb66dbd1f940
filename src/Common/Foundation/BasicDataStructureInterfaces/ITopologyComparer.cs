namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>
    /// Compares the hardware topology a build result requires with the one of the target hardware.
    /// </summary>
    public interface ITopologyComparer
    {
    }
}
