// Stand-in for the configurator's NetworkLayout library: a device on the bus.
namespace NetworkLayout
{
    public class NetworkNode
    {
    }
}
