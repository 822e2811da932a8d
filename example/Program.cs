using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Welvitec.Extensions.AppManagement;

namespace Welvitec.Extensions.Example
{
  /// <summary>
  /// Plays both callers of the library. With no argument, or the question to ask, it is the front
  /// end: it starts itself again as the manager, prints the manager's transmissions and answers its
  /// question from standard input. With "manager parentId question" it is the manager.
  /// </summary>
  public static class Program
  {
    public static void Main( string[] args )
    {
      if ( ( args.Length == 3 ) && ( args[0] == "manager" ) )
        RunManager( args[1], args[2] );
      else
        RunFrontEnd( args.Length > 0 ? args[0] : "Keep the new layout?" );
    }

    /// <summary>
    /// Starts the manager, prints each transmission it sends and hands it the user's answer; ends
    /// once the manager's reply to that answer has arrived.
    /// </summary>
    static void RunFrontEnd( string question )
    {
      string arguments = String.Format( "manager {0} \"{1}\"", Process.GetCurrentProcess().Id, question );
      EventfulProcess manager = EventfulProcess.Start( Assembly.GetEntryAssembly().Location, arguments );
      bool answered = false;
      string line;

      while ( ( line = manager.StandardOutput.ReadLine() ) != null )
      {
        Console.WriteLine( line );
        if ( answered )
          break;

        if ( line.StartsWith( EventType.MessageYesNo + "|" ) )
        {
          manager.StandardInput.WriteLine( Console.ReadLine() );
          answered = true;
        }
      }
    }

    /// <summary>
    /// Watches the front end, sends a few alerts, asks the question and alerts the answer; the
    /// library ends this process when the front end exits.
    /// </summary>
    static void RunManager( string parentProcessId, string question )
    {
      DaVinciManager manager = DaVinciManager.Instance;
      manager.EventOccured += ( sender, e ) => manager.AlertDaVinci( e.EventType, "front end " + parentProcessId + " exited" );
      manager.RegisterParentProcess( parentProcessId );
      manager.Filter.Add( EventType.DeviceDiscoveryDisabled );
      manager.EnableDaVinciAlerts();

      manager.AlertDaVinci( EventType.ServerStarted, "manager " + Process.GetCurrentProcess().Id );
      manager.AlertDaVinci( EventType.DeviceDiscoveryDisabled, "filtered, never sent" );
      manager.AlertDaVinci( EventType.DevicesDiscovered, "Server-1\nServer-2" );

      new Thread( () => Mediator.Resume( Int32.Parse( Console.ReadLine() ) ) ) { IsBackground = true }.Start();
      int answer = Mediator.Mediate( EventType.MessageYesNo, question );
      manager.AlertDaVinci( EventType.MessageOK, "answer " + answer );

      Thread.Sleep( Timeout.Infinite );
    }
  }
}
