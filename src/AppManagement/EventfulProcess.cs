/*
 * Starts child processes that always raise Exited events and run with shell execution off and
 * standard input, output and error redirected. Every Start overload fills in a ProcessStartInfo
 * and passes it to Start(ProcessStartInfo), which conditions it again, attaches it to a new
 * instance and starts that instance.
 */
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using System.Security;

namespace Welvitec.Extensions.AppManagement
{
  /// <summary>
  /// Signature of DaVinciManager.EventOccured; handlers receive the sender and a ProcessEventArgs
  /// carrying the EventType.
  /// </summary>
  public delegate void EventOccurredHandler( object sender, ProcessEventArgs e );

  public class EventfulProcess : Process
  {
    public EventfulProcess()
    {
      EnableRaisingEvents = true;
      // Stream redirection and the UserName, Password and Domain fields all need UseShellExecute
      // off, so the default StartInfo is conditioned here.
      ConditionStartInfo( this.StartInfo );
    }


    public static EventfulProcess Start( ProcessStartInfo startInfo )
    {
      EventfulProcess process = new EventfulProcess();
      // Conditioned again because a caller-supplied startInfo has not passed through the
      // constructor.
      ConditionStartInfo( startInfo );
      process.StartInfo = startInfo;
      process.Start();
      return process;
    }

    public static EventfulProcess Start( string filename )
    {
      // A temporary instance is built only to borrow its already-conditioned StartInfo, whose
      // fields are set through the nested initializer.
      ProcessStartInfo psi = new EventfulProcess()
      {
        StartInfo =
        {
          FileName = filename
        }
      }.StartInfo;

      return Start( psi );
    }

    public static EventfulProcess Start( string filename, string arguments )
    {
      ProcessStartInfo psi = new EventfulProcess()
      {
        StartInfo =
        {
          FileName = filename,
          Arguments = arguments
        }
      }.StartInfo;

      return Start( psi );
    }

    public static EventfulProcess Start( string filename, string userName, SecureString password, string domain )
    {
      ProcessStartInfo psi = new EventfulProcess()
      {
        StartInfo =
        {
          FileName = filename,
          UserName = userName,
          Password = password,
          Domain = domain
        }
      }.StartInfo;

      return Start( psi );
    }

    public static EventfulProcess Start( string filename, string arguments, string userName, SecureString password, string domain )
    {
      ProcessStartInfo psi = new EventfulProcess()
      {
        StartInfo =
        {
          FileName = filename,
          Arguments = arguments,
          UserName = userName,
          Password = password,
          Domain = domain
        }
      }.StartInfo;

      return Start( psi );
    }

    private static void ConditionStartInfo( ProcessStartInfo startInfo )
    {
      if ( startInfo != null )
      {
        startInfo.UseShellExecute = false;
        startInfo.RedirectStandardError = true;
        startInfo.RedirectStandardInput = true;
        startInfo.RedirectStandardOutput = true;
      }
    }
  }
}
