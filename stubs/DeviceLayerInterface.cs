// Stand-in for the configurator's DeviceLayerInterface library.
namespace DeviceLayerInterface
{
    public interface IDeviceProperties
    {
    }
}
