/*
 * Formats one event as a single text line, type|message|severity, for writing to standard output.
 */
using System;

namespace Welvitec.Extensions.AppManagement
{
  public class Transmission
  {
    // Fields
    const char DELIMITER = '|';
    private string message; // Not readonly because we modify it internally
    private readonly EventType type;
    private readonly Severity severity;

    // Constructors
    public Transmission(EventType type, string message = "", Severity severity = Severity.Normal)
    {
      this.message = message;
      this.type = type;
      this.severity = severity;
    }

    public string Content
    {
      get
      {
        // Line breaks become {newline} so the output stays on one line; "a\r\nb" gives
        // "a{newline}b", and the field keeps the replaced text.
        message = message.Replace("\r\n", "{newline}").Replace("\n", "{newline}");
        return String.Format("{0}{1}{2}{1}{3}", type, DELIMITER, message, severity);
      }
    }
  } 	// End class
}
