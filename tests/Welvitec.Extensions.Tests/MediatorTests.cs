using System.Threading;
using System.Threading.Tasks;
using Welvitec.Extensions.AppManagement;
using Xunit;

namespace Welvitec.Extensions.Tests
{
  [Collection( "DaVinciManager" )]
  public class MediatorTests
  {
    [Fact]
    public void MediateBlocksUntilResumeAndReturnsItsResponse()
    {
      DaVinciManager.Instance.EnableDaVinciAlerts();
      try
      {
        string written = AlertTests.Capture( () =>
        {
          Task<int> mediate = Task.Run( () => Mediator.Mediate( EventType.MessageYesNo, "Save?" ) );
          Assert.False( mediate.Wait( 500 ) );
          Mediator.Resume( 2 );
          Assert.True( mediate.Wait( 5000 ) );
          Assert.Equal( 2, mediate.Result );
        } );
        Assert.Equal( "MessageYesNo|Save?|Normal", written.Trim() );
      }
      finally
      {
        DaVinciManager.Instance.DisableDaVinciAlerts();
      }
    }
  }
}
