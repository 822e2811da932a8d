/*
 * Plain property bags describing discovered systems and devices, which the named-pipe contract's
 * GetCachedDeviceInfo returns as arrays.
 */
using System;
using System.ServiceModel;

namespace Welvitec.Extensions
{
  public class SharedSystemInfo
  {
    public String SystemID { get; set; }
    public String Description { get; set; }
    public Int32 DeviceCount { get; set; }
    public Boolean HasDavinciLayout { get; set; }
    public Boolean PasswordProtected { get; set; }
    public Boolean AudioRunning { get; set; }
  }

  public class SharedDeviceInfo
  {
    public String SerialNumber { get; set; }
    public String HostName { get; set; }
    public Int32 DeviceID { get; set; }
    public String DeviceDescription { get; set; }
    /// <summary>
    /// Each device carries its owning system's ID and description, since the device list spans all
    /// discovered systems.
    /// </summary>
    public String SystemID { get; set; }
    public String SystemDescription { get; set; }
  }
}
