/*
 * Checks what DaVinciManager.AlertDaVinci writes to standard output. Each alert should be one line
 * of the form type|message|severity, and nothing should be written when the type is in Filter or
 * alerts are disabled. Capture swaps Console.Out for a StringWriter around a single call so its
 * text can be compared exactly. The file also checks that three internal events still fire when
 * output is suppressed, and that RegisterParentProcess accepts an id that is not a number.
 */
using System;
using System.IO;
using Welvitec.Extensions.AppManagement;
using Xunit;

namespace Welvitec.Extensions.Tests
{
  /// <summary>
  /// DaVinciManager is a process-wide singleton and Console is global, so every test that touches
  /// them runs in this collection, one at a time. Each test starts with alerts enabled and leaves
  /// them silenced with an empty Filter, as a new process has them.
  /// </summary>
  [Collection( "DaVinciManager" )]
  public class AlertTests : IDisposable
  {
    DaVinciManager manager = DaVinciManager.Instance;

    public AlertTests()
    {
      manager.EnableDaVinciAlerts();
    }

    public void Dispose()
    {
      manager.DisableDaVinciAlerts();
      manager.Filter.Clear();
    }

    /// <summary>
    /// Runs the action with standard output captured and returns what it wrote.
    /// </summary>
    internal static string Capture( Action action )
    {
      // The original writer is kept so finally can restore it even if the action throws; otherwise
      // later code would keep writing into this StringWriter.
      TextWriter original = Console.Out;
      StringWriter captured = new StringWriter();
      Console.SetOut( captured );
      try
      {
        action();
      }
      finally
      {
        Console.SetOut( original );
      }
      return captured.ToString();
    }

    [Fact]
    public void AlertWritesOneTransmissionLine()
    {
      // With no severity given the third field is Normal; with a severity but no message the
      // middle field is empty, giving two adjacent bars.
      Assert.Equal( "SystemConnected|Room 1|Normal" + Environment.NewLine,
        Capture( () => manager.AlertDaVinci( EventType.SystemConnected, "Room 1" ) ) );
      Assert.Equal( "SendFileFailure||Catastrophic" + Environment.NewLine,
        Capture( () => manager.AlertDaVinci( EventType.SendFileFailure, Severity.Catastrophic ) ) );
    }

    [Fact]
    public void NewlinesInTheMessageStayOnOneLine()
    {
      // Both "\r\n" and a lone "\n" become one {newline} each, so a message cannot split a
      // transmission across lines read with ReadLine.
      Assert.Equal( "MessageOK|a{newline}b{newline}c|Normal" + Environment.NewLine,
        Capture( () => manager.AlertDaVinci( EventType.MessageOK, "a\r\nb\nc" ) ) );
    }

    [Fact]
    public void FilteredTypesAndSilencedAlertsWriteNothing()
    {
      manager.Filter.Add( EventType.DevicesDiscovered );
      Assert.Equal( "", Capture( () => manager.AlertDaVinci( EventType.DevicesDiscovered, "x" ) ) );

      // Disabling silences types that are not in Filter too, so nothing reaches output here.
      manager.DisableDaVinciAlerts();
      Assert.Equal( "", Capture( () => manager.AlertDaVinci( EventType.SystemConnected, "x" ) ) );
    }

    [Fact]
    public void InternalEventsAreRaisedWhenSilencedOrFiltered()
    {
      string raised = "";
      Action ready = () => raised += "ready ";
      Action connectFailed = () => raised += "connect ";
      Action authenticationFailed = () => raised += "auth";
      // The handlers are detached in finally because the singleton outlives this test; a leftover
      // handler would keep firing in later tests.
      manager.ServerReady += ready;
      manager.ConnectToSystemFailed += connectFailed;
      manager.AuthenticationFailed += authenticationFailed;
      try
      {
        manager.Filter.Add( EventType.ServerReady );
        manager.AlertDaVinci( EventType.ServerReady );
        manager.DisableDaVinciAlerts();
        manager.AlertDaVinci( EventType.ConnectToSystemFailed );
        manager.AlertDaVinci( EventType.AuthenticationFailed );
      }
      finally
      {
        manager.ServerReady -= ready;
        manager.ConnectToSystemFailed -= connectFailed;
        manager.AuthenticationFailed -= authenticationFailed;
      }
      // All three events must have fired in order: ServerReady even though it was filtered, and
      // the other two after alerts were disabled.
      Assert.Equal( "ready connect auth", raised );
    }

    [Fact]
    public void RegisterParentProcessIgnoresAnIdThatIsNoNumber()
    {
      // Record.Exception returns null when the call throws nothing.
      Assert.Null( Record.Exception( () => manager.RegisterParentProcess( "front-end" ) ) );
      Assert.Null( Record.Exception( () => manager.RegisterParentProcess( null ) ) );
    }
  }
}
