/*
 * Defines the event codes and severities passed between the manager and the front ends, and the
 * event data raised with them.
 */
using System;

namespace Welvitec.Extensions.AppManagement
{
  /// <summary>
  /// Values are numbered from 0 in declaration order, so ServerStarted is 0 and ServerReady is 4;
  /// Transmission writes the name, not the number.
  /// </summary>
  public enum EventType : int
  {
    ServerStarted,
    DevicesDiscovered,
    NoDevicesDiscovered,
    DeviceDiscoveryDisabled,
    ServerReady,
    SystemConnected,
    SystemDisconnected,
    ConnectToSystemFailed,
    SystemNotFound,
    SystemLayoutChanged,
    DeviceLostConnection,
    SilentLoginFailed,
    EmptyUserName,
    InvalidPrincipalName,
    AuthenticationFailed,
    PermissionDenied,
    SendFileSuccess,
    SendFileFailure,
    SendFilesSuccess,
    SendFilesFailure,
    ControlSurfaceCleared,
    ClearControlSurfaceFailed,
    SendConfigurationFailed,
    FileSchemaNewer,
    SerializationError,
    UserCanEditAccounts,
    UserCannotEditAccounts,
    MessageOK,
    MessageYesNo,
    ProcessExited,
    PresetUpdateComplete
  }

  public enum Severity : int
  {
    Normal,
    Catastrophic
  }

  /// <summary>
  /// RaiseEventOccurred_Event sets only EventType, leaving Severity at Normal and Message null.
  /// </summary>
  public class ProcessEventArgs : EventArgs
  {
    public EventType EventType { get; set; }
    public Severity Severity { get; set; }
    public string Message { get; set; }
  }
}
