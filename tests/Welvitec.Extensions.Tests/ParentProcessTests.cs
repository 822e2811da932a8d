/*
 * Runs the built example in its manager role with a sleep process as its parent, answers its
 * yes/no question with 1, and reads its output until the stream ends. It then checks that the
 * filtered type never arrived, that a multi-line message came as one line, that the answer was
 * alerted, and that a ProcessExited alert appeared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Welvitec.Extensions.AppManagement;
using Xunit;

namespace Welvitec.Extensions.Tests
{
  public class ParentProcessTests
  {
    /// <summary>
    /// Runs the example's manager role as a front end starts it, with a short-lived process as its
    /// parent, and reads what it sends until it ends.
    /// </summary>
    [Fact]
    public void ManagerEndsItselfWhenItsParentExits()
    {
      string example = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Welvitec.Extensions.Example.exe" );
      List<string> lines = new List<string>();

      // Sleeping for 2 seconds gives the manager a parent that exits soon after startup.
      using ( Process parent = Process.Start( "sleep", "2" ) )
      using ( EventfulProcess manager = EventfulProcess.Start( example, "manager " + parent.Id + " \"Keep going?\"" ) )
      {
        try
        {
          Task<string> read;
          // Each read waits at most 20 seconds; the loop ends on a timeout or when ReadLineAsync
          // yields null at end of stream.
          while ( ( read = manager.StandardOutput.ReadLineAsync() ).Wait( 20000 ) && ( read.Result != null ) )
          {
            lines.Add( read.Result );
            if ( read.Result.StartsWith( "MessageYesNo|" ) )
              manager.StandardInput.WriteLine( "1" );
          }
          Assert.True( manager.WaitForExit( 20000 ) );
        }
        finally
        {
          // Kill only runs if the manager is still running, so a failed assertion does not leave
          // it behind.
          if ( !manager.HasExited )
            manager.Kill();
        }
      }

      Assert.DoesNotContain( lines, line => line.StartsWith( "DeviceDiscoveryDisabled|" ) );
      Assert.Contains( "DevicesDiscovered|Server-1{newline}Server-2|Normal", lines );
      Assert.Contains( "MessageOK|answer 1|Normal", lines );
      Assert.Contains( lines, line => line.StartsWith( "ProcessExited|" ) );
    }
  }
}
