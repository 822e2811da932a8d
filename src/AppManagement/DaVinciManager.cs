using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Welvitec.Extensions.AppManagement
{
  /// <summary>
  /// Used for communication between TesiraManager and DaVinci front-ends.
  /// TesiraManager only communicates out; it does not receive messages.
  /// Subscribe to.
  /// </summary>
  public class DaVinciManager
  {
    /// <summary>
    /// Event types listed here are never forwarded to the front end, though they still reach the
    /// internal switch in AlertDaVinci.
    /// </summary>
    private List<EventType> filter = new List<EventType>();
    private static DaVinciManager daVinciManager;
    private static object lockObject = new object();

    // Events
    public event EventOccurredHandler EventOccured
    {
      add { eventOccurred += value; }
      remove { eventOccurred -= value; }
    }
    event EventOccurredHandler eventOccurred;

    public event Action ServerReady
    {
      add { serverReady += value; }
      remove { serverReady -= value; }
    }
    event Action serverReady;

    public event Action ConnectToSystemFailed
    {
      add { connectToSystemFailed += value;}
      remove { connectToSystemFailed -= value; }
    }
    event Action connectToSystemFailed;

    public event Action AuthenticationFailed
    {
      add { authenticationFailed += value; }
      remove { authenticationFailed -= value; }
    }
    event Action authenticationFailed;

    // Properties
    private bool silenceEvents = true;
    private string communicationPipeName;
    public string CommunicationPipeName { get { return this.communicationPipeName; } set { this.communicationPipeName = value; } }
    Process applicationProcess;
    private Process ApplicationProcess { get { return applicationProcess; } set { applicationProcess = value; } }

    // Constructors
    private DaVinciManager()
    {
    }

    #region Public Methods
    /// <summary>
    /// Lazily created singleton; the lock makes the first creation happen once even if several
    /// threads ask at the same time.
    /// </summary>
    public static DaVinciManager Instance
    {
      get
      {
        lock (lockObject)
        {
          if (daVinciManager == null)
          {
            daVinciManager = new DaVinciManager();
          }
          return daVinciManager;
        }
      }
    }


    /// <summary>
    /// These EventTypes will not trigger a DaVinci alert
    /// </summary>
    public List<EventType> Filter
    {
      get { return filter; }
      set { filter = value; }
    }

    /// <summary>
    /// Prevents any alerts being raised from the next call to TesiraMediator.AlertDaVinci() until
    /// EnableDaVinciAlerts is called
    /// </summary>
    public void DisableDaVinciAlerts()
    {
      silenceEvents = true;
    }

    /// <summary>
    /// Allows alerts to functioning as per usual
    /// </summary>
    public void EnableDaVinciAlerts()
    {
      silenceEvents = false;
    }

    /// <summary>
    /// Sends an alert UP to DaVinci
    /// </summary>
    public void AlertDaVinci(EventType type, Severity severity)
    {
      // Passes an empty string as the info, so the transmission's middle field is blank.
      AlertDaVinci(type, string.Empty, severity);
    }


    /// <summary>
    /// Sends an alert via a named communication pipe up to DaVinci
    /// </summary>
    public void AlertDaVinci(EventType type, string info = "", Severity severity = Severity.Normal)
    {
      // Do not send the alert out if they are in the filter or if we there's a feverish lockdown
      if ((!Filter.Contains(type) && !silenceEvents))
      {
        // Alerts start silenced, so nothing is written until EnableDaVinciAlerts has been called.
        SendMessage(new Transmission(type, info, severity));
      }

      // Handle certain responses internally. (The tray app needs to know when to show the MainForm and to
      // notify us when the DcpServer is ready.
      switch (type)
      {

        case EventType.ServerReady:
          if (serverReady != null)
            serverReady();
          break;
        case EventType.ConnectToSystemFailed:
          if (connectToSystemFailed != null)
            connectToSystemFailed();
          break;
        case EventType.AuthenticationFailed:
          if (authenticationFailed != null)
            authenticationFailed();
          break;
      }
    }

    public void SendMessage(Transmission transmission)
    {
      // The transmission goes out on standard output, which a parent that redirects this process's
      // output reads as the pipe.
      Console.Out.WriteLine(transmission.Content);

    } 	// End method

		public void RegisterParentProcess( string parentProcessId )
    {
      int processId;

			// A null or non-numeric id is ignored, leaving no parent watched; GetProcessById
			// throws if no process has that id.
			if ( ( parentProcessId != null ) && int.TryParse( parentProcessId, out processId ) )
      {
        ApplicationProcess = Process.GetProcessById( processId );
        // Without EnableRaisingEvents the Exited handler would never fire.
        ApplicationProcess.EnableRaisingEvents = true;

        AttachEventHandlers();
      }
    }

    public void CompleteCommunicationPipe( string communicationPipeId)
    {
      // A null id leaves any earlier pipe name in place.
      if (communicationPipeId != null)
      {
        CommunicationPipeName = communicationPipeId;
      }
    }
    #endregion 	// End public methods

    private void AttachEventHandlers()
    {
      ApplicationProcess.Exited += new EventHandler( ApplicationProcess_Exited );
    }

    private void DetachEventHandlers()
    {
      ApplicationProcess.Exited -= new EventHandler( ApplicationProcess_Exited );
    }

    // Raise this event from an external pipe or... password communication
    public void RaiseEventOccurred_Event( EventType type )
    {
      ProcessEventArgs eventArgs = new ProcessEventArgs();
      eventArgs.EventType = type;

      if ( eventOccurred != null )
        eventOccurred( this, eventArgs );
    }

    void ApplicationProcess_Exited( object sender, EventArgs e )
    {
      // Subscribers hear about the exit before this process terminates itself.
      RaiseEventOccurred_Event( EventType.ProcessExited );

      if ( sender is Process )
      {
        DetachEventHandlers();
        // Kills the current process, so any code after the alert runs only in handlers that ran
        // before this line.
        Process.GetCurrentProcess().Kill();
      }
    }

  } 	// End class


} 	// End namespace
