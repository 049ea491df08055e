// Stand-in for the configurator's PrivilegesData library.
namespace Utility
{
    public class PrivilegesData
    {
    }
}
