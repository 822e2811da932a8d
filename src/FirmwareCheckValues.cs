namespace Welvitec.Extensions
{
	/// <summary>
	/// An enum type that contains different return values for the CheckFirmwareCompatibility function
	/// </summary>
	public enum FirmwareCheckValues
	{
		/// <summary>
		/// This means that the firmware is valid for the given block index
		/// </summary>
		Valid,
		/// <summary>
		/// This means that the firmware does not have that block index
		/// </summary>
		Invalid,
		/// <summary>
		/// This means that the function failed to access the firmware of the device
		/// </summary>
		Error
	}
}
