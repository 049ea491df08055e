// Stand-in for the configurator's CommLayerInterface library.
namespace CommLayerInterface
{
    public class CommunicationMessage
    {
        public byte[] Data { get; set; }
    }

    public enum ReadWriteStatus
    {
        ReadParameters,
        WriteParameters
    }
}
