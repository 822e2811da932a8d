/*
 * Checks the Mediator handshake, where Mediate sends its question as an alert and blocks until
 * Resume supplies the response it returns. It runs in the DaVinciManager collection because
 * Mediate writes through the shared manager.
 */
using System.Threading;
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
      int response = -1;
      Thread mediate = new Thread( () => response = Mediator.Mediate( EventType.MessageYesNo, "Save?" ) );
      mediate.IsBackground = true;
      DaVinciManager.Instance.EnableDaVinciAlerts();
      try
      {
        string written = AlertTests.Capture( () =>
        {
          mediate.Start();
          // This 500 ms join must time out, showing that Mediate is still waiting before Resume is
          // called.
          Assert.False( mediate.Join( 500 ) );
          Mediator.Resume( 2 );
          Assert.True( mediate.Join( 5000 ) );
        } );
        Assert.Equal( 2, response );
        // Trim drops the trailing newline of the single transmission.
        Assert.Equal( "MessageYesNo|Save?|Normal", written.Trim() );
      }
      finally
      {
        DaVinciManager.Instance.DisableDaVinciAlerts();
      }
    }

    [Fact]
    public void ResumeBeforeMediateMakesItReturnAtOnce()
    {
      int response = -1;
      Thread mediate = new Thread( () => response = Mediator.Mediate( EventType.MessageYesNo, "Again?" ) );
      mediate.IsBackground = true;
      // A Resume made before Mediate starts is kept, so Mediate returns 7 without blocking.
      Mediator.Resume( 7 );
      mediate.Start();
      Assert.True( mediate.Join( 5000 ) );
      Assert.Equal( 7, response );
    }
  }
}
