// Stand-in for the host program's NetworkLayout and DeviceLayerInterface libraries: types that the
// plug-ins only pass along or name in signatures.
namespace NetworkLayout
{
    /// <summary>
    /// A node on the bus.
    /// </summary>
    public class NetworkNode
    {
    }
}

namespace DeviceLayerInterface
{
    public interface IDeviceProperties
    {
    }
}
