using System.Threading;

namespace Welvitec.Extensions.AppManagement
{
  /// <summary>
  /// A Mediator is used to communicate through two threads that operate on opposite layers of the abstraction
  /// Tesira Server is a Mediator
  /// </summary>
  public static class Mediator
  {
    #region Data Fields
    static object lockObject = new object();
    /// <summary>
    /// One shared event serves every caller, so only one Mediate call can wait for a reply at a
    /// time.
    /// </summary>
    static ManualResetEventSlim mres = new ManualResetEventSlim();
    static int MessageBoxResponse { get; set; }
    #endregion

    #region Public Methods
    /// <summary>
    /// Tells DaVinci Manager to tell ZenderixApp to display a messageBox with the given EventType and
    /// message to the DaVinci user
    /// </summary>
    public static int Mediate(EventType eventType, string messageForDaVinciUser)
    {
      DaVinciManager.Instance.AlertDaVinci(eventType, messageForDaVinciUser, Severity.Normal);
      // Blocks the calling thread until Resume is called, with no timeout.
      SuspendThread();
      // Returns whatever value Resume stored last.
      return MessageBoxResponse;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Suspends the thread to be resumed later by Resume or Resume returns immediately if Resume was called before SuspendThread
    /// Wait() suspends the thread until the condition is established (or returns at once if its already set)
    /// Reset() then resets the event condition for the next call
    /// </summary>
    private static void SuspendThread()
    {
      /* Since we don't really care how this blocks,
       * I've omitted timeout parameters. The ability to
       * accept a CancellationToken is still a possiblity
       * to be added later */
      mres.Wait();
      mres.Reset();
    }

    /// <summary>
    /// Resumes the thread eligible to continue to be scheduled for execution
    /// </summary>
    public static void Resume(int response)
    {
      // The response is stored before Set so the woken thread reads the new value.
      MessageBoxResponse = response;
      mres.Set();
    }
    #endregion
  } 	// End class
} 	// End namespace
