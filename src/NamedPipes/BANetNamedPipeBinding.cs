using System.ServiceModel;
using System.Xml;

namespace Welvitec.Extensions.NamedPipes
{
  public class BANetNamedPipeBinding : NetNamedPipeBinding
  {
    private const uint TWO_GIGABYTES = 2147483647;

    public BANetNamedPipeBinding() : base()
    {
      XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas();
      quotas.MaxStringContentLength = int.MaxValue;
      quotas.MaxArrayLength = int.MaxValue;
      quotas.MaxBytesPerRead = int.MaxValue;
      quotas.MaxDepth = int.MaxValue;
      quotas.MaxNameTableCharCount = int.MaxValue;

			//Temporarily hardcoding values until SFTP stops ignoring this var
			quotas.MaxDepth = 64;

      // Every size limit is raised to Int32.MaxValue (2147483647) so large file and state payloads
      // are not rejected by the default quotas.
      this.MaxReceivedMessageSize = int.MaxValue; // This property is the backbone of this class.
      this.MaxBufferSize = int.MaxValue;
      this.MaxBufferPoolSize = int.MaxValue;
      // An unbounded receive timeout keeps the channel open while a reply waits on the user.
      this.ReceiveTimeout = System.TimeSpan.MaxValue; // This shouldn't matter unless the user sits on a dialog for too long
      // Assigned last so the MaxDepth of 64 set just above is the value the binding uses.
      this.ReaderQuotas = quotas;
    }
  }
}
