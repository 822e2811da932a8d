/*
 * Starts a shell through EventfulProcess that reads a line, echoes it and writes to standard
 * error. It checks that all three streams are redirected and that Exited fires after the command
 * ends.
 */
using System.Threading;
using Welvitec.Extensions.AppManagement;
using Xunit;

namespace Welvitec.Extensions.Tests
{
  public class EventfulProcessTests
  {
    [Fact]
    public void StartRedirectsTheStreamsAndRaisesExited()
    {
      using ( EventfulProcess process = EventfulProcess.Start( "sh", "-c \"read answer; echo got $answer; echo oops >&2\"" ) )
      using ( ManualResetEventSlim exited = new ManualResetEventSlim() )
      {
        process.Exited += ( sender, e ) => exited.Set();
        // The shell blocks on read until this line arrives, so the ReadLine below gets "got yes".
        process.StandardInput.WriteLine( "yes" );
        Assert.Equal( "got yes", process.StandardOutput.ReadLine() );
        Assert.Equal( "oops", process.StandardError.ReadLine() );
        Assert.True( exited.Wait( 10000 ) );
      }
    }
  }
}
